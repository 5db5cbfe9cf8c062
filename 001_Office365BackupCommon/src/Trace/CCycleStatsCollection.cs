/*
 * Keeps a lock-guarded history of cycle statistics in insertion order. AddAndTruncate appends an
 * entry and then drops the oldest ones until at most the given count remain. The known types let
 * serialization carry each listed subclass.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using IxroNia;
using IxroNia.SmartAssembly;

namespace Office365Backup.Common.Trace {
	[CollectionDataContract(Namespace = Constants.ServiceNamespace)]
	[KnownType(typeof(CCycleStatsBackup))]
	[KnownType(typeof(CCycleStatsArchive))]
	[KnownType(typeof(CCycleStatsRestore))]
	[KnownType(typeof(CCycleStatsImportArchive))]
	public class CCycleStatsCollection : IEnumerable<CCycleStats> {
		private LinkedList<CCycleStats> m_data = new LinkedList<CCycleStats>();
		protected Object m_syncRoot = new Object();

		public CCycleStatsCollection() {
		}

		public void Add(CCycleStats item) {
			lock (m_syncRoot) {
				m_data.AddLast(item);
			}
		}

		public void AddAndTruncate(CCycleStats cycleStats, int iMaxItemCount) {
			lock (m_syncRoot) {
				// Monitor locks are re-entrant, so calling Add while already holding the lock is
				// allowed.
				this.Add(cycleStats);

				while (m_data.Count > iMaxItemCount) {
					// With a limit of 3 and 4 entries, only the first is removed, and a limit of 0
					// empties the list.
					m_data.RemoveFirst();
				}
			}
		}

		public int Count {
			get {
				return m_data.Count;
			}
		}

		public CCycleStats FindLast() {
			lock (m_syncRoot) {
				if (m_data.Count > 0)
					return m_data.Last.Value;

				return null;
			}
		}

		public IEnumerator<CCycleStats> GetEnumerator() {
			lock (m_syncRoot) {
				// Enumerates a copy taken under the lock, so adding entries during enumeration
				// does not invalidate the iterator.
				return new List<CCycleStats>(m_data).GetEnumerator();
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}
	}
}
