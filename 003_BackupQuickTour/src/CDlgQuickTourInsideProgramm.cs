/*
 * Sets up the quick-tour dialog opened from inside the program. Its layout matches the
 * post-installation dialog, but its browser gets eight pages, starting at QuickTour-2.html, from
 * the Quick Tour folder under the application's base directory.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C2Common;
using C2WinUI.Dialogs;

namespace Backup.QuickTour
{
    public class CDlgQuickTourInsideProgramm : CDlgQuickTourBase
    {
        IContainer components;
        public CDlgQuickTourInsideProgramm() : base()
        {
            InitializeComponent();
        }
        
        #region Dispose
        /// <summary>
        /// Releases the container only when disposing explicitly, and then always defers to the
        /// base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgQuickTourInsideProgramm));
            this.SuspendLayout();
            // 
            // m_wndLabelPageCounter
            // 
            this.m_wndLabelPageCounter.Text = "Page 1 of 8";
            // 
            // m_wndButtonClose
            // 
            this.m_wndButtonClose.FlatAppearance.BorderSize = 0;
            this.m_wndButtonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // m_wndButtonPrevious
            // 
            this.m_wndButtonPrevious.FlatAppearance.BorderSize = 0;
            this.m_wndButtonPrevious.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // m_wndButtonNext
            // 
            this.m_wndButtonNext.FlatAppearance.BorderSize = 0;
            this.m_wndButtonNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // m_wndWebBrowser
            // 
            this.m_wndWebBrowser.FileNames = new string[] {
        "QuickTour-2.html",
        "QuickTour-3.html",
        "QuickTour-4.html",
        "QuickTour-5.html",
        "QuickTour-6.html",
        "QuickTour-7.html",
        "QuickTour-8.html",
        "QuickTour-9.html"};
            this.m_wndWebBrowser.FilesDirPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Quick Tour");
            // 
            // CDlgQuickTourInsideProgramm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(700, 565);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = true;
            this.Name = "CDlgQuickTourInsideProgramm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CalneLia Backup - Quick Tour";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
