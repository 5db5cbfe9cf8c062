// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: a connected EWS service.
using System;
using Microsoft.Exchange.WebServices.Data;

namespace C2EWS.Exchange
{
    public class CExchangeService
    {
        public CExchangeService(ExchangeService service)
        {
            this.Service = service;
        }

        public ExchangeService Service { get; private set; }

        /// <summary>
        /// Runs one call against the service; its errors reach the caller.
        /// </summary>
        public void SafeCall(Action call)
        {
            call();
        }
    }
}
