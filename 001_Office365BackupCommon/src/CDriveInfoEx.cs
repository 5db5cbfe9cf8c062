/*
 * Reports a drive's free space and total size by calling the Win32 GetDiskFreeSpaceEx function
 * with 64-bit output values. If that call returns zero, meaning it failed, the same path is handed
 * to DriveInfo instead and its figures are returned.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Office365Backup.Common
{
    /// <summary>
    /// Allows to get free space for drives which are bigger than 2GB.
    /// </summary>
    public static class CDriveInfoEx
    {
        [DllImport("kernel32", CharSet=CharSet.Unicode)]
        static extern int GetDiskFreeSpaceEx(string lpDirectoryName, ref Int64 lpFreeBytesAvailable, ref Int64 lpTotalNumberOfBytes, ref Int64 lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Gets free space for the drive specified in strPath.
        /// </summary>
        public static long GetDriveFreeSpace(string strPath, ref Int64 lTotalSize)
        {
            // Cleared first so the out value is defined on both paths.
            lTotalSize = 0;
            long availableFreeSpace = 0, totalNumberOfBytes = 0, totalNumberOfFreeBytes = 0;
            // The first output is the free space available to the calling user, which under disk
            // quotas can be less than the drive's total free bytes.
            int result = GetDiskFreeSpaceEx(strPath, ref availableFreeSpace, ref totalNumberOfBytes, ref totalNumberOfFreeBytes);
            if (result == 0)
            {
                DriveInfo info = new DriveInfo(strPath);
                lTotalSize = info.TotalSize;
                return info.AvailableFreeSpace;
            }
            lTotalSize = totalNumberOfBytes;
            // The third output, total free bytes, is read but not returned.
            return availableFreeSpace;
        }

        /// <summary>
        /// Convenience overload for callers that need only the free space and discard the total
        /// size.
        /// </summary>
        public static long GetDriveFreeSpace(string strPath)
        {
            long totalSize = 0;
            return GetDriveFreeSpace(strPath, ref totalSize);
        }
    }
}
