// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: the path of a folder in a mailbox, as a folder descriptor carries it.
using System.Runtime.Serialization;

namespace C2EWS
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CFolderPath
    {
    }
}
