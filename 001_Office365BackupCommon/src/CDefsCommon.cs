/*
 * Holds shared string constants and a minimum drive quota of 52428800 bytes, which is 50 × 1024 ×
 * 1024.
 */
namespace Office365Backup.Common
{
    public class CDefsCommon
    {
        public const string IDS_NO_SEATS_ID_PREFIX = "ID_LicensingNoSeats:";

        public const int MIN_DRIVE_QUOTA = 52428800; // 50MB

        public const string IDS_PRODUCT_NAME = "CalneLia Backup";
        public const string IDS_COMPANY_NAME = "CalneLia";
    }
}
