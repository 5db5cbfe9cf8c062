/*
 * Names the choices when an item collides: skip it, duplicate it, or overwrite it.
 */
namespace Office365Backup.Common.Settings
{
    public enum EnumMessageCollisionBehaviour
    {
        skipItem = 0,
        duplicateItem = 1,
        overwriteItem = 2
    }
}
