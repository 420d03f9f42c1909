/* Stand-in for Windows CE's coredll (a host's system library, not rebuilt): only CreateProcess,
   with the signature frmMain declares, and CloseHandle. CreateProcess starts the named program,
   found on PATH, with the command line as its one argument, and returns non-zero when it started
   it, 0 when not. The process and thread handles it fills in are the child's process id, and so
   are the ids. The attribute, environment and directory arguments are not used. CloseHandle
   releases such a handle: a child that has ended is reaped. Built by stubs/Stubs.csproj with gcc;
   ZenlaTo's app.config maps coredll.Dll to it under Mono. */
#include <spawn.h>
#include <sys/types.h>
#include <sys/wait.h>

extern char **environ;

int CreateProcess(const char *imageName, const char *cmdLine, void *processAttributes, void *threadAttributes,
	int inheritHandles, int creationFlags, void *environment, void *currentDir, unsigned char *startupInfo, int *processInfo)
{
	pid_t pid;
	char *argv[] = { (char *)imageName, (char *)cmdLine, 0 };
	if (posix_spawnp(&pid, imageName, 0, 0, argv, environ) != 0) return 0;
	if (processInfo) processInfo[0] = processInfo[1] = processInfo[2] = processInfo[3] = pid;
	return 1;
}

int CloseHandle(void *handle)
{
	if (handle == 0) return 0;
	waitpid((pid_t)(long)handle, 0, WNOHANG);
	return 1;
}
