// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: where an on-premises server's EWS is found.
using System.Runtime.Serialization;

namespace C2EWS
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CEwsEndpointDesc
    {
        [DataMember]
        public bool UseAutodiscover { get; set; }

        [DataMember]
        public string ManualEwsUrl { get; set; }
    }
}
