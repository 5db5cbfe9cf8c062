/*
 * Picks which stored version a restore uses; lastVersion is zero, the default.
 */
namespace Office365Backup.Common.Settings
{
    public enum EnumRestoreVersionSelectionMode
    {
        lastVersion = 0,
        lastExistingVersion = 1,
        specificTimePoint = 2,
        specificVersion = 3,
    }
}
