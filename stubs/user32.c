/* Stand-in for Windows' user32.dll: the stand-in browser windows live in the calling process,
   so every window belongs to it. */
#include <unistd.h>

int GetWindowThreadProcessId(int hwnd, int *processId)
{
	*processId = getpid();
	return getpid();
}
