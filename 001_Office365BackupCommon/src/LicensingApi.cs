/*
 * Licensing enumerations: the kinds of object that are licensed, license versions, and a three-way
 * ownership result that separates an access error from yes or no.
 */
using System.ServiceModel;

using C2Common;

namespace Office365Backup.Common
{
	public enum ELicenseType
	{
		Undefined = 0,
		Mailbox = 1,
		PublicFolders = 2,
	}

	public enum ELicenseVersion
	{
		LicenseDemo = 0,
		LicenseTimeLimited = 1,
		LicenseRegularTimeLimited = 2,
		LicenseUnknown = 3,
	}

	public enum EnumLicenseObjectType
	{
		Undefined = 0,
		Mailbox = 1,
		PublicFolders = 2,
	}

	public enum EnumReservedByDifferentOwner
	{
		False,
		True,
		AccessError
	}
}
