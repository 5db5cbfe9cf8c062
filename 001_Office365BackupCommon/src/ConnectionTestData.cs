/*
 * Exposes a fixed string, the same on every read, for connection tests.
 */
namespace Office365Backup.Common {
	public static class ConnectionTestData {
		public static string EchoString { get { return "{1444877B-CAD1-4D7F-A74F-AFB0381C8B1B}"; } }
	}
}
