/*
 * A list of job errors kept in the order they were added. As a collection data contract, it is
 * filled through Add and read through GetEnumerator when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Office365Backup.Common
{
    /// <summary>
    /// Collection of job errors.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class CJobErrorCollection : IEnumerable<CJobError>
    {
        private List<CJobError> m_data = new List<CJobError>();
         
        public CJobErrorCollection()
        {
        }

        /// <summary>
        /// Appends without any checks, so duplicate and null entries are kept.
        /// </summary>
        public void Add(CJobError item)
        {
             m_data.Add(item);
        }

        public void Clear()
        {
            m_data.Clear();
        }

        public int Count
        {
            get { return m_data.Count; }
        }

        #region IEnumerable Members

        public IEnumerator<CJobError> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
    }
}
