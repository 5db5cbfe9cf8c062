// In-memory stand-in for an Exchange mailbox: address, display name and GUID.
using System;

namespace ExchangeStandIn
{
    public class CMailboxStandIn
    {
        public CMailboxStandIn(string strEmailAddress, string strName, Guid guid)
        {
            this.EmailAddress = strEmailAddress;
            this.Name = strName;
            this.Guid = guid;
        }

        public string EmailAddress { get; private set; }

        public string Name { get; private set; }

        public Guid Guid { get; private set; }
    }
}
