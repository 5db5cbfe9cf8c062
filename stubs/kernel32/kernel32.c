/* Stand-in for the one Windows call that CDriveInfoEx makes, GetDiskFreeSpaceEx from kernel32 (these
 * machines run Linux): statvfs on the UTF-16 path it receives. Returns 0 on failure, as Windows does.
 * Built with gcc into libkernel32.so, which Mono finds beside the assembly. */
#include <stddef.h>
#include <stdint.h>
#include <sys/statvfs.h>

int GetDiskFreeSpaceEx(const uint16_t *lpDirectoryName, int64_t *lpFreeBytesAvailable,
                       int64_t *lpTotalNumberOfBytes, int64_t *lpTotalNumberOfFreeBytes)
{
    char path[4096];
    size_t n = 0;
    struct statvfs st;

    /* UTF-16 to UTF-8 (characters of the basic plane) */
    for (; lpDirectoryName && *lpDirectoryName && n + 4 < sizeof(path); lpDirectoryName++)
    {
        uint16_t c = *lpDirectoryName;
        if (c < 0x80)
            path[n++] = (char)c;
        else if (c < 0x800)
        {
            path[n++] = (char)(0xC0 | (c >> 6));
            path[n++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            path[n++] = (char)(0xE0 | (c >> 12));
            path[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            path[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    path[n] = '\0';

    if (n == 0 || statvfs(path, &st) != 0)
        return 0;

    *lpFreeBytesAvailable = (int64_t)st.f_bavail * (int64_t)st.f_frsize;
    *lpTotalNumberOfBytes = (int64_t)st.f_blocks * (int64_t)st.f_frsize;
    *lpTotalNumberOfFreeBytes = (int64_t)st.f_bfree * (int64_t)st.f_frsize;
    return 1;
}
