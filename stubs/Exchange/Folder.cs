// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: a folder with the properties it was loaded with.
using ExchangeStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    public class Folder
    {
        private const int PidTagMessageSize = 0x0E08;

        private readonly CFolderStandIn m_folder;
        private readonly PropertySet m_propertySet;

        internal Folder(CFolderStandIn folder, PropertySet propertySet)
        {
            this.m_folder = folder;
            this.m_propertySet = propertySet;
            this.Id = new FolderId(folder.UniqueId);
        }

        public FolderId Id { get; private set; }

        public string DisplayName
        {
            get { return this.m_folder.DisplayName; }
        }

        public string FolderClass
        {
            get { return this.m_folder.FolderClass; }
        }

        public static Folder Bind(ExchangeService service, FolderId id, PropertySet propertySet)
        {
            return new Folder(service.GetFolder(id), propertySet);
        }

        /// <summary>
        /// Binds with the first-class properties, which hold no extended property.
        /// </summary>
        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return Bind(service, new FolderId(name), PropertySet.IdOnly);
        }

        /// <summary>
        /// Only an extended property that was loaded and that the folder has is found.
        /// </summary>
        public bool TryGetProperty<T>(PropertyDefinitionBase propertyDefinition, out T value)
        {
            value = default(T);
            var extended = propertyDefinition as ExtendedPropertyDefinition;
            if (extended == null || extended.Tag != PidTagMessageSize || !this.m_propertySet.ContainsTag(PidTagMessageSize) || !this.m_folder.SizeInBytes.HasValue)
            {
                return false;
            }

            value = (T)(object)this.m_folder.SizeInBytes.Value;
            return true;
        }
    }
}
