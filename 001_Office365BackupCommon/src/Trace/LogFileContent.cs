/*
 * Reads a log file's whole text into a serializable object, keeping the given path as FileName and
 * the text as Payload.
 */
using System.Runtime.Serialization;
using System.IO;

using C2Common;

namespace Office365Backup.Common.Trace
{
    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class LogFileContent
    {
        [DataMember] public string FileName { get; set; }
        [DataMember] public string Payload { get; set; }
        public LogFileContent() { }
        public LogFileContent(string strFilePath)
        {
            FileName = strFilePath;

            // FileShare.ReadWrite lets the read succeed while other handles keep the file open for
            // writing. A missing file throws from the FileStream constructor.
            using (FileStream stream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                Payload = reader.ReadToEnd();
            }
        }
    }
}
