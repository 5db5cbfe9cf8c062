/*
 * Search options that default to a minimum keyword length of 3 and an empty excluded-keyword
 * collection.
 */
using System.Runtime.Serialization;

namespace Office365Backup.Common.Settings
{
	[DataContract(Namespace = Constants.ConstNamespace)]
	public class SearchSettings
	{
		[DataMember]
		public int MinKeywordLength { get; set; }

		[DataMember]
		public ExcludedKeywordsCollection ExcludedKeywords { get; set; }

		// Construct

		public SearchSettings()
		{
			MinKeywordLength = 3;
			ExcludedKeywords = new ExcludedKeywordsCollection();
		}
	}
}
