/*
 * Concrete search values a SearchCriterion can carry: a flag, a text, a date range and a decimal
 * range. Each class has a parameterless constructor for the serializer and another that fills
 * every member.
 */
using System;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Search
{
	[DataContract(Namespace = Constants.ConstNamespace)]
	public class SearchValueBool : ISearchValue
	{
		[DataMember]
		public bool Value { get; set; }

		public SearchValueBool()
		{
		}

		public SearchValueBool( bool bValue )
		{
			Value = bValue;
		}
	}

	[DataContract( Namespace = Constants.ConstNamespace )]
	public class SearchValueString : ISearchValue
	{
		[DataMember]
		public string Value { get; set; }

		public SearchValueString()
		{
		}

		public SearchValueString( string strValue )
		{
			Value = strValue;
		}
	}

	[DataContract( Namespace = Constants.ConstNamespace )]
	public class SearchValueDateRange : ISearchValue
	{
		/// <summary>
		/// A bound that is never set stays DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime DateFrom { get; set; }

		[DataMember]
		public DateTime DateTo { get; set; }

		public SearchValueDateRange()
		{
		}

		/// <summary>
		/// Nothing checks that from is not later than to; both are stored exactly as given.
		/// </summary>
		public SearchValueDateRange( DateTime from, DateTime to )
		{
			DateFrom = from;
			DateTo = to;
		}
	}

	[DataContract( Namespace = Constants.ConstNamespace )]
	public class SearchValueDecimalRange : ISearchValue
	{
		[DataMember]
		public decimal DecimalFrom { get; set; }

		[DataMember]
		public decimal DecimalTo { get; set; }

		public SearchValueDecimalRange()
		{
		}

		/// <summary>
		/// As with the date range, the bounds are stored unchecked and in the given order.
		/// </summary>
		public SearchValueDecimalRange( decimal decimalFrom, decimal decimalTo )
		{
			DecimalFrom = decimalFrom;
			DecimalTo = decimalTo;
		}
	}
}
