/* Stand-in for kernel32.dll's CreateSymbolicLink on the stand-in Windows machine (the folder that
   STUB_MACHINE names). The paths arrive as UTF-16 (MarshalAs LPWStr); backslashes become slashes,
   and a device path \\?\GLOBALROOT\Device\X\ becomes $STUB_MACHINE/Device/X/. Makes a real
   symlink; returns 1 on success and 0 on failure, as Windows does. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static void to_unix_path(const uint16_t *path, char *out, size_t size)
{
    size_t i;
    for (i = 0; path[i] != 0 && i + 1 < size; i++)
        out[i] = path[i] == '\\' ? '/' : (char)path[i];
    out[i] = 0;
}

int CreateSymbolicLink(const uint16_t *lpSymLinkFileName, const uint16_t *lpTargetFileName, uint32_t dwFlags)
{
    const char *device_root = "//?/GLOBALROOT/";
    char link[4096], target[4096], machine_target[8192];

    to_unix_path(lpSymLinkFileName, link, sizeof link);
    to_unix_path(lpTargetFileName, target, sizeof target);
    if (strncmp(target, device_root, strlen(device_root)) == 0)
    {
        snprintf(machine_target, sizeof machine_target, "%s/%s", getenv("STUB_MACHINE"), target + strlen(device_root));
        return symlink(machine_target, link) == 0;
    }
    return symlink(target, link) == 0;
}
