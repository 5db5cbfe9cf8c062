// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: the admin account a connection signs in with.
using System.Runtime.Serialization;

namespace C2EWS
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CAdminUserDesc
    {
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string LogonName { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
