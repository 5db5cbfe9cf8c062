// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: a connection to Office 365 (hosted) or to an on-premises server.
using System.Runtime.Serialization;

namespace C2EWS
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CSettingsExchangeConnection
    {
        public CSettingsExchangeConnection()
        {
            this.EwsEndpointOnPremises = new CEwsEndpointDesc();
            this.AdminUserDescOnPremises = new CAdminUserDesc();
            this.AdminUserDescHosted = new CAdminUserDesc();
        }

        [DataMember]
        public bool UseOnPremisesExchange { get; set; }

        [DataMember]
        public CEwsEndpointDesc EwsEndpointOnPremises { get; set; }

        [DataMember]
        public CAdminUserDesc AdminUserDescOnPremises { get; set; }

        [DataMember]
        public CAdminUserDesc AdminUserDescHosted { get; set; }

        /// <summary>
        /// The admin description in use: on-premises or hosted.
        /// </summary>
        public CAdminUserDesc AdminUser
        {
            get { return this.UseOnPremisesExchange ? this.AdminUserDescOnPremises : this.AdminUserDescHosted; }
        }
    }
}
