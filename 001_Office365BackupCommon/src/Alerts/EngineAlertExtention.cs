using C2Common;
using System;

namespace Office365Backup.Common.Alerts
{
    public static class EngineAlertExtention
    {
        /// <summary>
        /// Gets which date should be used when presenting the alert date/time to the user.
        /// </summary>
        public static DateTime DateToDisplay(this IEngineAlert alert)
        {
            Ensure.ParamNotNull(alert, "alert");
            // Cumulative alerts show when they were last modified; the others show when they were
            // first created.
            if (alert.Cumulative)
                return alert.Lmt;
            return alert.Created;
        }
    }
}
