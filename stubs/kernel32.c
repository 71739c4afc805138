/* Stand-in for the Windows kernel32.dll functions that the program calls. */
#include <stdint.h>

/* The pseudo-handle of the current process. */
void *GetCurrentProcess(void)
{
    return (void *)(intptr_t)-1;
}

/* The stand-in's handles are pseudo-handles, so there is nothing to release. */
int32_t CloseHandle(void *handle)
{
    return 1;
}
