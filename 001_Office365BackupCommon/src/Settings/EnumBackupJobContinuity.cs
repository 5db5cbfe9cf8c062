/*
 * Tells whether a backup job runs continuously or only once.
 */
namespace Office365Backup.Common.Settings
{
    public enum EnumBackupJobContinuity
    {
        Continuous,
        OneTime
    }
}
