/*
 * Stand-in for the Windows shell's shell32.dll, for running under Mono, where no Windows shell
 * runs. Globals calls SHChangeNotify to tell the shell that a file association changed; with no
 * shell to tell, it does nothing. Built as libshell32.so, where Mono looks for shell32.dll.
 */
void SHChangeNotify(unsigned int wEventId, unsigned int uFlags, void *dwItem1, void *dwItem2)
{
}
