using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Alerts
{
	/// <summary>
	/// This class is used to configurate how to send an email alerts.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class EngineAlertViaEmailSettings : IEngineAlertSettings
	{
		#region Email address

		[DataContract(Namespace = "http://www.calnelia.com")]
		public class Mailbox
		{
			#region Constructors

			public Mailbox()
			{

			}

			public Mailbox(string strEmailAddress)
			{
				EmailAddress = strEmailAddress;
			}
			#endregion

			[DataMember]
			public string EmailAddress
			{
				get;
				set;
			}
		}
		#endregion

		#region Email addresses

		[CollectionDataContract(Namespace = "http://www.calnelia.com")]
		public class MailboxCollection : CCollectionT<Mailbox>
		{
			#region Constructors

			public MailboxCollection()
			{
			}

			public MailboxCollection(IEnumerable<Mailbox> items)
				: base(items)
			{
			}
			#endregion
		}
		#endregion

		#region Time unit

		[DataContract]
		public enum EnumTimeUnit
		{
			/// <summary>
			/// Unit is set to minutes.
			/// </summary>
			[EnumMember]
			Minutes,
			/// <summary>
			/// Unit is set to hours.
			/// </summary>
			[EnumMember]
			Hours,
			/// <summary>
			/// Unit is set to days.
			/// </summary>
			[EnumMember]
			Days,
		}
		#endregion

		#region Interface IEngineAlertSettings

		[DataMember]
		public bool Active
		{
			get;
			set;
		}

		[DataMember]
		public bool SendViaEmail
		{
			get;
			set;
		}

		public EnumAlertGroup AlertGroup
		{
			get
			{
				return EnumAlertGroup.AlertInfo;
			}
		}
		#endregion

		#region Constructors

		public EngineAlertViaEmailSettings()
		{
			ConnectionID = string.Empty;
			Recipients = new MailboxCollection();
			RecipientsCc = new MailboxCollection();
			RecipientsBcc = new MailboxCollection();
			// The unit fields only choose how the interval is shown; SendInterval itself holds the
			// duration. Defaults are 30 minutes and 24 hours.
			SendInterval = TimeSpan.FromMinutes(30);
			SendIntervalUnit = EnumTimeUnit.Minutes;
			SendGoodNewsInterval = TimeSpan.FromHours(24);
			SendGoodNewsIntervalUnit = EnumTimeUnit.Hours;
			// The default is DateTime.MinValue. Only its time-of-day part is meaningful as an hour
			// setting.
			SendGoodNewsHour = new DateTime();
		}

		public EngineAlertViaEmailSettings(	string strConnectionID, 
											string strRecipients, string strRecipientsCC, string strRecipientsBCC,
											TimeSpan sendInterval, EnumTimeUnit sendIntervalUnit,
											TimeSpan sendGoodNewsInterval, EnumTimeUnit sendGoodNewsIntervalUnit,
											DateTime sendGoodNewsHour
											)
		{
			ConnectionID = strConnectionID;
			Recipients = ConvertRecipientsToCollection(strRecipients);
			RecipientsCc = ConvertRecipientsToCollection(strRecipientsCC);
			RecipientsBcc = ConvertRecipientsToCollection(strRecipientsBCC);
			SendInterval = sendInterval;
			SendIntervalUnit = sendIntervalUnit;
			SendGoodNewsInterval = sendGoodNewsInterval;
			SendGoodNewsIntervalUnit = sendGoodNewsIntervalUnit;
			SendGoodNewsHour = sendGoodNewsHour;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Convert concatinated recipients addresses into the Office365Backup.Common.Alerts.EngineAlertViaEmailSettings.MailboxCollection.
		/// </summary>
		/// <param name="strRecipients">String with concatinated recepient addresses split with ';'</param>
		/// <returns>Returns the Office365Backup.Common.Alerts.EngineAlertViaEmailSettings.MailboxCollection,
		/// that contains Office365Backup.Common.Alerts.EngineAlertViaEmailSettings.Mailbox item for each recipient address that was split.</returns>
		public static MailboxCollection ConvertRecipientsToCollection(string strRecipients)
		{
			C2Common.Ensure.ParamNotNull(strRecipients, "strRecipients");

			var lstRecipientsAdreses = new List<string>();
			MailboxCollection objRecipientCollection = new MailboxCollection();

			var strAdreses = strRecipients.Split(';');
			lstRecipientsAdreses = strAdreses.Select(x => x.Trim()).ToList();

			// Runs backwards so that RemoveAt does not skip the next entry.
			for (int nIndex = lstRecipientsAdreses.Count - 1; nIndex >= 0; nIndex-- )
			{
				if (string.IsNullOrEmpty(lstRecipientsAdreses[nIndex]))
				{
					lstRecipientsAdreses.RemoveAt(nIndex);
				}
			}

			foreach (string strRecipient in lstRecipientsAdreses)
			{
				objRecipientCollection.Add(new Mailbox(strRecipient));
			}

			return objRecipientCollection;
		}

		/// <summary>
		/// Convert TimeSpan object into the value with specified unit for time elapsed.
		/// </summary>
		/// <param name="timeSpan">TimeSpan objcet that desplays time elapsed</param>
		/// <param name="timeUnit">Units that value will be displayed with</param>
		/// <returns>Returns double value that contains time elapsed in speciffic units.</returns>
		public static double ConvertTimeSpanToDouble(TimeSpan timeSpan, EnumTimeUnit timeUnit)
		{
			double nTimeValue = 0.0;

			switch (timeUnit)
			{
				case EnumTimeUnit.Minutes:
					nTimeValue = timeSpan.TotalMinutes;
					break;
				case EnumTimeUnit.Hours:
					nTimeValue = timeSpan.TotalHours;
					break;
				case EnumTimeUnit.Days:
					nTimeValue = timeSpan.TotalDays;
					break;
			}

			return nTimeValue;
		}

		/// <summary>
		/// Convert the value with specified unit for time elapsed into TimeSpan object.
		/// </summary>
		/// <param name="timeValue">Value that contains time elapsed</param>
		/// <param name="timeUnit">Units that value is displayed with</param>
		/// <returns>Returns TimeSpan object that displays time elapsed.</returns>
		public static TimeSpan ConvertDoubleToTimeSpan(double timeValue, EnumTimeUnit timeUnit)
		{
			var timeSpan = new TimeSpan();

			switch (timeUnit)
			{
				case EnumTimeUnit.Minutes:
					timeSpan = TimeSpan.FromMinutes(timeValue);
					break;
				case EnumTimeUnit.Hours:
					timeSpan = TimeSpan.FromHours(timeValue);
					break;
				case EnumTimeUnit.Days:
					timeSpan = TimeSpan.FromDays(timeValue);
					break;
			}

			return timeSpan;
		}
		#endregion

		#region Properties

		[DataMember]
		public string ConnectionID 
		{
			get;
			set;
		}

		[DataMember]
		public MailboxCollection Recipients
		{
			get;
			set;
		}

		[DataMember]
		public MailboxCollection RecipientsCc
		{
			get;
			set;
		}

		[DataMember]
		public MailboxCollection RecipientsBcc
		{
			get;
			set;
		}

		[DataMember]
		public TimeSpan SendInterval
		{
			get;
			set;
		}

		[DataMember]
		public EnumTimeUnit SendIntervalUnit
		{
			get;
			set;
		}

		[DataMember]
		public TimeSpan SendGoodNewsInterval
		{
			get;
			set;
		}

		[DataMember]
		public EnumTimeUnit SendGoodNewsIntervalUnit
		{
			get;
			set;
		}

		[DataMember]
		public DateTime SendGoodNewsHour
		{
			get;
			set;
		}
		#endregion
	}
}
