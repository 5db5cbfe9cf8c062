/*
 * Carries license state as a data contract: demo or retail, expiry, days left, seat counts, key
 * and license version. Two factory methods fill it, one for each case. The demo factory sets
 * TotalSeatsCount to int.MaxValue and leaves UsedSeatsCount at its default of 0. The retail
 * factory passes every value through. IsUnlimited reports false only for the time-limited regular
 * version.
 */
using System;
using System.Runtime.Serialization;
using Office365Backup.Common;

namespace Office365Backup.Common
{
    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class LicensingInfo
    {
        [DataMember]
        public bool IsDemo { get; set; }

        [DataMember]
        public DateTime ValidTill { get; set; }

        [DataMember]
        public bool IsExpired { get; set; }

        [DataMember]
        public int DaysLeft { get; set; }

        [DataMember]
        public int TotalSeatsCount { get; set; }

        [DataMember]
        public int UsedSeatsCount { get; set; }

        [DataMember]
        public string LicenseKey;

        [DataMember]
        public ELicenseVersion LicenseVersion { get; set; }

        /// <summary>
        /// The seat total is int.MaxValue, the largest int, and the version is fixed to
        /// LicenseDemo. The caller supplies expiry, the expired flag and days left; none are
        /// computed here.
        /// </summary>
        public static LicensingInfo CreateDemoLicenseInfo(DateTime dtValidTill, bool bIsExpired, int iDaysLeft)
        {
            return new LicensingInfo()
            {
                LicenseKey = string.Empty,
                IsDemo = true,
                ValidTill = dtValidTill,
                IsExpired = bIsExpired,
                DaysLeft = iDaysLeft,
                TotalSeatsCount = int.MaxValue,
                LicenseVersion = ELicenseVersion.LicenseDemo
            };
        }

        /// <summary>
        /// Takes every value from the caller, including the used seat count; the values are not
        /// checked against each other here.
        /// </summary>
        public static LicensingInfo CreateRetailLicenseInfo(string strLicenseKey, DateTime dtValidTill, bool bIsExpired,
                                                            int iDaysLeft, int iTotalSeatsCount, int nUsedSeatsCount, ELicenseVersion licenseVersion)
        {
            return new LicensingInfo()
            {
                LicenseKey = strLicenseKey,
                IsDemo = false,
                ValidTill = dtValidTill,
                IsExpired = bIsExpired,
                DaysLeft = iDaysLeft,
                TotalSeatsCount = iTotalSeatsCount,
                UsedSeatsCount = nUsedSeatsCount,
                LicenseVersion = licenseVersion,
            };
        }

        /// <summary>
        /// Every version other than LicenseRegularTimeLimited counts as unlimited, LicenseDemo
        /// included.
        /// </summary>
        public bool IsUnlimited()
        {
            return LicenseVersion != ELicenseVersion.LicenseRegularTimeLimited;
        }
    }
}
