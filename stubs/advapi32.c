/* Stand-in for the Windows advapi32.dll token functions that the program calls before a
   restart; each reports success. */
#include <stdint.h>

int32_t OpenProcessToken(void *process, int32_t access, void **token)
{
    *token = process;
    return 1;
}

int32_t LookupPrivilegeValue(const char *host, const char *name, int64_t *luid)
{
    *luid = 1;
    return 1;
}

int32_t AdjustTokenPrivileges(void *token, int32_t disable_all, void *new_state, int32_t length,
                              void *previous_state, void *return_length)
{
    return 1;
}
