/*
 * Builds search queries sent to the storage service. Each criterion pairs a property with a value,
 * and the collection keeps criteria in the order they were added. The KnownType list names the
 * four value classes that may travel behind the interface-typed Value member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Microsoft.Exchange.WebServices.Data;

using Office365Backup.Common.StorageModel;

namespace Office365Backup.Common.Search
{
	[DataContract(Namespace = Constants.ConstNamespace)]
	[KnownType( typeof( SearchValueBool ) )]
	[KnownType( typeof( SearchValueString ) )]
	[KnownType( typeof( SearchValueDateRange ) )]
	[KnownType( typeof( SearchValueDecimalRange ) )]
	public class SearchCriterion
	{
		[DataMember]
		public EnumSearchProperty Property { get; set; }

		[DataMember]
		public ISearchValue Value { get; set; }

		public SearchCriterion()
		{
		}

		public SearchCriterion( EnumSearchProperty property, ISearchValue value )
		{
			Property = property;
			Value = value;
		}
	}

	/// <summary>
	/// CollectionDataContract makes the serializer treat this class as a list: it reads items
	/// through GetEnumerator and rebuilds the list with the parameterless constructor and Add.
	/// </summary>
	[CollectionDataContract( Namespace = Constants.ConstNamespace )]
	public class SearchCriterionCollection : System.Collections.Generic.IEnumerable<SearchCriterion>
	{
		private List<SearchCriterion> m_data = new List<SearchCriterion>();

		public SearchCriterionCollection()
		{
		}

		/// <summary>
		/// Copies the items in order; passing null makes AddRange throw ArgumentNullException.
		/// </summary>
		public SearchCriterionCollection( IEnumerable<SearchCriterion> items )
		{
			m_data.AddRange( items );
		}

		public void Add( SearchCriterion item )
		{
			m_data.Add( item );
		}

		public int Count
		{
			get { return m_data.Count; }
		}

		public SearchCriterion this[int i]
		{
			get { return m_data[i]; }
		}

		public IEnumerator<SearchCriterion> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_data.GetEnumerator();
		}
	}
}
