/*
 * Checks that the backup engine's WCF service contracts, the help link configuration and the Razor
 * raw-HTML helper behave as the rest of the program expects. Each fact builds its objects directly
 * and asserts on them, and no state is shared between facts.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Description;
using Backup.Configuration;
using C2WinUI;
using IxroNia.Testing;
using Office365Backup.Common;
using Office365Backup.Common.Settings;
using Office365Backup.Common.Trace;
using Xunit;

namespace Backup.Tests
{
    public class ContractTests
    {
        /// <summary>
        /// Empty subclass that supplies a string model, so the template base can be constructed and
        /// its Html helper reached.
        /// </summary>
        private class CReport : CRazorHelper.CHtmlSupportTemplateBase<string>
        {
        }

        [Fact]
        public void EngineServiceContractsLoadWithTheirOperationsAndKnownTypes()
        {
            ContractDescription engine = ContractDescription.GetContract(typeof(IServiceBackupEngine));
            ContractDescription storage = ContractDescription.GetContract(typeof(IServiceBackupStorage));
            ContractDescription events = ContractDescription.GetContract(typeof(IServiceBackupEngineEvents));

            // Equal counts mean every public method of the interface became a contract operation.
            Assert.Equal(typeof(IServiceBackupEngine).GetMethods().Length, engine.Operations.Count);
            Assert.Contains(engine.Operations, x => x.Name == "DownloadAlerts");
            Assert.Contains(typeof(CJobRestoreMessages), engine.Operations.Find("DownloadJobs").KnownTypes);
            Assert.Contains(typeof(CCycleStatsRestore), engine.Operations.Find("GetLastCycleStats").KnownTypes);
            Assert.Equal(typeof(IServiceBackupStorage).GetMethods().Length, storage.Operations.Count);
            Assert.Equal(typeof(IBackupEngineStatusCallback), events.CallbackContractType);
            // Exactly five callback operations must be one-way, so the engine raises them without
            // waiting for a reply.
            Assert.Equal(5, events.Operations.Count(x => x.IsOneWay));
            Assert.Equal("{1444877B-CAD1-4D7F-A74F-AFB0381C8B1B}", ConnectionTestData.EchoString);
        }

        [Fact]
        public void ShippedHelpConfigHoldsAbsoluteLinks()
        {
            HelpConfig config = CHelpConfigLoader<HelpConfig>.Load();

            // Only properties marked with UrlAttribute count as links, and their values are read
            // from the loaded config.
            var links = typeof(HelpConfig).GetProperties()
                .Where(x => x.GetCustomAttribute<UrlAttribute>() != null)
                .Select(x => (string)x.GetValue(config))
                .ToList();

            Assert.NotEmpty(links);
            Assert.All(links, x => Assert.True(Uri.TryCreate(x, UriKind.Absolute, out Uri uri) && (uri.Scheme == "http" || uri.Scheme == "https"), x));
        }

        [Fact]
        public void RawHtmlIsWrittenUnencoded()
        {
            var template = new CReport();

            // The ampersand entity comes back unchanged, which shows Raw neither encodes its input
            // nor encodes it a second time.
            Assert.Equal("<b>Daily</b> &amp; more", template.Html.Raw("<b>Daily</b> &amp; more").ToEncodedString());
        }
    }
}
