using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Office365Backup.Common
{
	#region DateTimeExt

	public static class DateTimeExt
	{
		public static string ToShortDateTimeString(this DateTime dateTime)
		{
			return string.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToShortTimeString());
		}
		
		public static string ToShortDateTimeStringOrNone(this DateTime dateTime)
		{
			// Any date in year 1 counts as unset, not just DateTime.MinValue itself.
			if ( dateTime.Year == DateTime.MinValue.Year )
			{
				return Properties.Resources.IDS_DATETIME_EX_NONE;
			}

			return dateTime.ToShortDateTimeString();
		}

		/// <summary>
		/// converts date and time into string "[Date in short format without the year] [Time in long format]"
		/// </summary>
		public static string ToTinyDateTimeString(this DateTime dateTime)
		{
			// get the short date pattern without the year
			string sDe = Regex.Replace(DateTimeFormatInfo.CurrentInfo.ShortDatePattern, @"[\W']*[yY]+[\W']*", "");
			// create the resulting string
			return string.Format("{0} {1}", dateTime.ToString(sDe), dateTime.ToLongTimeString());
		}

		public static string ToRegionalDateTimeString(this DateTime dateTime)
		{
			// Uses the current culture's general date and time format.
			return dateTime.ToString();
		}
		
		public static string ToRegionalDateTimeStringOrNever(this DateTime dateTime)
		{
			// Only the exact DateTime.MaxValue means "never"; dates near it are formatted
			// normally.
			if(dateTime == DateTime.MaxValue )
			{
				return Properties.Resources.IDS_DATETIME_EX_NEVER;
			}

			return dateTime.ToRegionalDateTimeString();
		}

		public static string ToStringRoundedToSeconds(this TimeSpan timeSpan)
		{
			// Custom format with no fractional part; e.g. 1 day 2:03:04.5 gives "1.02:03:04".
			return timeSpan.ToString(@"d\.hh\:mm\:ss");
		}
	}

	#endregion
}
