// Replacement of the maker's common library (C2Common): CXmlSettingsLoader, which stores a settings
// object in an XML file with the data contract serializer and loads it again.
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace C2Common
{
    public class CXmlSettingsLoader
    {
        private readonly string m_strSettingsFilePath;

        public CXmlSettingsLoader(string strSettingsFilePath)
        {
            this.m_strSettingsFilePath = strSettingsFilePath;
        }

        public virtual string SettingsFilePath
        {
            get { return this.m_strSettingsFilePath; }
        }

        /// <summary>
        /// Gives null when nothing has been stored yet.
        /// </summary>
        public T Load<T>() where T : class
        {
            try
            {
                return (T)this.OnDeserialize(new DataContractSerializer(typeof(T)));
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        public void Store<T>(T settings)
        {
            this.OnSerialize(new DataContractSerializer(typeof(T)), settings);
        }

        protected virtual void OnSerialize(DataContractSerializer serializer, object settings)
        {
            using (XmlWriter writer = XmlWriter.Create(this.SettingsFilePath))
            {
                serializer.WriteObject(writer, settings);
            }
        }

        protected virtual object OnDeserialize(DataContractSerializer serializer)
        {
            using (XmlReader reader = XmlReader.Create(this.SettingsFilePath))
            {
                return serializer.ReadObject(reader);
            }
        }
    }
}
