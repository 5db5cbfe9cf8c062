// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: one page of subfolders.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> m_folders;

        internal FindFoldersResults(List<Folder> folders, bool bMoreAvailable, int? iNextPageOffset)
        {
            this.m_folders = folders;
            this.MoreAvailable = bMoreAvailable;
            this.NextPageOffset = iNextPageOffset;
        }

        public bool MoreAvailable { get; private set; }

        public int? NextPageOffset { get; private set; }

        public IEnumerator<Folder> GetEnumerator()
        {
            return this.m_folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_folders.GetEnumerator();
        }
    }
}
