/*
 * Pairs a mailbox with its stats, which may be null, and a caller-defined tag.
 */
namespace Office365Backup.Common.Stats
{
	public class CBackupMailboxStats
	{
		public Settings.CMailbox Mailbox{ get; set; }
		public MailboxStats Stats{ get; set; }
		public object Tag{ get; set; }
	}
}
