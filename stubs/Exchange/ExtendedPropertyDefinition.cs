// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: a MAPI property by its tag.
namespace Microsoft.Exchange.WebServices.Data
{
    public class ExtendedPropertyDefinition : PropertyDefinitionBase
    {
        public ExtendedPropertyDefinition(int iTag, MapiPropertyType mapiType)
        {
            this.Tag = iTag;
            this.MapiType = mapiType;
        }

        public int Tag { get; private set; }

        public MapiPropertyType MapiType { get; private set; }
    }
}
