/*
 * Holds process-wide state, namely the main form reference and the quiz file path. It also
 * registers or removes a Windows file-type association in the registry and notifies the shell
 * after each change.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace FreeQuizMaker.Utilities
{
    public static class Globals
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        public static MainForm frmMain;

        public static void SetAssociation(string Extension, string KeyName, string OpenWith, string FileDescription)
        {
            RegistryKey BaseKey;
            RegistryKey OpenMethod;
            RegistryKey Shell;
            RegistryKey CurrentUser;

            // The extension key's default value names the ProgID key created next, which carries
            // the description, icon and commands.
            BaseKey = Registry.ClassesRoot.CreateSubKey(Extension);
            BaseKey.SetValue("", KeyName);

            OpenMethod = Registry.ClassesRoot.CreateSubKey(KeyName);
            OpenMethod.SetValue("", FileDescription);
            // The ",0" suffix selects the first icon resource in the executable.
            OpenMethod.CreateSubKey("DefaultIcon").SetValue("", "\"" + OpenWith + "\",0");
            Shell = OpenMethod.CreateSubKey("Shell");
            // Both verbs launch the executable with the quoted file path as its first argument,
            // which Program.Main stores in QuizFile.
            Shell.CreateSubKey("edit").CreateSubKey("command").SetValue("", "\"" + OpenWith + "\" \"%1\"");
            Shell.CreateSubKey("open").CreateSubKey("command").SetValue("", "\"" + OpenWith + "\" \"%1\"");
            BaseKey.Close();
            OpenMethod.Close();
            Shell.Close();

            // Delete the key instead of trying to change it
            CurrentUser = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\" + Extension, true);
            if (CurrentUser != null)
            {
                // Removing UserChoice stops a per-user choice from overriding the new class
                // registration; false means no error when it is absent.
                CurrentUser.DeleteSubKey("UserChoice", false);
                CurrentUser.Close();
            }
            // Tell explorer the file association has been changed
            SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
        }

        public static void RemoveAssociation(string Extension, string KeyName, string OpenWith, string FileDescription)
        {

            // Without a second argument this throws if the extension key does not exist, while the
            // ProgID deletion next ignores a missing key.
            Registry.ClassesRoot.DeleteSubKeyTree(Extension);
            Registry.ClassesRoot.DeleteSubKeyTree(KeyName, false);
            
            // Delete the key instead of trying to change it
            RegistryKey CurrentUser = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\" + Extension, true);
            if (CurrentUser != null)
            {
                CurrentUser.DeleteSubKey("UserChoice", false);
                CurrentUser.Close();
            }
            // Tell explorer the file association has been changed
            SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);

        }


        /// <summary>
        /// Stays empty unless a path was given on the command line.
        /// </summary>
        public static string QuizFile = "";
    }
}
