// Replacement of the maker's common library (C2Common): CObjectCloner, a deep copy through the data
// contract serializer (the way WCF copies an object).
using System.IO;
using System.Runtime.Serialization;

namespace C2Common
{
    public static class CObjectCloner<T>
    {
        public static T ProceedWcf(T source)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, source);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
