/*
 * Stand-in for RalvirixDll.dll, the driver interface of the memory-card restriction device,
 * which this machine lacks. Built as a shared library under the DLL's own name, beside the .exe.
 *
 * Settings (environment variables):
 *   RALVIRIX_MACHINE_ID  the model code that GetMachineID reports (75 or 82 are the known models);
 *                        unset, GetMachineID reports failure.
 *   RALVIRIX_SP_INFO     the SP type that GetMachineSpInfo reports; unset, it reports failure.
 *   RALVIRIX_STATE_FILE  the file that keeps the memory-card restriction state
 *                        (default: ralvirix-state in the current folder).
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

static int read_setting(const char *name, int *value)
{
    const char *text = getenv(name);
    if (text == NULL || *text == '\0')
        return 0;
    *value = atoi(text);
    return 1;
}

static const char *state_file(void)
{
    const char *path = getenv("RALVIRIX_STATE_FILE");
    return (path != NULL && *path != '\0') ? path : "ralvirix-state";
}

int GetMachineID(int *machine_id)
{
    return read_setting("RALVIRIX_MACHINE_ID", machine_id);
}

int GetMachineSpInfo(int *sp_info)
{
    return read_setting("RALVIRIX_SP_INFO", sp_info);
}

/* The state is off until a state is set; a BOOL is 4 bytes. */
int GetRalvirixStatus(int32_t *enabled)
{
    int value = 0;
    FILE *file = fopen(state_file(), "r");
    *enabled = 0;
    if (file != NULL) {
        if (fscanf(file, "%d", &value) != 1) {
            fclose(file);
            return 0;
        }
        fclose(file);
        *enabled = (value != 0);
    }
    return 1;
}

int SetRalvirixStatus(int32_t enabled)
{
    FILE *file = fopen(state_file(), "w");
    if (file == NULL)
        return 0;
    fprintf(file, "%d\n", enabled ? 1 : 0);
    return fclose(file) == 0;
}

/* Asked to bring the running instance's window, titled form_name (UTF-16), to the front. */
int32_t DoTwice(const uint16_t *form_name)
{
    fputs("DoTwice: bring the running window to the front: ", stdout);
    for (; form_name != NULL && *form_name != 0; form_name++) {
        uint16_t c = *form_name;
        if (c < 0x80) {
            putchar(c);
        } else if (c < 0x800) {
            putchar(0xC0 | (c >> 6));
            putchar(0x80 | (c & 0x3F));
        } else {
            putchar(0xE0 | (c >> 12));
            putchar(0x80 | ((c >> 6) & 0x3F));
            putchar(0x80 | (c & 0x3F));
        }
    }
    putchar('\n');
    fflush(stdout);
    return 1;
}
