/*
 * Collection of EmailAddress entries that serializes as a plain list.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using C2Common;

namespace Office365Backup.Common.StorageModel
{
    [CollectionDataContract(Namespace = "http://www.backupvendor.example")]
    public class EmailAddressCollection : Collection<EmailAddress>
    {
        public EmailAddressCollection()
        {
        }

        /// <summary>
        /// Checks items with Ensure.ParamNotNull before copying. Entries keep their source order,
        /// and null entries are added too.
        /// </summary>
        public EmailAddressCollection(IEnumerable<EmailAddress> items)
        {
            Ensure.ParamNotNull(items, "items");
            foreach(EmailAddress emailAddress in items)
            {
                this.Add(emailAddress);
            }
        }
    }
}
