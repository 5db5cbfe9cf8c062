/*
 * A set of keywords compared without regard to case, filled at construction with "the" and "and".
 * It also defines IdsCollection, a decimal collection built on CCollectionT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace Office365Backup.Common.Settings
{
    /// <summary>
    /// Represents collection of excludedKeywords.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class ExcludedKeywordsCollection : IEnumerable<string>
    {
        #region Fields

        /// <summary>
        /// Case-insensitive ordinal set, so "The" and "the" count as one entry.
        /// </summary>
        private HashSet<string> m_data;

        #endregion Fields

        #region Constructors

        public ExcludedKeywordsCollection()
        {
            m_data = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // These two words are present in every new instance before any caller adds more.
            this.Add("the");
            this.Add("and");
        }

        #endregion Constructors

        #region Add/Remove

        public void Add(string strItem)
        {
            // Adding a word that is already present, in any letter case, leaves the set unchanged.
            m_data.Add(strItem);
        }

    #endregion Add/Remove

        #region IEnumerable members

        public IEnumerator<string> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion IEnumerable members

        #region Containment queries

        /// <summary>
        /// Case-insensitive, for example Contains("AND") is true for a new instance.
        /// </summary>
        public bool Contains(string strItem)
        {
            return m_data.Contains(strItem);
        }

        #endregion Containment queries

    }

    #region IdsCollection

    /// <summary>
    /// List of decimal numbers.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class IdsCollection : CCollectionT<decimal>
    {

    #region Constructors

        public IdsCollection()
        {
        }

        /// <summary>
        /// Passes the given numbers straight to the base class constructor.
        /// </summary>
        public IdsCollection(IEnumerable<decimal> items)
            : base(items)
        {

        }

        #endregion Constructors

    }

    #endregion IdsCollection
}
