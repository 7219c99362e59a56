/*
 * Starts the Windows Forms app on the main form. If there is a first command-line argument, such
 * as the file path the shell passes when a file is opened, it is stored as the quiz file before
 * the form is created.
 */
using System;
using System.Windows.Forms;
using FreeQuizMaker.Utilities;

namespace FreeQuizMaker
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Globals.QuizFile = args[0];
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }





    }
}
