// Replacement of the maker's UI library (C2WinUI.Dialogs): CDlgQuickTourBase, the dialog both quick
// tours derive from: a page control, a "Page N of M" counter, and Previous, Next and Close buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C2WinUI.Dialogs
{
    public class CDlgQuickTourBase : Form
    {
        protected Label m_wndLabelPageCounter;
        protected Button m_wndButtonClose;
        protected Button m_wndButtonPrevious;
        protected Button m_wndButtonNext;
        protected CQuickTourPages m_wndWebBrowser;

        private int m_iPage;

        public CDlgQuickTourBase()
        {
            this.m_wndWebBrowser = new CQuickTourPages() { Name = "m_wndWebBrowser", Dock = DockStyle.Fill };
            this.m_wndLabelPageCounter = new Label() { Name = "m_wndLabelPageCounter", AutoSize = true, Location = new Point(12, 14) };
            this.m_wndButtonPrevious = this.CreateButton("m_wndButtonPrevious", "< Previous", AnchorStyles.Top | AnchorStyles.Right, 3);
            this.m_wndButtonNext = this.CreateButton("m_wndButtonNext", "Next >", AnchorStyles.Top | AnchorStyles.Right, 2);
            this.m_wndButtonClose = this.CreateButton("m_wndButtonClose", "Close", AnchorStyles.Top | AnchorStyles.Right, 1);

            this.m_wndButtonPrevious.Click += (sender, e) => this.ShowPage(this.m_iPage - 1);
            this.m_wndButtonNext.Click += (sender, e) => this.ShowPage(this.m_iPage + 1);
            this.m_wndButtonClose.Click += (sender, e) => this.Close();

            Panel wndBottom = new Panel() { Dock = DockStyle.Bottom, Height = 40 };
            wndBottom.Controls.AddRange(new Control[] { this.m_wndLabelPageCounter, this.m_wndButtonPrevious, this.m_wndButtonNext, this.m_wndButtonClose });
            wndBottom.Resize += (sender, e) => this.LayoutButtons(wndBottom.Width);
            this.Controls.Add(this.m_wndWebBrowser);
            this.Controls.Add(wndBottom);
        }

        /// <summary>
        /// The derived dialog sets the pages after this constructor, so the first page is shown on
        /// load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ShowPage(0);
        }

        private Button CreateButton(string strName, string strText, AnchorStyles anchor, int iSlot)
        {
            return new Button() { Name = strName, Text = strText, FlatStyle = FlatStyle.Flat, Size = new Size(90, 26), Anchor = anchor, Tag = iSlot };
        }

        private void LayoutButtons(int iWidth)
        {
            foreach (Button wndButton in new[] { this.m_wndButtonPrevious, this.m_wndButtonNext, this.m_wndButtonClose })
            {
                wndButton.Location = new Point(iWidth - (int)wndButton.Tag * 100, 7);
            }
        }

        private void ShowPage(int iPage)
        {
            int iCount = this.m_wndWebBrowser.FileNames.Length;
            this.m_iPage = iPage;
            this.m_wndWebBrowser.ShowPage(iPage);
            this.m_wndLabelPageCounter.Text = string.Format("Page {0} of {1}", iPage + 1, iCount);
            this.m_wndButtonPrevious.Enabled = iPage > 0;
            this.m_wndButtonNext.Enabled = iPage < iCount - 1;
        }
    }
}
