/*
 * Gives RazorEngine templates an Html property whose Raw method wraps a string as RawString.
 * Templates deriving from the nested base can then emit unencoded markup.
 */
using RazorEngine.Text;
using RazorEngine.Templating;
using IxroNia;
using IxroNia.SmartAssembly;

namespace Office365Backup.Common
{
	[DoNotObfuscate]
	public class CRazorHelper {
		public class CHtmlHelper {
			public IEncodedString Raw(string rawString) {
				return new RawString(rawString);
			}
		}

		public abstract class CHtmlSupportTemplateBase<T> : TemplateBase<T> {
			public CHtmlHelper Html { get; set; }
			protected CHtmlSupportTemplateBase() {
				this.Html = new CHtmlHelper();
			}
		}
	}
}
