/*
 * Pairs a display name with an address for serialization. Neither value is checked, so either one
 * may be null or empty.
 */
using System.Runtime.Serialization;
using C2Common;

namespace Office365Backup.Common.StorageModel
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
    public class EmailAddress
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Address { get; set; }

        public EmailAddress()
        {
        }

        public EmailAddress(string strName, string strAddress)
        {
            Name = strName;
            Address = strAddress;
        }
    }
}
