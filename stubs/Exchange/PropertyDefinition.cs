// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: a first-class property of an item or folder.
namespace Microsoft.Exchange.WebServices.Data
{
    public class PropertyDefinition : PropertyDefinitionBase
    {
        internal PropertyDefinition(string strName)
        {
            this.Name = strName;
        }

        public string Name { get; private set; }
    }
}
