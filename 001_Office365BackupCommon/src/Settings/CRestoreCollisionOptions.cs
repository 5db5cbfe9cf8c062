/*
 * Restore option for items that already exist at the target. A new instance is set to skipItem.
 */
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CRestoreCollisionOptions
	{
        [DataMember]
		public EnumMessageCollisionBehaviour CollisionBehaviour { get; set; }

		public CRestoreCollisionOptions()
		{
			CollisionBehaviour = EnumMessageCollisionBehaviour.skipItem;
		}
	}
}
