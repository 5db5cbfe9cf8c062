/*
 * Enumerations for alert lifetime, alert group and license kind; the license members carry
 * description attributes.
 */
namespace Office365Backup.Common.Alerts
{
	public enum EnumAlertType
	{
		OneTime,
		Permanent
	}

	public enum EnumAlertGroup
	{
		AlertError,
		AlertInfo,
	}

	public enum EnumLicenseType
	{
		[C2Common.EnumExtensions.EnumDescription( "Retail" )]
		Retail,

		[C2Common.EnumExtensions.EnumDescription( "Trial" )]
		Trial,
	}
}
