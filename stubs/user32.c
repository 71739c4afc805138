/* Stand-in for the Windows user32.dll restart call: it prints what was asked and restarts
   nothing. */
#include <stdio.h>
#include <stdint.h>

int32_t ExitWindowsEx(int32_t flags, int32_t reason)
{
    printf("ExitWindowsEx: flags %d, reason %d: restart requested\n", flags, reason);
    fflush(stdout);
    return 1;
}
