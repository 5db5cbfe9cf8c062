namespace Office365Backup.Common.Search
{
	/// <summary>
	/// The value a search criterion compares its property with.
	/// </summary>
	public interface ISearchValue
	{
	}
}
