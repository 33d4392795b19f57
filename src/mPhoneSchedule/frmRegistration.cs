/*
 * Lets the user enter a five-part purchase key, checks it, stores it in the registry and shows it
 * locked once it is valid. The Register handler joins the upper-cased boxes and passes the result
 * to UnHash. It accepts the key when the decoded text is longer than myApp and starts with it,
 * then locks the inputs and writes the undecoded entry under HKLM. Each time the form is
 * activated, the stored value is read back and the same check decides whether the boxes are
 * refilled and locked or left editable. Resize and Load only handle layout and the soft keyboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using PocketOutlook;

namespace mPhoneSchedule
{
	public class frmRegistration : System.Windows.Forms.Form
	{
		/// <summary>
		/// A decoded key must begin with myApp. stAppKey is the HKLM path where the key is stored;
		/// a zero handle from OpenKey is treated as that path being absent.
		/// </summary>
		public const string myApp = "PhoneSch2", stAppKey = @"\Software\EvveRix.co.uk\mPhoneSch";

		/// <summary>
		/// Provides UnHash, which is the only test a key faces; both handlers treat an exception
		/// from it as an unregistered key.
		/// </summary>
		private EvveRix.Registration.Registration myRegistration;
		private EvveRix.Registry.Registry myRegistry;
		private System.Windows.Forms.Label label1;
		private Microsoft.WindowsCE.Forms.InputPanel myInputPanel;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label lblRegistrationKey;
        private System.Windows.Forms.TextBox txtReg1;
        private System.Windows.Forms.TextBox txtReg2;
        private System.Windows.Forms.TextBox txtReg3;
        private System.Windows.Forms.TextBox txtReg4;
        private System.Windows.Forms.TextBox txtReg5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Label lblPocketLand;
        private System.Windows.Forms.Label lblPocketGear;
        private System.Windows.Forms.Label lblHandango;
        private System.Windows.Forms.Label lblYouCanPurchase;
		/// <summary>
		/// A one-pixel black divider under the title that Resize stretches to the full width.
		/// </summary>
		private System.Windows.Forms.Panel panelRegistration;
		/// <summary>
		/// Holds the boxes, buttons and purchase labels so that Resize can centre them as one
		/// block.
		/// </summary>
		private System.Windows.Forms.Panel panelRegistrationBoxes;

		public frmRegistration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Both helpers are created after InitializeComponent and before the form is shown, so
			// they exist when Activated first runs.
			myRegistry = new EvveRix.Registry.Registry();
			myRegistration = new EvveRix.Registration.Registration();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblRegistrationKey = new System.Windows.Forms.Label();
            this.panelRegistration = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.myInputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panelRegistrationBoxes = new System.Windows.Forms.Panel();
            this.lblPocketLand = new System.Windows.Forms.Label();
            this.lblPocketGear = new System.Windows.Forms.Label();
            this.lblHandango = new System.Windows.Forms.Label();
            this.lblYouCanPurchase = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRegister = new System.Windows.Forms.Button();
            this.txtReg1 = new System.Windows.Forms.TextBox();
            this.txtReg2 = new System.Windows.Forms.TextBox();
            this.txtReg3 = new System.Windows.Forms.TextBox();
            this.txtReg4 = new System.Windows.Forms.TextBox();
            this.txtReg5 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();

            // 
            // lblRegistrationKey
            // 
            this.lblRegistrationKey.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblRegistrationKey.Location = new System.Drawing.Point(4, 32);
            this.lblRegistrationKey.Size = new System.Drawing.Size(124, 16);
            this.lblRegistrationKey.Text = "Registration key:";
            // 
            // panelRegistration
            // 
            this.panelRegistration.BackColor = System.Drawing.Color.Black;
            this.panelRegistration.Location = new System.Drawing.Point(0, 24);
            this.panelRegistration.Size = new System.Drawing.Size(320, 1);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Size = new System.Drawing.Size(224, 16);
            this.label1.Text = "Registration";
            // 
            // panelRegistrationBoxes
            // 
            this.panelRegistrationBoxes.Controls.Add(this.lblPocketLand);
            this.panelRegistrationBoxes.Controls.Add(this.lblPocketGear);
            this.panelRegistrationBoxes.Controls.Add(this.lblHandango);
            this.panelRegistrationBoxes.Controls.Add(this.lblYouCanPurchase);
            this.panelRegistrationBoxes.Controls.Add(this.btnCancel);
            this.panelRegistrationBoxes.Controls.Add(this.btnRegister);
            this.panelRegistrationBoxes.Controls.Add(this.txtReg1);
            this.panelRegistrationBoxes.Controls.Add(this.txtReg2);
            this.panelRegistrationBoxes.Controls.Add(this.txtReg3);
            this.panelRegistrationBoxes.Controls.Add(this.txtReg4);
            this.panelRegistrationBoxes.Controls.Add(this.txtReg5);
            this.panelRegistrationBoxes.Controls.Add(this.label7);
            this.panelRegistrationBoxes.Controls.Add(this.label5);
            this.panelRegistrationBoxes.Controls.Add(this.label4);
            this.panelRegistrationBoxes.Controls.Add(this.label2);
            this.panelRegistrationBoxes.Location = new System.Drawing.Point(4, 48);
            this.panelRegistrationBoxes.Size = new System.Drawing.Size(232, 128);
            // 
            // lblPocketLand
            // 
            this.lblPocketLand.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPocketLand.Location = new System.Drawing.Point(4, 112);
            this.lblPocketLand.Size = new System.Drawing.Size(224, 16);
            this.lblPocketLand.Text = "www.pocketland.de";
            this.lblPocketLand.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblPocketGear
            // 
            this.lblPocketGear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPocketGear.Location = new System.Drawing.Point(4, 96);
            this.lblPocketGear.Size = new System.Drawing.Size(224, 16);
            this.lblPocketGear.Text = "www.pocketgear.com";
            this.lblPocketGear.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblHandango
            // 
            this.lblHandango.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblHandango.Location = new System.Drawing.Point(4, 80);
            this.lblHandango.Size = new System.Drawing.Size(224, 16);
            this.lblHandango.Text = "www.handango.com";
            this.lblHandango.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblYouCanPurchase
            // 
            this.lblYouCanPurchase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblYouCanPurchase.Location = new System.Drawing.Point(4, 64);
            this.lblYouCanPurchase.Size = new System.Drawing.Size(224, 16);
            this.lblYouCanPurchase.Text = "You can purchase a registration key from:";
            this.lblYouCanPurchase.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(120, 32);
            this.btnCancel.Size = new System.Drawing.Size(64, 24);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnRegister
            // 
            this.btnRegister.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnRegister.Location = new System.Drawing.Point(48, 32);
            this.btnRegister.Size = new System.Drawing.Size(64, 24);
            this.btnRegister.Text = "Register";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // txtReg1
            // 
            this.txtReg1.MaxLength = 4;
            this.txtReg1.Size = new System.Drawing.Size(40, 20);
            this.txtReg1.Text = "";
            // 
            // txtReg2
            // 
            this.txtReg2.Location = new System.Drawing.Point(48, 0);
            this.txtReg2.MaxLength = 4;
            this.txtReg2.Size = new System.Drawing.Size(40, 20);
            this.txtReg2.Text = "";
            // 
            // txtReg3
            // 
            this.txtReg3.Location = new System.Drawing.Point(96, 0);
            this.txtReg3.MaxLength = 4;
            this.txtReg3.Size = new System.Drawing.Size(40, 20);
            this.txtReg3.Text = "";
            // 
            // txtReg4
            // 
            this.txtReg4.Location = new System.Drawing.Point(144, 0);
            this.txtReg4.MaxLength = 4;
            this.txtReg4.Size = new System.Drawing.Size(40, 20);
            this.txtReg4.Text = "";
            // 
            // txtReg5
            // 
            this.txtReg5.Location = new System.Drawing.Point(192, 0);
            this.txtReg5.MaxLength = 4;
            this.txtReg5.Size = new System.Drawing.Size(40, 20);
            this.txtReg5.Text = "";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(137, 2);
            this.label7.Size = new System.Drawing.Size(8, 16);
            this.label7.Text = "-";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(185, 2);
            this.label5.Size = new System.Drawing.Size(8, 16);
            this.label5.Text = "-";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(89, 2);
            this.label4.Size = new System.Drawing.Size(8, 16);
            this.label4.Text = "-";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(41, 2);
            this.label2.Size = new System.Drawing.Size(8, 16);
            this.label2.Text = "-";
            // 
            // frmRegistration
            // 
            this.ClientSize = new System.Drawing.Size(314, 288);
            this.Controls.Add(this.panelRegistrationBoxes);
            this.Controls.Add(this.lblRegistrationKey);
            this.Controls.Add(this.panelRegistration);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Phone Schedule";
            this.Resize += new System.EventHandler(this.frmRegistration_Resize);
            this.Load += new System.EventHandler(this.frmRegistration_Load);
            this.Activated += new System.EventHandler(this.frmRegistration_Activated);

		}


		#endregion

        /// <summary>
        /// Validates the typed key and, if it passes, locks the form and stores the key.
        /// </summary>
        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            // regCode is the raw entry and is what gets stored; regCodeUnhashed is only used for
            // the check.
            string regCode, regCodeUnhashed;
            uint myRegKey = 0;

            // Each box holds at most four characters, so a full entry is 20 characters;
            // upper-casing makes the stored value match what the boxes show when reloaded.
            string[] boxText = { 
                                    this.txtReg1.Text.ToUpper(),
                                    this.txtReg2.Text.ToUpper(),
                                    this.txtReg3.Text.ToUpper(),
                                    this.txtReg4.Text.ToUpper(),
                                    this.txtReg5.Text.ToUpper()
                               };
            regCode = String.Concat(boxText);

            // Any exception thrown while decoding or writing falls through to error (03).
            try
            {
                regCodeUnhashed = myRegistration.UnHash(regCode);

                // Decoded text must be strictly longer than myApp; text of myApp's length or
                // shorter gives error (02).
                if (regCodeUnhashed.Length > myApp.Length)
                {
                    // Only the first myApp.Length characters are compared, ignoring case and using
                    // the invariant culture, so decoded text starting "phonesch2" also matches.
                    if (String.Compare(myApp, 0, regCodeUnhashed, 0, myApp.Length, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    { //match

                        // The inputs are locked as soon as the key decodes correctly, before the
                        // registry is touched, so they stay locked even when the missing-key
                        // message is shown.
                        txtReg1.Enabled = false;
                        txtReg2.Enabled = false;
                        txtReg3.Enabled = false;
                        txtReg4.Enabled = false;
                        txtReg5.Enabled = false;
                        btnRegister.Enabled = false;

                        myRegKey = 0;
                        myRegKey = myRegistry.OpenKey("HKLM", stAppKey);

                        if (myRegKey != 0)
                        {
                            //store registration key
                            myRegistry.WriteString(myRegKey, "Registration", "REG_SZ", regCode);
                            // The raw 20-character entry, not the decoded text, is saved under the
                            // value name "Registration".
                            MessageBox.Show("Registered!");
                        }
                        else
                        {
                            //registry error
                            MessageBox.Show("Missing registry key. Please re-install software.");
                        }
                        myRegistry.CloseKey(myRegKey);

                    }
                    else
                    { //incorrect registration code
                        // The suffixes tell the three failure paths apart: 01 is a prefix
                        // mismatch, 02 is decoded text that is too short, and 03 is an exception.
                        MessageBox.Show("Incorrect registration key (01).");
                    }
                }
                else
                { //incorrect registration code
                    MessageBox.Show("Incorrect registration key (02).");
                }
            }
            catch
            { //incorrect registration code
                MessageBox.Show("Incorrect registration key (03).");
            }
        }

        /// <summary>
        /// Re-reads the stored key each time the form is activated and sets the inputs from it;
        /// when OpenKey returns 0, the controls keep whatever state they already had.
        /// </summary>
        private void frmRegistration_Activated(object sender, System.EventArgs e)
        {
            uint myRegKey = 0;
            myRegKey = myRegistry.OpenKey("HKLM", stAppKey);
            string regHash, regCode = "";

            if (myRegKey != 0)
            {
                //get registration key
                try
                {
                    // A read or decode that throws lands in the catch below, which leaves the form
                    // editable.
                    regHash = myRegistry.ReadString(myRegKey, "Registration");
                    myRegistry.CloseKey(myRegKey);

                    // Runs the same length and prefix checks as Register on the stored value.
                    regCode = myRegistration.UnHash(regHash);

                    if (regCode.Length > myApp.Length)
                    {
                        if (String.Compare(myApp, 0, regCode, 0, myApp.Length, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        { //registered

                            //get initial registration code from registry
                            this.txtReg1.Text = regHash.Substring(0, 4);
                            // The stored value is the raw entry, so slicing it at offsets 0, 4, 8,
                            // 12 and 16 puts each four-character group back in its box; a value
                            // shorter than 20 characters makes Substring throw and ends in the
                            // catch.
                            this.txtReg2.Text = regHash.Substring(4, 4);
                            this.txtReg3.Text = regHash.Substring(8, 4);
                            this.txtReg4.Text = regHash.Substring(12, 4);
                            this.txtReg5.Text = regHash.Substring(16, 4);

                            // A valid stored key locks the boxes and the Register button.
                            this.txtReg1.Enabled = false;
                            this.txtReg2.Enabled = false;
                            this.txtReg3.Enabled = false;
                            this.txtReg4.Enabled = false;
                            this.txtReg5.Enabled = false;
                            this.btnRegister.Enabled = false;
                        }
                        else
                        { //unregistered
                            // A stored key that fails the prefix check re-enables entry.
                            this.txtReg1.Enabled = true;
                            this.txtReg2.Enabled = true;
                            this.txtReg3.Enabled = true;
                            this.txtReg4.Enabled = true;
                            this.txtReg5.Enabled = true;
                            this.btnRegister.Enabled = true;
                        }
                    }
                    else
                    { //unregistered
                        this.txtReg1.Enabled = true;
                        this.txtReg2.Enabled = true;
                        this.txtReg3.Enabled = true;
                        this.txtReg4.Enabled = true;
                        this.txtReg5.Enabled = true;
                        this.btnRegister.Enabled = true;
                    }
                }
                catch
                {  //unregistered
                    this.txtReg1.Enabled = true;
                    this.txtReg2.Enabled = true;
                    this.txtReg3.Enabled = true;
                    this.txtReg4.Enabled = true;
                    this.txtReg5.Enabled = true;
                    this.btnRegister.Enabled = true;
                }
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stretches the divider and centres the boxes using integer division: a client width of
        /// 240 gives 120 - 116 = 4, and 320 gives 160 - 116 = 44.
        /// </summary>
        private void frmRegistration_Resize(object sender, System.EventArgs e)
        {
            panelRegistration.Width = this.ClientRectangle.Width;
            panelRegistrationBoxes.Left = ((this.ClientRectangle.Width / 2) - (panelRegistrationBoxes.Width / 2));
        }

        private void frmRegistration_Load(object sender, System.EventArgs e)
        {
            // Shows the soft input panel and focuses the first box so the user can type straight
            // away.
            myInputPanel.Enabled = true;
            txtReg1.Focus();
        }
	}
}
