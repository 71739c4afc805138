/* Stand-in for the Windows kernel32.dll function that the program calls. */
#include <stdint.h>

/* The pseudo-handle of the current process. */
void *GetCurrentProcess(void)
{
    return (void *)(intptr_t)-1;
}
