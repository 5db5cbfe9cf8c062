/*
 * Sets up the quick-tour dialog shown after installation. It reuses the base dialog's page
 * counter, navigation buttons and browser, and gives the browser nine HTML pages from the Quick
 * Tour folder under the application's base directory.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C2Common;
using C2WinUI.Dialogs;

namespace Backup.QuickTour
{
    public class CDlgQuickTourAfterInstallation : CDlgQuickTourBase
    {
        private System.ComponentModel.IContainer components;

        public CDlgQuickTourAfterInstallation() : base()
        {
            InitializeComponent();
        }
        
        #region Dispose
        /// <summary>
        /// Releases the container only on explicit disposal, not from a finalizer, and then always
        /// calls the base.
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgQuickTourAfterInstallation));
            this.SuspendLayout();
            // 
            // m_wndLabelPageCounter
            // 
            this.m_wndLabelPageCounter.Text = "Page 1 of 9";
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
        "QuickTour-1.html",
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
            // CDlgQuickTourAfterInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(700, 565);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = true;
            this.Name = "CDlgQuickTourAfterInstallation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CalneLia Backup - Quick Tour";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
