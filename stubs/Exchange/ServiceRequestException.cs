// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: a request that reached no server.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string strMessage)
            : base(strMessage)
        {
        }
    }
}
