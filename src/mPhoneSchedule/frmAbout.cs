/*
 * Shows an About screen. The designer code builds static labels, an icon and a one-pixel black
 * divider line. On Load the form fills in the assembly version and an OS label chosen from the OS
 * and runtime version strings. On Resize it stretches the divider and recenters each centered
 * control. Each time the form is activated it turns off the soft input panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Reflection;

namespace mPhoneSchedule
{
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label lblTitle2;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Panel panelAbout;
		private System.Windows.Forms.Label lblAbout;
        private System.Windows.Forms.Label lblURL;
        private System.Windows.Forms.Label lblOSVersion;
        /// <summary>
        /// Only its Enabled flag is used, switched off in the Activated handler.
        /// </summary>
        private InputPanel myInputPanel;

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.myInputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.lblTitle2 = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.panelAbout = new System.Windows.Forms.Panel();
            this.lblAbout = new System.Windows.Forms.Label();
            this.lblURL = new System.Windows.Forms.Label();
            this.lblOSVersion = new System.Windows.Forms.Label();
            // 
            // lblTitle2
            // 
            this.lblTitle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle2.Location = new System.Drawing.Point(16, 46);
            this.lblTitle2.Size = new System.Drawing.Size(208, 12);
            this.lblTitle2.Text = "for Pocket PC";
            this.lblTitle2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(16, 32);
            this.lblTitle.Size = new System.Drawing.Size(208, 16);
            this.lblTitle.Text = "Phone Schedule";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // picIcon
            // 
            this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
            this.picIcon.Location = new System.Drawing.Point(104, 80);
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            // 
            // lblCompany
            // 
            this.lblCompany.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCompany.Location = new System.Drawing.Point(16, 136);
            this.lblCompany.Size = new System.Drawing.Size(208, 16);
            this.lblCompany.Text = "Brightfield Apps";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCopyright.Location = new System.Drawing.Point(16, 120);
            this.lblCopyright.Size = new System.Drawing.Size(208, 16);
            this.lblCopyright.Text = "Copyright © 2004-2006";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblVersion.Location = new System.Drawing.Point(16, 64);
            this.lblVersion.Size = new System.Drawing.Size(208, 16);
            this.lblVersion.Text = "X.X.X";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelAbout
            // 
            this.panelAbout.BackColor = System.Drawing.Color.Black;
            this.panelAbout.Location = new System.Drawing.Point(0, 24);
            this.panelAbout.Size = new System.Drawing.Size(320, 1);
            // 
            // lblAbout
            // 
            this.lblAbout.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblAbout.Location = new System.Drawing.Point(4, 6);
            this.lblAbout.Size = new System.Drawing.Size(224, 16);
            this.lblAbout.Text = "About";
            // 
            // lblURL
            // 
            this.lblURL.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblURL.Location = new System.Drawing.Point(16, 152);
            this.lblURL.Size = new System.Drawing.Size(208, 16);
            this.lblURL.Text = "www.brightfieldapps.example";
            this.lblURL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblOSVersion
            // 
            this.lblOSVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblOSVersion.Location = new System.Drawing.Point(16, 168);
            this.lblOSVersion.Size = new System.Drawing.Size(208, 16);
            this.lblOSVersion.Text = "(Pocket PC 2002)";
            this.lblOSVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmAbout
            // 
            this.ClientSize = new System.Drawing.Size(314, 288);
            this.Controls.Add(this.lblOSVersion);
            this.Controls.Add(this.lblTitle2);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.panelAbout);
            this.Controls.Add(this.lblAbout);
            this.Controls.Add(this.lblURL);
            this.Menu = mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Phone Schedule";
            this.Resize += new System.EventHandler(this.frmAbout_Resize);
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.Activated += new System.EventHandler(this.frmAbout_Activated);

        }
		#endregion

        /// <summary>
        /// Runs on every activation, not just the first, so the input panel is switched off again
        /// whenever the user returns to this form.
        /// </summary>
        private void frmAbout_Activated(object sender, System.EventArgs e)
        {
            // disable the sip
            this.myInputPanel.Enabled = false;
        }

		private void frmAbout_Load(object sender, System.EventArgs e)
        {
            string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lblVersion.Text = ver.Substring(0, ver.Length - 2);

            string st = Environment.OSVersion.Version.ToString();
            string str = Environment.Version.ToString();
            string OS = "";

            // Picks the platform from the first character of the OS version, so "4.20.1081" yields
            // "(Pocket PC 2003".
            if (st.StartsWith("3"))
            {
                OS = "(Pocket PC 2002";
            }
            else if (st.StartsWith("4"))
            {
                OS = "(Pocket PC 2003";
                // Service-pack suffixes are added only on the "4" branch, based on the runtime
                // version prefix; an unmatched prefix adds nothing.
                if (str.StartsWith("1.0.31"))
                {
                    OS += " SP1";
                }
                else if (str.StartsWith("1.0.33"))
                {
                    OS += " SP2";
                }
                else if (str.StartsWith("1.0.42"))
                {
                    OS += " SP3";
                }
            }
            else if (st.StartsWith("5"))
            {
                OS = "(Windows Mobile 2005";
            }
            else
            {
                OS = "(unknown";
            }
            // Every branch opens with "(" and none closes it, so this closing parenthesis
            // completes the label on all paths.
            OS += ")";

            lblOSVersion.Text = OS;
        }

        private void frmAbout_Resize(object sender, System.EventArgs e)
        {
            panelAbout.Width = this.ClientRectangle.Width;
            // Integer centering: with a client width of 240 and a label width of 208, Left = 120 -
            // 104 = 16.
            lblTitle.Left = (this.ClientRectangle.Width / 2) - (lblTitle.Width / 2);
            lblTitle2.Left = (this.ClientRectangle.Width / 2) - (lblTitle2.Width / 2);
            lblVersion.Left = (this.ClientRectangle.Width / 2) - (lblVersion.Width / 2);
            picIcon.Left = (this.ClientRectangle.Width / 2) - (picIcon.Width / 2);
            lblCopyright.Left = (this.ClientRectangle.Width / 2) - (lblCopyright.Width / 2);
            lblCompany.Left = (this.ClientRectangle.Width / 2) - (lblCompany.Width / 2);
            lblURL.Left = (this.ClientRectangle.Width / 2) - (lblURL.Width / 2);
            lblOSVersion.Left = (this.ClientRectangle.Width / 2) - (lblOSVersion.Width / 2);
        }

	}
}
