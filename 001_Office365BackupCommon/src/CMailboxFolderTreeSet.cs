/*
 * Wraps the root of a folder tree and reports whether any folder in it is marked for
 * synchronization.
 */
using System.Runtime.Serialization;

namespace Office365Backup.Common
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CMailboxFolderTreeSet
    {
		public CMailboxFolderTreeSet(CMailboxFolderNode treeNode)
        {
			RootNode = treeNode;
        }

		[DataMember]
		public CMailboxFolderNode RootNode { get; protected set; }

        /// <summary>
        /// The tree counts as empty when there is no root or no folder has IsSynchronized set. The
        /// walk still visits every folder after a marked one is found.
        /// </summary>
        public bool IsEmpty()
        {
            if (RootNode == null)
            {
                return true;
            }
            
            var bNotEmpty = false;
            RootNode.Traverse(x =>
            {
                bNotEmpty = bNotEmpty || x.IsSynchronized;
            });

            return !bNotEmpty;
        }
    }
}
