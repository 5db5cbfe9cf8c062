/*
 * Serializable record, exchanged under the contract name "ArchiveStats", that describes one
 * offline archive: when and where it was created, whether archiving finished or failed, and its
 * mailbox, item and byte counters. It holds no logic, and every member is a settable property that
 * the serializer and callers fill in directly.
 */
using System;
using System.Runtime.Serialization;

using Office365Backup.Common.StorageModel;

namespace Office365Backup.Common
{
   [DataContract(Namespace = Constants.ServiceNamespace, Name="ArchiveStats")]
   public class COfflineArchiveStats
   {
      [DataMember]
      public DateTime Created { get; set; }
      [DataMember]
      public TimeSpan? Period { get; set; }
      [DataMember]
      public string StorageID { get; set; }
      [DataMember]
      public string StorageDisplayName { get; set; }
      [DataMember]
      public bool ArchivizationFinished { get; set; }
      [DataMember]
      public bool ArchivizationFailed { get; set; }
      [DataMember]
      public int MailboxesTotal { get; set; }
      [DataMember]
      public int MailboxesProcessed { get; set; }
      [DataMember]
      public Int64 ItemsProcessed { get; set; }
      [DataMember]
      public Int64 ItemsCopied { get; set; }
      [DataMember]
      public Int64 BytesCopied { get; set; }
      [DataMember]
      public Int64 ItemsFailed { get; set; }
      [DataMember]
      public string FullPath { get; set; }
      [DataMember]
      public string DisplayName { get; set; }
	  
	  public COfflineArchiveStats()
	  { }
   }
}
