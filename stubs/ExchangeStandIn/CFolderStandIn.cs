// In-memory stand-in for an Exchange folder: display name, folder class, size in bytes (MAPI
// property 0x0E08, absent when null) and subfolders, under a unique ID of its own.
using System;
using System.Collections.Generic;

namespace ExchangeStandIn
{
    public class CFolderStandIn
    {
        public CFolderStandIn(string strDisplayName, string strFolderClass, long? nSizeInBytes)
        {
            this.UniqueId = Guid.NewGuid().ToString("N");
            this.DisplayName = strDisplayName;
            this.FolderClass = strFolderClass;
            this.SizeInBytes = nSizeInBytes;
            this.Children = new List<CFolderStandIn>();
        }

        public string UniqueId { get; private set; }

        public string DisplayName { get; private set; }

        public string FolderClass { get; private set; }

        public long? SizeInBytes { get; private set; }

        public List<CFolderStandIn> Children { get; private set; }

        public CFolderStandIn AddChild(string strDisplayName, string strFolderClass, long? nSizeInBytes)
        {
            var child = new CFolderStandIn(strDisplayName, strFolderClass, nSizeInBytes);
            this.Children.Add(child);
            return child;
        }

        public CFolderStandIn Find(string strUniqueId)
        {
            if (this.UniqueId == strUniqueId)
            {
                return this;
            }

            foreach (var child in this.Children)
            {
                var found = child.Find(strUniqueId);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
