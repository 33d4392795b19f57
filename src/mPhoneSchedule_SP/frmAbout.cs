/*
 * Builds a fixed about screen of labels and an icon, stacked vertically. When the form loads, the
 * running assembly's version replaces the placeholder version text. On every resize, each item is
 * recentred horizontally in the client area, while its vertical position stays fixed. The Done
 * menu command hides the form instead of disposing it.
 */
namespace mPhoneSchedule_SP
{
    
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    
    public class frmAbout : System.Windows.Forms.Form
    {
        
        private System.Windows.Forms.MainMenu mainMenu1;
        
        private System.Windows.Forms.Label lblURL;
        
        private System.Windows.Forms.Label lblTitle;
        
        private System.Windows.Forms.Label lblCompany;
        
        private System.Windows.Forms.Label lblCopyright;
        
        private System.Windows.Forms.Label lblVersion;
        
        private System.Windows.Forms.Label lblTitle2;
        
        private System.Windows.Forms.PictureBox picIcon;
        
        private System.Windows.Forms.MenuItem mnuDone;
        
        public frmAbout()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuDone = new System.Windows.Forms.MenuItem();
            this.lblURL = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblTitle2 = new System.Windows.Forms.Label();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.mnuDone);
            this.mnuDone.Text = "Done";
            this.mnuDone.Click += new System.EventHandler(this.mnuDone_Click);
            //
            // lblURL
            //
            this.lblURL.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
            this.lblURL.Location = new System.Drawing.Point(0, 132);
            this.lblURL.Size = new System.Drawing.Size(176, 22);
            this.lblURL.Text = "www.BrightfieldSoftware.example";
            this.lblURL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblTitle
            //
            this.lblTitle.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(8, 8);
            this.lblTitle.Size = new System.Drawing.Size(160, 16);
            this.lblTitle.Text = "Phone Schedule";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // picIcon
            //
            this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
            this.picIcon.Location = new System.Drawing.Point(72, 60);
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            //
            // lblCompany
            //
            this.lblCompany.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblCompany.Location = new System.Drawing.Point(0, 116);
            this.lblCompany.Size = new System.Drawing.Size(176, 16);
            this.lblCompany.Text = "Brightfield Software Ltd";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCopyright
            //
            this.lblCopyright.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
            this.lblCopyright.Location = new System.Drawing.Point(8, 100);
            this.lblCopyright.Size = new System.Drawing.Size(160, 16);
            this.lblCopyright.Text = "Copyright © 2004-2006";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblVersion
            //
            this.lblVersion.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
            this.lblVersion.Location = new System.Drawing.Point(8, 40);
            this.lblVersion.Size = new System.Drawing.Size(160, 16);
            this.lblVersion.Text = "X.X.X";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblTitle2
            //
            this.lblTitle2.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle2.Location = new System.Drawing.Point(8, 24);
            this.lblTitle2.Size = new System.Drawing.Size(160, 16);
            this.lblTitle2.Text = "for SmartPhone";
            this.lblTitle2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // frmAbout
            //
            this.Controls.Add(this.lblTitle2);
            this.Controls.Add(this.lblURL);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Bold);
            this.Menu = this.mainMenu1;
            this.Text = "About";
            this.Resize += new System.EventHandler(this.frmAbout_Resize);
            this.Load += new System.EventHandler(this.frmAbout_Load);

        }
        
        private void mnuDone_Click(object sender, System.EventArgs e)
        {
            // Hiding leaves this instance and its controls alive, so it can be shown again later.
            this.Hide();
        }
        
        private void frmAbout_Load(object sender, System.EventArgs e)
        {
            string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.lblVersion.Text = ver.Substring(0, ver.Length - 2);
        }
        
        private void frmAbout_Resize(object sender, System.EventArgs e)
        {
            // Left is half the client width minus half the control width, using integer division.
            // For example, a client width of 176 and a 160-wide label give 88 - 80 = 8.
            this.lblTitle.Left = this.ClientRectangle.Width/2 - this.lblTitle.Width/2;
            this.lblTitle2.Left = this.ClientRectangle.Width / 2 - this.lblTitle2.Width / 2;
            this.lblVersion.Left = this.ClientRectangle.Width/2 - this.lblVersion.Width/2;
            this.picIcon.Left = this.ClientRectangle.Width/2 - this.picIcon.Width/2;
            this.lblCopyright.Left = this.ClientRectangle.Width/2 - this.lblCopyright.Width/2;
            this.lblCompany.Left = this.ClientRectangle.Width/2 - this.lblCompany.Width/2;
            this.lblURL.Left = this.ClientRectangle.Width/2 - this.lblURL.Width/2;

        }
    }
}
