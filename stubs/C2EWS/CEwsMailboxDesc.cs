// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: one entry of a mailbox list.
using System;
using ExchangeStandIn;

namespace C2EWS
{
    public class CEwsMailboxDesc
    {
        public const string PublicFoldersName = "Public Folders";

        private CEwsMailboxDesc(string strEmailAddress, string strName, Guid guid)
        {
            this.EmailAddress = strEmailAddress;
            this.Name = strName;
            this.Guid = guid;
        }

        public CEwsMailboxDesc(CMailboxStandIn mailbox)
            : this(mailbox.EmailAddress, mailbox.Name, mailbox.Guid)
        {
        }

        public string EmailAddress { get; private set; }

        public string Name { get; private set; }

        public Guid Guid { get; private set; }

        public bool IsPublicFoldersRoot
        {
            get { return this.EmailAddress == PublicFoldersName; }
        }

        public static CEwsMailboxDesc CreateForPublicFoldersRoot()
        {
            return new CEwsMailboxDesc(PublicFoldersName, PublicFoldersName, Guid.Empty);
        }
    }
}
