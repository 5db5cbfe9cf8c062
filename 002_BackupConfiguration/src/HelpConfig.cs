/*
 * Holds the link addresses the application opens from its help and learn-more spots, as plain
 * string auto-properties with no logic of their own. Data-contract serialization reads and writes
 * the class, and every property is a DataMember, so each one round-trips. Each property also has a
 * Description attribute carrying its purpose text, and all but two have the Url attribute. A
 * property that is never set stays null, and a saved file that lacks an element leaves that member
 * null when it is read back.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using System.Runtime.Serialization;

using IxroNia;
using IxroNia.Testing;

namespace Backup.Configuration
{
    /// <summary>
    /// The contract namespace becomes part of the serialized element names, so changing it stops
    /// saved configuration from being read back. No DataMember gives an explicit Name, so each
    /// element is named after its property, and renaming a property has the same effect.
    /// </summary>
    [DataContract( Namespace = @"http://www.calnelia.com" )]
    [UrlClass]
    public class HelpConfig
    {
        /// <summary>
        /// The Description text can be read through System.ComponentModel, for example from
        /// PropertyDescriptor.Description, without touching the serialized data.
        /// </summary>
        [Description("Link do strony kontaktu z supportem.")]
        [Url]
        [DataMember]
        public string ContactSupport { get; set; }

        [Description("Link do przesyłania feedbacku. Obecnie zlokalizowany na dashboardzie.")]
        [Url]
        [DataMember]
        public string UrlSendFeedback { get; set; }

        [Description("Link do manuala.")]
        [Url]
        [DataMember]
        public string UsersManual { get; set; }

        [Description( "Link do głównej strony programu" )]
        [Url]
        [DataMember]
        public string ProgramWebsite { get; set; }

        /// <summary>
        /// This property and the next share identical Description text, so only the property name
        /// tells them apart wherever that text is shown.
        /// </summary>
        [Description("Help na dialogu do ustawiania settingsów dla alertów.")]
        [Url]
        [DataMember]
        public string AlertSettingsBadNewsManualLink { get; set; }

        [Description("Help na dialogu do ustawiania settingsów dla alertów.")]
        [Url]
        [DataMember]
        public string AlertSettingsGoodNewsManualLink { get; set; }

        /// <summary>
        /// Unlike most members here, this one has no Url attribute, so whatever handling that
        /// attribute drives does not apply to it.
        /// </summary>
        [Description( "Link na about boksie w sekcji copyright." )]
        [DataMember]
        public string AboutBoxCopyrightLink { get; set; }
        
        [Description("Connection wizard. Link learn more na checku connectivity.")]
        [Url]
        [DataMember]
        public string ConnWizardServerConnectivityCheckLearnMoreLink { get; set; }

        [Description("Connection wizard. Link learn more na checku impersonation.")]
        [Url]
        [DataMember]
        public string ConnWizardImpersonationCheckLearnMoreLink { get; set; }
        
        /// <summary>
        /// Kept apart from the error-case impersonation link above, so the two outcomes of the same
        /// check can lead to different pages.
        /// </summary>
        [Description("Connection wizard. Link learn more na checku impersonation w przypadku gdy pojawi się warning a nie error.")]
        [Url]
        [DataMember]
        public string ConnWizardImpersonationCheckWarningLearnMoreLink { get; set; }

        [Description("Connection wizard. Link learn more na checku powershella.")]
        [Url]
        [DataMember]
        public string ConnWizardPowershellCheckLearnMoreLink { get; set; }

        /// <summary>
        /// Pairs with the powershell link above in the same way: one value for the error outcome
        /// and one for the warning outcome.
        /// </summary>
        [Description("Connection wizard. Link learn more na checku powershella w przypadku gdy pojawi się warning a nie error.")]
        [Url]
        [DataMember]
        public string ConnWizardPowershellWarningCheckLearnMoreLink { get; set; }

        /// <summary>
        /// This property and the four after it all carry the same short Description, so any list
        /// built from that text shows five identical entries. Only the property names separate
        /// them.
        /// </summary>
        [Description("Connection wizard.")]
        [Url]
        [DataMember]
        public string ConnWizardUrlHelpAdminAccountHosted { get; set; }

        [Description("Connection wizard.")]
        [Url]
        [DataMember]
        public string ConnWizardUrlHelpAdminAccountOnPremises { get; set; }

        [Description("Connection wizard.")]
        [Url]
        [DataMember]
        public string ConnWizardUrlHelpCheckList { get; set; }

        [Description("Connection wizard.")]
        [Url]
        [DataMember]
        public string ConnWizardUrlHelpServerLocation { get; set; }

        [Description("Connection wizard.")]
        [Url]
        [DataMember]
        public string ConnWizardUrlHelpServerType { get; set; }

        /// <summary>
        /// The two test-rights links split on the kind of connection: one for on-premises servers,
        /// one for hosted Exchange.
        /// </summary>
        [Description("Connection wizard. Testowanie połaczenia. Help na dialogu do testowania połączeń on premises.")]
        [Url]
        [DataMember]
        public string UrlHelpTestRightsOnPremises { get; set; }

        [Description("Connection wizard. Testowanie połaczenia. Help na dialogu do testowania połączeń z Office 365.")]
        [Url]
        [DataMember]
        public string UrlHelpTestRightsHostedExchange { get; set; }

        [Description("Connection wizard. Testowanie połaczenia. Help na dialogu do browsowania userów z Office 365.")]
        [Url]
        [DataMember]
        public string UrlHelpUsersBrowserHostedExchange { get; set; }

        [Description("Connection wizard. Steps to consider. Link learn more przy punkcie 'Create throttling policy.'")]
        [Url]
        [DataMember]
        public string UrlThrottlingPolicy { get; set; }

        [Description("Connection wizard. Steps to consider. Link learn more przy punkcie 'Change EWS request size limit.'")]
        [Url]
        [DataMember]
        public string UrlEwsRequestSizeLimit { get; set; }

        /// <summary>
        /// This property and the next share the same Description text, so the name is the only way
        /// to tell which value is which.
        /// </summary>
        [Description("Dialog licencjonowania. Link more info.")]
        [Url]
        [DataMember]
        public string UrlLicensingDialogMoreInfo { get; set; }

        [Description("Dialog licencjonowania. Link more info.")]
        [Url]
        [DataMember]
        public string UrlManualActivationHelpUrl { get; set; }

        [Description("Dialog aktywacji manualnej. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlLicensingDialogPurchase { get; set; }

        [Description("Dialog retail version expired. Link renew subscription.")]
        [Url]
        [DataMember]
        public string UrlRetailExpiredRenewSubscription { get; set; }

        /// <summary>
        /// Like AboutBoxCopyrightLink, this member has no Url attribute.
        /// </summary>
        [Description( "Link do strony programu sprawdzającej aktualność wersji." )]
        [DataMember]
        public string UrlCheckForUpdatesUrlPart { get; set; }

        [Description("Link do strony zakupu pełnej wersji programu.")]
        [Url]
        [DataMember]
        public string UrlBuyFullVersion { get; set; }

        /// <summary>
        /// The PST export group and the archive group below each have three links: the wizard
        /// itself, its retention step and its scheduler step.
        /// </summary>
        [Description("Wizard tworzenia joba eksportującego do PST. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlPSTArchiveHelpUrl { get; set; }

        [Description("Retencja w wizardzie tworzenia joba eksportującego do PST. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlPSTArchiveRetentionHelpUrl { get; set; }

        [Description("Scheduler w wizardzie tworzenia joba eksportującego do PST. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlPSTArchiveSchedulerHelpUrl { get; set; }

        [Description("Wizard tworzenia joba archiwizującego. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlArchiveHelpUrl { get; set; }

        [Description("Retencja w wizardzie tworzenia joba archiwizującego. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlArchiveRetentionHelpUrl { get; set; }

        [Description("Scheduler w wizardzie tworzenia joba archiwizującego. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlArchiveSchedulerHelpUrl { get; set; }

        [Description("Wizard tworzenia joba importującego archiwum. Link Learn more.")]
        [Url]
        [DataMember]
        public string UrlImportArchiveHelpUrl { get; set; }

        /// <summary>
        /// The storage wizard links are matched to their pages only by how the calling code uses
        /// each property, not by the Description text.
        /// </summary>
        [Description("Wizard tworzenia nowego storage. Learn more link dla pagea recovery key")]
        [Url]
        [DataMember]
        public string StorageWizardRetentionLearnMoreLink { get; set; }

        [Description("Wizard tworzenia nowego storage. Learn more link dla pagea retencji")]
        [Url]
        [DataMember]
        public string StorageWizardRecoveryKeyLearnMoreLink { get; set; }

        [Description("Okno informacji o licencji. Link Learn more.")]
        [Url]
        [DataMember]
        public string LicenseInformationLearnMoreLink { get; set; }

        [Description("Link do dokumentacji o tym, jak zachowuje się program przy aktywowaniu i które licencje zje")]
        [Url]
        [DataMember]
        public string LearnMoreActivationInformation { get; set; }

        [Description("Link do wyjaśnienia o co chodzi z filtrami czasowymi przy backupie")]
        [Url]
        [DataMember]
        public string UrlTimeFilterLearnMore { get; set; }

        /// <summary>
        /// To add a link, add another property marked DataMember, with Description and Url to match
        /// its neighbours. Files saved before it existed still load, with the new member left null.
        /// </summary>
        [Description("Link do manuala jak stworzyć Public Folders na OnPrem oraz Office 365")]
        [Url]
        [DataMember]
        public string UrlPfNotFoundKBLink { get; set; }
    }
}
