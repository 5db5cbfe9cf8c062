// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: an error the server answered with.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string strMessage)
            : base(strMessage)
        {
        }
    }
}
