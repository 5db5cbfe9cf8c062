// Replacement of the maker's UI library (C2WinUI): CHelpConfigLoader, which reads the help config
// file beside the program with the data contract serializer.
using System;
using System.IO;
using System.Runtime.Serialization;

namespace C2WinUI
{
    public static class CHelpConfigLoader<T> where T : class
    {
        public const string FileName = "HelpConfig.xml";

        /// <summary>
        /// Throws FileNotFoundException when the file is missing.
        /// </summary>
        public static T Load()
        {
            string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
            using (FileStream stream = File.OpenRead(strPath))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
