/*
 * An options form for a phone scheduling app that loads its settings from a registry key under
 * HKLM when it loads, and writes them back when Done is chosen. The settings are Bluetooth mode, a
 * PIN stored in hashed form, whether the OS can close the app, start minimized and disable audio.
 * The minimize choice also rewrites the first line of a startup shortcut, adding or removing a
 * trailing " m". The settings sit on a panel taller than the screen, so a scroll bar and focus
 * handling move the panel to keep the focused field in view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace mPhoneSchedule_SP
{
  public class frmOptions : System.Windows.Forms.Form
  {
    private const string myApp = "PhoneSch2";
    private const string myAppName = "Phone Schedule";
    /// <summary>
    /// The key path that both the load and the save steps open under HKLM.
    /// </summary>
    private const string stAppKey = @"\Software\EvveRix.co.uk\mPhoneSch";

    private EvveRix.Registry.Registry myRegistry;
    private EvveRix.Registration.Registration myRegistration;

    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem mnuDone;
    private System.Windows.Forms.MenuItem mnuToolsCancel;
    private System.Windows.Forms.Panel panel1;
    internal System.Windows.Forms.Label label2;
    internal System.Windows.Forms.ComboBox cmbBluetoothMode;
    internal System.Windows.Forms.Label lblBluetoothMode;
    internal System.Windows.Forms.Label label11;
    internal System.Windows.Forms.ComboBox cmbAllowClose;
    internal System.Windows.Forms.Label label12;
    internal System.Windows.Forms.ComboBox cmbMinimize;
    internal System.Windows.Forms.Label label1;
    internal System.Windows.Forms.ComboBox cmbDisableAudio;
    private System.Windows.Forms.VScrollBar vScrollBar1;
    private System.Windows.Forms.TextBox txtPIN;

    public frmOptions()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // The registry and hashing helpers are created here, so they exist before the Load event
      // uses them.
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

		#region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.mnuDone = new System.Windows.Forms.MenuItem();
      this.mnuToolsCancel = new System.Windows.Forms.MenuItem();
      this.panel1 = new System.Windows.Forms.Panel();
      this.cmbBluetoothMode = new System.Windows.Forms.ComboBox();
      this.txtPIN = new System.Windows.Forms.TextBox();
      this.cmbAllowClose = new System.Windows.Forms.ComboBox();
      this.cmbMinimize = new System.Windows.Forms.ComboBox();
      this.cmbDisableAudio = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.lblBluetoothMode = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.vScrollBar1 = new System.Windows.Forms.VScrollBar();

      this.mainMenu1.MenuItems.Add(this.mnuDone);
      this.mainMenu1.MenuItems.Add(this.mnuToolsCancel);
      this.mnuDone.Text = "Done";
      this.mnuDone.Click += new System.EventHandler(this.mnuDone_Click);
      this.mnuToolsCancel.Text = "Cancel";
      this.mnuToolsCancel.Click += new System.EventHandler(this.mnuToolsCancel_Click);
      //
      this.panel1.Controls.Add(this.cmbBluetoothMode);
      this.panel1.Controls.Add(this.txtPIN);
      this.panel1.Controls.Add(this.cmbAllowClose);
      this.panel1.Controls.Add(this.cmbMinimize);
      this.panel1.Controls.Add(this.cmbDisableAudio);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.label12);
      this.panel1.Controls.Add(this.label11);
      this.panel1.Controls.Add(this.lblBluetoothMode);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Size = new System.Drawing.Size(168, 224);
      //
      // Docking Combobox Bluetooth Mode
      //
      this.cmbBluetoothMode.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
      this.cmbBluetoothMode.Items.Add("On (Connectable)");
      this.cmbBluetoothMode.Items.Add("Discoverable");
      this.cmbBluetoothMode.Location = new System.Drawing.Point(4, 22);
      this.cmbBluetoothMode.Size = new System.Drawing.Size(152, 24);
      this.cmbBluetoothMode.GotFocus += new System.EventHandler(this.myControlXGotFocus);
      //
      // Docking Text Box
      //
      this.txtPIN.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
      this.txtPIN.Location = new System.Drawing.Point(4, 66);
      this.txtPIN.PasswordChar = '*';
      this.txtPIN.Size = new System.Drawing.Size(152, 23);
      this.txtPIN.Text = "";
      this.txtPIN.GotFocus += new System.EventHandler(this.myControlXGotFocus);
      //
      // Docking Combobox Allow Close
      //
      this.cmbAllowClose.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
      this.cmbAllowClose.Items.Add("Yes");
      this.cmbAllowClose.Items.Add("No");
      this.cmbAllowClose.Location = new System.Drawing.Point(4, 110);
      this.cmbAllowClose.Size = new System.Drawing.Size(152, 24);
      this.cmbAllowClose.GotFocus += new System.EventHandler(this.myControlXGotFocus);
      //
      // Docking Combobox Minimize
      //
      this.cmbMinimize.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
      this.cmbMinimize.Items.Add("Yes");
      this.cmbMinimize.Items.Add("No");
      this.cmbMinimize.Location = new System.Drawing.Point(4, 154);
      this.cmbMinimize.Size = new System.Drawing.Size(152, 24);
      this.cmbMinimize.GotFocus += new System.EventHandler(this.myControlXGotFocus);
      //
      // Docking Combobox Disable Audio
      //
      this.cmbDisableAudio.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
      this.cmbDisableAudio.Items.Add("Yes");
      this.cmbDisableAudio.Items.Add("No");
      this.cmbDisableAudio.Location = new System.Drawing.Point(4, 198);
      this.cmbDisableAudio.Size = new System.Drawing.Size(152, 24);
      this.cmbDisableAudio.GotFocus += new System.EventHandler(this.myControlXGotFocus);
      //
      // Docking Label Disable Audio
      //
      this.label1.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(4, 180);
      this.label1.Size = new System.Drawing.Size(152, 16);
      this.label1.Text = "Disable audio notifications:";
      //
      // Docking Label Minimize
      //
      this.label12.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.label12.Location = new System.Drawing.Point(4, 136);
      this.label12.Size = new System.Drawing.Size(152, 16);
      this.label12.Text = "Minimize on startup:";
      //
      // Docking Label Allow Close
      //
      this.label11.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.label11.Location = new System.Drawing.Point(4, 92);
      this.label11.Size = new System.Drawing.Size(152, 16);
      this.label11.Text = "Operating system can close:";
      //
      // Docking Label Bluetooth Mode
      //
      this.lblBluetoothMode.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.lblBluetoothMode.Location = new System.Drawing.Point(4, 4);
      this.lblBluetoothMode.Size = new System.Drawing.Size(152, 16);
      this.lblBluetoothMode.Text = "Bluetooth activation mode:";
      //
      // Docking Label PIN
      //
      this.label2.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.label2.Location = new System.Drawing.Point(4, 48);
      this.label2.Size = new System.Drawing.Size(152, 16);
      this.label2.Text = "Phone PIN:";
      //
      // VScrollBar vScrollBar1
      //
      this.vScrollBar1.LargeChange = 182;
      this.vScrollBar1.Location = new System.Drawing.Point(168, 0);
      this.vScrollBar1.Maximum = 182;
      this.vScrollBar1.Size = new System.Drawing.Size(6, 182);
      this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
      this.ClientSize = new System.Drawing.Size(176, 225);
      this.Controls.Add(this.vScrollBar1);
      this.Controls.Add(this.panel1);
      this.Menu = this.mainMenu1;
      this.Text = "Options";
      this.Resize += new System.EventHandler(this.frmOptions_Resize);
      this.Load += new System.EventHandler(this.frmOptions_Load);
    }






		#endregion


    #region scrolling window

    /// <summary>
    /// called when a control has been focused
    /// </summary>
    private void myControlXGotFocus(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Control myInput;

      myInput = (System.Windows.Forms.Control)sender;
      // Fields sit 44 pixels apart (22, 66, 110, 154, 198), so scrolling one step of 44 brings the
      // next field into view. For example, the Disable Audio box at Y 198 with height 24 gives 222
      // - 0 > 180, so the scroll value becomes 44.
      if ((myInput.Location.Y + myInput.Height) - vScrollBar1.Value > 180)
      {
        vScrollBar1.Value = vScrollBar1.Value + 44;
      }
      else if (myInput.Location.Y - vScrollBar1.Value < 22)
      {
        vScrollBar1.Value = vScrollBar1.Value - 44;
      }
    }

    /// <summary>
    /// called when a value of the scroller changes
    /// </summary>
    private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
    {
      // Moving the panel up by the scroll value scrolls the content, since the panel is a child of
      // the form.
      panel1.Top = -vScrollBar1.Value;
    }
    #endregion



    /// <summary>
    /// update registry
    /// </summary>
    private void myUpdateRegistry()
    {
      uint hk;
      string myVal;

      // Open the application key
      hk = myRegistry.OpenKey("HKLM", stAppKey);

      // A handle of 0 means the key could not be opened, and then nothing is saved.
      if (hk != 0)
      {
        // Write the Allow Close value
        if (cmbAllowClose.Text == "Yes")
        {
          // Each DWORD is passed as a one-character string whose character code is the number to
          // store, here 1.
          myVal = Convert.ToString(Convert.ToChar(1));
        }
        else
        {
          myVal = Convert.ToString(Convert.ToChar(0));
        }
        myRegistry.WriteString(hk, "AllowClose", "REG_DWORD", myVal);

        // Write the Minimize value
        if (cmbMinimize.Text == "Yes")
        {
          // The startup shortcut is changed first, and then NoMinimize is written as the inverse
          // of the Yes/No choice (Yes gives 0).
          myEnableMinimize();
          myVal = Convert.ToString(Convert.ToChar(0));
          myRegistry.WriteString(hk, "NoMinimize", "REG_DWORD", myVal);
        }
        else
        {
          myDisableMinimize();
          myVal = Convert.ToString(Convert.ToChar(1));
          myRegistry.WriteString(hk, "NoMinimize", "REG_DWORD", myVal);
        }
        myRegistry.WriteString(hk, "Minimize", "REG_DWORD", Convert.ToString(Convert.ToChar(Convert.ToInt32(cmbMinimize.Text == "Yes"))));

        // Write the Disable Audio Notification
        if (cmbDisableAudio.Text == "Yes")
        {
          myVal = Convert.ToString(Convert.ToChar(1));
        }
        else
        {
          myVal = Convert.ToString(Convert.ToChar(0));
        }
        myRegistry.WriteString(hk, "DisableAudio", "REG_DWORD", myVal);

        // Write the Bluetooth Mode
        if (cmbBluetoothMode.Text == "On (Connectable)")
        {
          myVal = Convert.ToString(Convert.ToChar(1));
        }
        else
        {
          // Any choice other than "On (Connectable)" is stored as 2, which Load reads back as
          // Discoverable.
          myVal = Convert.ToString(Convert.ToChar(2));
        }
        myRegistry.WriteString(hk, "BluetoothMode", "REG_DWORD", myVal);

        // Write the PIN
        string myPIN = txtPIN.Text;

        // Only the hashed PIN is stored, and Load reverses it with UnHash.
        string myHashPin = myRegistration.Hash(myPIN);
        myRegistry.WriteString(hk, "PIN", "REG_SZ", myHashPin);

        myRegistry.CloseKey(hk);
      }
    }



    private void frmOptions_Load(object sender, System.EventArgs e)
    {
      uint hk = 0;
      hk = myRegistry.OpenKey("HKLM", stAppKey);

      if (hk != 0)
      {
        int myMode = myRegistry.ReadDWord(hk, "BluetoothMode");
        // Any mode other than 2 shows "On (Connectable)".
        if (myMode == 2)
        {
          cmbBluetoothMode.Text = "Discoverable";
        }
        else
        {
          cmbBluetoothMode.Text = "On (Connectable)";
        }
        string myHashPin = myRegistry.ReadString(hk, "PIN");
        string myPIN = "";
        // An empty stored value skips UnHash and leaves the PIN box empty.
        if (myHashPin.Length > 0)
        {
          myPIN = myRegistration.UnHash(myHashPin);
        }
        txtPIN.Text = myPIN;

        int myDisableAudio = myRegistry.ReadDWord(hk, "DisableAudio");
        if (myDisableAudio == 1)
        {
          cmbDisableAudio.Text = "Yes";
        }
        else
        {
          cmbDisableAudio.Text = "No";
        }
        int myAllowClose = myRegistry.ReadDWord(hk, "AllowClose");
        if (myAllowClose == 1)
        {
          cmbAllowClose.Text = "Yes";
        }
        else
        {
          cmbAllowClose.Text = "No";
        }
        int myNoMinimize = myRegistry.ReadDWord(hk, "NoMinimize");
        // NoMinimize is inverted for display: 1 shows "No" and anything else shows "Yes".
        if (myNoMinimize == 1)
        {
          cmbMinimize.Text = "No";
        }
        else
        {
          cmbMinimize.Text = "Yes";
        }
        myRegistry.CloseKey(hk);
      }
      // The scroll range is set to the panel's full height, which is 224 in the designer.
      vScrollBar1.Maximum = panel1.Height;
    }

    private void myEnableMinimize()
    {
      // try to append the startup shortcut with m
      try
      {
        string filepath = "\\Storage\\Windows\\StartUp\\mPhoneSchedule.lnk";
        StreamReader sr = new StreamReader(filepath);
        string myRead = sr.ReadLine();
        sr.Close();
        // A line that already ends with "m" is left as it is, so saving "Yes" twice does not add a
        // second " m".
        if (!myRead.EndsWith("m"))
        {
          // The first two characters are dropped, " m" is appended and a count is prefixed. For
          // example, "12#ab" becomes "#ab m" (length 5) and then "4#ab m".
          string myall = myRead.Substring(2) + " m";
          myall = System.Convert.ToString(myall.Length - 1) + myall;
          System.IO.File.Delete(filepath);
          System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath, false);
          sw.Write(myall);
          sw.Close();
        }
      }
      catch
      {

      }
    }

    private void myDisableMinimize()
    {
      // try to replace the startup shortcut without m
      try
      {
        string filepath = "\\Storage\\Windows\\StartUp\\mPhoneSchedule.lnk";
        StreamReader sr = new StreamReader(filepath);
        string myRead = sr.ReadLine();
        sr.Close();
        if (myRead.EndsWith("m"))
        {
          // Drop the first two characters and the trailing " m". For example, "12#ab m" becomes
          // "#ab", then "2#ab".
          string myall = myRead.Substring(2, myRead.Length - 4);
          myall = System.Convert.ToString(myall.Length - 1) + myall;
          System.IO.File.Delete(filepath);
          System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath, false);
          sw.Write(myall);
          sw.Close();
        }
      }
      catch
      {

      }
    }

    private void mnuDone_Click(object sender, System.EventArgs e)
    {
      myUpdateRegistry();
      // The form is hidden rather than closed, so the same instance stays alive after saving.
      this.Hide();

    }

    private void mnuToolsCancel_Click(object sender, System.EventArgs e)
    {
      // Cancel hides the form without writing anything, so edits stay only in the controls.
      this.Hide();

    }

    private void frmOptions_Resize(object sender, System.EventArgs e)
    {
      // Each input keeps a 12-pixel margin, so a client width of 176 gives fields 164 pixels wide.
      cmbAllowClose.Width = this.ClientRectangle.Width - 12;
      cmbBluetoothMode.Width = this.ClientRectangle.Width - 12;
      cmbDisableAudio.Width = this.ClientRectangle.Width - 12;
      cmbMinimize.Width = this.ClientRectangle.Width - 12;
      txtPIN.Width = this.ClientRectangle.Width - 12;
    }

  }
}
