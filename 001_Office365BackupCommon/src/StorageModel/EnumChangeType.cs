/*
 * Kinds of change to a stored item, each labelled for display; Create and Update take 1 and 2
 * implicitly.
 */
using C2Common.EnumExtensions;

namespace Office365Backup.Common.StorageModel
{
    public enum EnumChangeType
    {
        [EnumDescription("Deleted on")]
        Delete = 0,
        [EnumDescription("Created on")]
        Create,
        [EnumDescription("Modified on")]
        Update
    }
}
