/*
 * Holds a job's status for serialization: its state, its errors and the start, end and next times
 * of its activity. Its text form is only the state's description.
 */
using System;
using System.Runtime.Serialization;
using C2Common.EnumExtensions;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CJobStats
	{
        [DataMember]
        public EnumJobState State { get; set; }

        [DataMember]
		public CJobErrorCollection Errors { get; set; }

        [DataMember]
		public DateTime LastActivityStart { get; set; }

        [DataMember]
        public DateTime LastActivityEnd { get; set; }

        [DataMember]
        public DateTime NextActivityTime { get; set; }

		/// <summary>
		/// Errors and times are left out, so two jobs with the same State show the same text.
		/// </summary>
		public override string ToString()
		{
			return State.ToDescription();
		}
	}
}
