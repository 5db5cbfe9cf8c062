/*
 * Wraps a List<T> and exposes add, remove, clear, count, a read-only indexer and enumeration over
 * it. Derived collections reach m_data directly to sort it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Office365Backup.Common
{
	public class CCollectionT<T> : IEnumerable<T>
	{
		
		/// <summary>
		/// Protected so subclasses can sort the underlying list themselves.
		/// </summary>
		protected List<T> m_data = new List<T>();

		public CCollectionT(){}

		public CCollectionT(IEnumerable<T> items)
		{
			m_data.AddRange(items);
		}


		public void Add(T item)
		{
			m_data.Add(item);
		}

		public void RemoveAt(int index)
		{
			m_data.RemoveAt(index);
		}

		public void AddRange(IEnumerable<T> items)
		{
			m_data.AddRange(items);
		}

		public void Clear()
		{
			m_data.Clear();
		}

		public int Count
		{
			get
			{
				return m_data.Count;
			}
		}

		public bool Empty
		{
			get
			{
				return m_data.Count <= 0;
			}
		}

		public T this[int i]
		{
			get
			{
				// No setter; an out-of-range index throws the List's ArgumentOutOfRangeException.
				return m_data[i];
			}
		}

		public void Sort(Comparison<T> comparison)
		{
			m_data.Sort(comparison);
		}

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			// Hands out the List's own enumerator, so adding or removing items during a foreach
			// throws InvalidOperationException.
			return m_data.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		#endregion
	}
}
