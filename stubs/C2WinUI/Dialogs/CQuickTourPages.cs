// Stand-in for the HTML page control of the maker's quick tour dialog: Mono has no HTML engine here
// and a renderer is not rebuilt, so this control shows each page's text (its headings and paragraphs,
// tags removed) in a read-only text box.
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C2WinUI.Dialogs
{
    public class CQuickTourPages : UserControl
    {
        private readonly TextBox m_wndText;

        public CQuickTourPages()
        {
            this.m_wndText = new TextBox() { Name = "m_wndText", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            this.Controls.Add(this.m_wndText);
            this.FileNames = new string[0];
        }

        public string[] FileNames { get; set; }

        public string FilesDirPath { get; set; }

        public void ShowPage(int iPage)
        {
            string strHtml = File.ReadAllText(Path.Combine(this.FilesDirPath, this.FileNames[iPage]));
            var blocks = Regex.Matches(strHtml, @"<(h\d|p|li)\b[^>]*>(.*?)</\1>", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                .Cast<Match>()
                .Select(x => WebUtility.HtmlDecode(Regex.Replace(x.Groups[2].Value, @"<[^>]*>|\s+", " ").Trim()));
            this.m_wndText.Text = string.Join("\r\n\r\n", blocks);
            this.m_wndText.Select(0, 0);
        }
    }
}
