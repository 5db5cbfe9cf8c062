// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the properties a call loads.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public class PropertySet
    {
        public static readonly PropertySet IdOnly = new PropertySet();

        private readonly List<PropertyDefinitionBase> m_properties = new List<PropertyDefinitionBase>();

        public PropertySet()
        {
        }

        public PropertySet(PropertySet basePropertySet)
        {
            this.m_properties.AddRange(basePropertySet.m_properties);
        }

        /// <summary>
        /// The stand-in's folders have only first-class properties besides the extended ones, so
        /// the base set adds none here.
        /// </summary>
        public PropertySet(BasePropertySet basePropertySet, params PropertyDefinitionBase[] additionalProperties)
        {
            this.m_properties.AddRange(additionalProperties);
        }

        public void Add(PropertyDefinitionBase property)
        {
            this.m_properties.Add(property);
        }

        internal bool ContainsTag(int iTag)
        {
            return this.m_properties.OfType<ExtendedPropertyDefinition>().Any(x => x.Tag == iTag);
        }
    }
}
