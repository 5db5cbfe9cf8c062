/*
 * Defines the serializable model of backed-up Exchange data: mailboxes, folder trees, messages
 * with their versions, and lightweight message stubs. BackupFolderCollection searches and walks
 * nested folder trees. BackupMessageVersionIdsCollection maps each message ID to its version IDs.
 * It combines two such collections by flattening both into (message ID, version ID) pairs,
 * applying LINQ Intersect or Union with a pair comparer, and regrouping the result by message ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using C2Common;

using Office365Backup.Common.Settings;

namespace Office365Backup.Common.StorageModel
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class BackupFolderCollection : IEnumerable<BackupFolder>
    {
        private List<BackupFolder> m_data = new List<BackupFolder>();

        public BackupFolderCollection()
        {
        }

        public void Add(BackupFolder item)
        {
            m_data.Add(item);
        }

        /// <summary>
        /// Checks every top-level folder before descending, then searches each folder's Children in
        /// order with the same rule; a match at this level wins over a deeper one, and among deeper
        /// matches the first subtree in order wins. Returns null when nothing matches or the
        /// collection is empty.
        /// </summary>
        public BackupFolder Find(Func<BackupFolder, bool> funcMatch)
        {
            Ensure.ParamNotNull(funcMatch, "funcMatch");
            foreach (var x in this)
            {
                if (funcMatch(x))
                    return x;
            }

            foreach (var x in this)
            {
                var found = x.Children != null ? x.Children.Find(funcMatch) : null;
                if (found != null)
                    return found;
            }

            return null;
        }

        /// <summary>
        /// Visits folders depth-first in pre-order: each folder, then all of its descendants,
        /// before its next sibling; a null Children is skipped.
        /// </summary>
        public void ForEach(Action<BackupFolder> action)
        {
            Ensure.ParamNotNull(action, "action");

            foreach (var x in this)
            {
                action(x);
                if (x.Children != null)
                    x.Children.ForEach(action);
            }
        }

        #region IEnumerable<BackupFolder> Members

        public IEnumerator<BackupFolder> GetEnumerator()
        {
            return this.m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_data.GetEnumerator();
        }

        #endregion
    }


	[DataContract(Namespace = "http://www.calnelia.com")]
    public class BackupMailbox
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public Guid Guid { get; set; }

        public bool IsPublicFolders
        {
            // Matches the name case-insensitively against "public folders", so "Public Folders"
            // counts; a null Name throws NullReferenceException.
            get { return this.Name.ToLower().Equals("public folders"); }
        }

        /// <summary>
        /// For serialization.
        /// </summary>
        public BackupMailbox()
        {
        }


        public BackupMailbox(string strName, string strDisplayName, Guid guid)
        {
            this.Name = strName;
			this.DisplayName = strDisplayName;
            this.Guid = guid;
        }

    }

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class BackupMessage
	{
		[DataMember]
		public Decimal ID { get; set; }

		[DataMember]
		public DateTime TimeStamp { get; set; }

		/// <remarks>
		/// Given in UTC.
		/// </remarks>
		[DataMember]
		public DateTime SyncTimeStamp { get; set; }

		[DataMember]
		public EnumChangeType ChangeType { get; set; }

		[DataMember]
		public string ChangeKey { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		public Byte[] FtsData { get; set; }

        [DataMember]
        public int Size { get; set; }

        [DataMember]
        public bool HasAttachment { get; set; }

        public BackupMessage()
        {

        }

        public BackupMessage(
            Decimal iVersionID,
            EnumChangeType changeType,
            DateTime timeStamp,
            string strChangeKey,
            string strSubject,
            Byte[] ftsData,
            DateTime syncTimeStamp,
            int size,
            bool hasAttachment)
        {
            this.ID = iVersionID;
            this.TimeStamp = timeStamp;
            this.ChangeType = changeType;
            this.ChangeKey = strChangeKey;
            this.FtsData = ftsData;
            this.Subject = strSubject;
            this.SyncTimeStamp = syncTimeStamp;
            this.Size = size;
            this.HasAttachment = hasAttachment;
        }

	}


    [DataContract(Namespace = "http://www.calnelia.com")]
    public class BackupMessageDataset
    {
        [DataMember]
        public string EntryID { get; set; }

        [DataMember]
        public Decimal ID { get; set; }

        [DataMember]
        public EnumMessageClass MessageClass { get; set; }

        [DataMember]
        public BackupMessagesCollection Versions { get; set; }

		[DataMember]
		public DateTime LastChecked { get; set; }

		[DataMember]
		public bool Filtered { get; set; }

        /// <remarks>
        /// Given in UTC.
        /// </remarks>
		[DataMember]
		public DateTime? SyncTimeStamp { get; set; }

		/// <summary>
		/// For serialization.
		/// </summary>
		public BackupMessageDataset()
        {
            // Starts with an empty version list so callers can add versions without a null check;
            // the full constructor below takes the list as given, which may be null.
            this.Versions = new BackupMessagesCollection();
        }


        public BackupMessageDataset(
            string strEntryID,
            Decimal iID,
            EnumMessageClass messageClass,
            BackupMessagesCollection versions,
            DateTime dateTimeLastChecked,
            DateTime? syncTimeStamp)
        {
            this.EntryID = strEntryID;
            this.ID = iID;
            this.MessageClass = messageClass;
            this.Versions = versions;
            this.LastChecked = dateTimeLastChecked;
            this.SyncTimeStamp = syncTimeStamp;
        }


        /// <summary>
        /// Wraps a single version in a new list; ID is not set here and keeps its default of 0.
        /// </summary>
        public BackupMessageDataset(
            string strEntryID,
            EnumMessageClass messageClass,
            BackupMessage version,
            DateTime dateTimeLastChecked,
            DateTime? syncTimeStamp)
        {
            this.EntryID = strEntryID;
            this.MessageClass = messageClass;
            this.Versions = new BackupMessagesCollection();
            this.Versions.Add(version);
            this.LastChecked = dateTimeLastChecked;
            this.SyncTimeStamp = syncTimeStamp;
        }

    }


    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class BackupMessagesCollection : IEnumerable<BackupMessage>
    {
        private List<BackupMessage> m_items = new List<BackupMessage>();

        public BackupMessagesCollection()
        {
        }


        public BackupMessagesCollection(IEnumerable<BackupMessage> items)
        {
            // Items are copied into this collection's own list, so later changes to the source
            // sequence are not reflected; a null sequence throws ArgumentNullException.
            this.m_items.AddRange(items);
        }


        public void Add(BackupMessage item)
        {
            this.m_items.Add(item);
        }


        #region IEnumerable<BackupMessage> Members

        public IEnumerator<BackupMessage> GetEnumerator()
        {
            return this.m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_items.GetEnumerator();
        }

        #endregion



        public int Count
        {
            get { return this.m_items.Count; }
        }

        /// <summary>
        /// Indexes in insertion order; an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException from the list.
        /// </summary>
        public BackupMessage this[int iIndex]
        {
            get { return this.m_items[iIndex]; }
        }
    }


    [DataContract(Namespace = "http://www.calnelia.com")]
    public class BackupMessageDatasetStub
    {
        /// <summary>
        /// The identity fields have protected setters and are fixed by the constructor, while the
        /// last-version fields can be set by any caller.
        /// </summary>
        [DataMember]
        public Decimal ID { get; protected set; }

        [DataMember]
        public EnumMessageClass MessageClass { get; protected set; }

        [DataMember]
        public string EntryID { get; protected set; }

        [DataMember]
        public Decimal LastVersionID { get; set; }

        [DataMember]
        public string LastVersionSubject { get; set; }

        [DataMember]
        public bool LastVersionHasAttachments { get; set; }

        [DataMember]
        public DateTime LastVersionTimeStamp { get; set; }

        [DataMember]
        public EnumChangeType LastVersionChangeType { get; set; }

        [DataMember]
        public DateTime LastChecked { get; set; }

        [DataMember]
        public DateTime SyncTimeStamp { get; set; }

        public BackupMessageDatasetStub(
            Decimal messageID,
            string strEntryID,
            EnumMessageClass messageClass)
        {
            this.ID = messageID;
            this.EntryID = strEntryID;
            this.MessageClass = messageClass;
        }
    }

    [DataContract(Namespace = "http://www.calnelia.com")]
    public class BackupMessageVersionIds : IEquatable<BackupMessageVersionIds>
    {
        [DataMember]
        public Decimal ID { get; set; }

        [DataMember]
        public IdsCollection Versions { get; set; }

        public BackupMessageVersionIds()
        {
            this.Versions = new IdsCollection();
        }

        public BackupMessageVersionIds(Decimal iID)
            : this()
        {
            this.ID = iID;
        }

        public BackupMessageVersionIds(Decimal iID, Decimal iVersionID)
            : this()
        {
            this.ID = iID;
            this.Versions.Add(iVersionID);
        }

        public BackupMessageVersionIds(Decimal iID, Decimal[] aVersionsID)
            : this()
        {
            Ensure.ParamNotNull(aVersionsID, "aVersionsID");
            this.ID = iID;
            this.Versions.AddRange(aVersionsID);
        }

        /// <summary>
        /// Formats the ID and the versions joined by semicolons, e.g. message 5 with versions 10
        /// and 11 gives "5 : 10;11"; any failure falls back to object.ToString.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return string.Format(
                    "{0} : {1}",
                    this.ID,
                    string.Join(";", this.Versions));
            }
            catch
            {
                // well... Just in case :)
            }

            return base.ToString();
        }

        #region IEquatable<BackupMessageVersionIds> Members

        /// <summary>
        /// Compares IDs, then version counts, then checks that each version here appears in other,
        /// ignoring order; with duplicates this is looser than set equality, e.g. versions {1,1,2}
        /// and {1,2,2} compare equal.
        /// </summary>
        public bool Equals(BackupMessageVersionIds other)
        {
            Ensure.ParamNotNull(other, "other");
            if (this.ID != other.ID)
            {
                return false;
            }

            if (this.Versions.Count != other.Versions.Count)
            {
                return false;
            }

            foreach (var i in this.Versions)
            {
                if (!other.Versions.Contains(i))
                    return false;
            }

            return true;
        }

        #endregion
    }

    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class BackupMessageVersionIdsCollection : CCollectionT<BackupMessageVersionIds>
    {
        public BackupMessageVersionIdsCollection()
        {
        }

        /// <summary>
        /// Groups pairs by message ID: the first pair for an ID creates its entry and appends it to
        /// the collection, and later pairs add their version to that entry, so entries keep the
        /// order in which each ID first appears. Pairs (1,10), (2,20), (1,11) give 1:[10,11] then
        /// 2:[20].
        /// </summary>
        private BackupMessageVersionIdsCollection(IEnumerable<MessageIdVersionIdPair> versionResultCollection)
            : this()
        {
            var dict = new Dictionary<Decimal, BackupMessageVersionIds>();
            BackupMessageVersionIds item;
            foreach (var i in versionResultCollection)
            {
                item = null;
                // The dictionary gives constant-time lookup of the entry already added for this
                // message ID.
                dict.TryGetValue(i.Item1, out item);

                if (item == null)
                {
                    item = new BackupMessageVersionIds(i.Item1, i.Item2);
                    dict.Add(item.ID, item);
                    this.Add(item);
                }
                else
                {
                    // value is by reference so dict value changes also
                    item.Versions.Add(i.Item2);
                }
            }
        }

        /// <summary>
        /// Flattens into one (message ID, version ID) pair per listed version; a message with no
        /// versions yields no pairs and so drops out of any intersection or union.
        /// </summary>
        private IEnumerable<MessageIdVersionIdPair> CreateVersionResultCollection()
        {
            var results = new List<MessageIdVersionIdPair>();
            foreach (var i in this)
            {
                foreach (var j in i.Versions)
                {
                    results.Add(new MessageIdVersionIdPair(i.ID, j));
                }
            }

            return results;
        }

        /// <summary>
        /// Keeps only pairs present in both collections, and Intersect also removes duplicate
        /// pairs. With this = 1:[10,11] and results = 1:[11], 2:[20], the result is 1:[11]; if
        /// nothing overlaps, the result is empty.
        /// </summary>
        public BackupMessageVersionIdsCollection ResultsIntersection(BackupMessageVersionIdsCollection results)
        {
            Ensure.ParamNotNull(results, "results");

            var col1 = this.CreateVersionResultCollection();
            var col2 = results.CreateVersionResultCollection();

            var overlapping = col1.Intersect(col2, new VersionResultComparer());

            return new BackupMessageVersionIdsCollection(overlapping);
        }

        /// <summary>
        /// Keeps each distinct pair from either collection, this collection's pairs first; the same
        /// inputs as above give 1:[10,11], 2:[20].
        /// </summary>
        public BackupMessageVersionIdsCollection ResultsUnion(BackupMessageVersionIdsCollection results)
        {
            Ensure.ParamNotNull(results, "results");

            var col1 = this.CreateVersionResultCollection();
            var col2 = results.CreateVersionResultCollection();

            var union = col1.Union(col2, new VersionResultComparer());

            return new BackupMessageVersionIdsCollection(union);
        }

        /// <summary>
        /// A named subtype of Tuple so the comparer can be declared for this pair type; Item1 is
        /// the message ID and Item2 the version ID.
        /// </summary>
        private class MessageIdVersionIdPair : Tuple<decimal, decimal>
		{
			public MessageIdVersionIdPair(decimal messageId, decimal versionId)
				: base(messageId, versionId)
			{
			}
		}

		private class VersionResultComparer : IEqualityComparer<MessageIdVersionIdPair>
		{
			#region IEqualityComparer<VersionResult> Members

			public bool Equals(MessageIdVersionIdPair x, MessageIdVersionIdPair y)
			{
				Ensure.ParamNotNull(x, "x");
				Ensure.ParamNotNull(y, "y");

				return (x.Item1 == y.Item1
					&& x.Item2 == y.Item2);
			}

			public int GetHashCode(MessageIdVersionIdPair obj)
			{
				Ensure.ParamNotNull(obj, "obj");

				// Hashes the message ID only, which stays consistent with Equals because equal
				// pairs share Item1; all pairs of one message fall into one hash bucket.
				return obj.Item1.GetHashCode();
			}

			#endregion
		}
    }
}
