/* Stand-in for Windows CE's coredll (a host's system library, not rebuilt): only CreateProcess,
   with the signature frmMain declares. It starts the named program, found on PATH, with the
   command line as its one argument, and returns non-zero when it started it, 0 when not. The
   attribute, environment, directory and process-information arguments are not used. Built by
   stubs/Stubs.csproj with gcc; ZenlaTo's app.config maps coredll.Dll to it under Mono. */
#include <spawn.h>
#include <sys/types.h>

extern char **environ;

int CreateProcess(const char *imageName, const char *cmdLine, void *processAttributes, void *threadAttributes,
	int inheritHandles, int creationFlags, void *environment, void *currentDir, unsigned char *startupInfo, void *processInfo)
{
	pid_t pid;
	char *argv[] = { (char *)imageName, (char *)cmdLine, 0 };
	return posix_spawnp(&pid, imageName, 0, 0, argv, environ) == 0;
}
