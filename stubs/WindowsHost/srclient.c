/* Stand-in for srclient.dll's SRRemoveRestorePoint on the stand-in Windows machine (the folder
   that STUB_MACHINE names): removes that restore point's WMI instance,
   $STUB_MACHINE/wmi/root/default/SystemRestore/<number>. Returns 0 (ERROR_SUCCESS), or
   ERROR_INVALID_DATA when there is no such restore point, as Windows does. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define ERROR_INVALID_DATA 13

uint32_t SRRemoveRestorePoint(uint32_t dwRPNum)
{
    char path[4096];

    snprintf(path, sizeof path, "%s/wmi/root/default/SystemRestore/%u", getenv("STUB_MACHINE"), dwRPNum);
    return remove(path) == 0 ? 0 : ERROR_INVALID_DATA;
}
