/*
 * Orders two jobs by comparing the hash codes of their DataContract XML serializations, so jobs
 * whose serialized settings are identical compare as 0. A null job sorts before any non-null job,
 * and two nulls are equal.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common
{
  public static class CJobComparer
  {
    public static int Compare(IJob job1, IJob job2)
    {
      if (job1 == null)
      {
        if (job2 == null)
        {
          return 0;
        }
        return -1;
      }
      if (job2 == null)
      {
        return 1;
      }

      string job1string = string.Empty;
      // Each job is serialized with a serializer for its runtime type, so data members of derived
      // job types are included.
      DataContractSerializer job1serializer = new DataContractSerializer(job1.GetType());
      using (StringWriter sww = new StringWriter())
      {
        using (XmlWriter writer = new XmlTextWriter(sww))
        {
          job1serializer.WriteObject(writer, job1);
          job1string = sww.GetStringBuilder().ToString();
        }
      }

      string job2string = string.Empty;
      DataContractSerializer job2serializer = new DataContractSerializer(job2.GetType());
      using (StringWriter sww = new StringWriter())
      {
        using (XmlWriter writer = new XmlTextWriter(sww))
        {
          job2serializer.WriteObject(writer, job2);
          job2string = sww.GetStringBuilder().ToString();
        }
      }

      // Compares only the two hash values, so the result orders by hash rather than by text
      // content. Equal hashes give 0.
      return job1string.GetHashCode().CompareTo(job2string.GetHashCode());
    }
  }
}
