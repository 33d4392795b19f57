/*
 * The weekly schedule: for each day whether it is scheduled and its on and off times, and whether
 * Monday's settings are used for all days. Load reads them from the registry (NoMonSch ... 1 = not
 * scheduled; MonSchOn/MonSchOff ... as HH:MM, 07:30 and 22:30 when empty; DoNotUseMonForAll 1 = not
 * used); Done saves them and hides the form, Cancel only hides it. frmMain's timer reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ReflectionIT;
using ReflectionIT.Windows.Forms;

namespace mPhoneSchedule_SP
{
  public class frmSchedule : System.Windows.Forms.Form
  {
    private const string stAppKey = @"\Software\EvveRix.co.uk\mPhoneSch";
    private static readonly string[] stDays = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

    private EvveRix.Registry.Registry myRegistry;

    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem mnuDone;
    private System.Windows.Forms.MenuItem mnuToolsCancel;
    private System.Windows.Forms.Panel panel1;
    internal System.Windows.Forms.Label lblOn;
    internal System.Windows.Forms.Label lblOff;
    private System.Windows.Forms.CheckBox chkUseMonForAllDays;
    /// <summary>
    /// Seven parallel arrays in the order of stDays: index i holds one day's check box and its on
    /// and off boxes, and index 0, Monday, is the row copied to every day.
    /// </summary>
    private System.Windows.Forms.CheckBox[] chkDays = new System.Windows.Forms.CheckBox[7];
    private TimeBox[] tbxOn = new TimeBox[7];
    private TimeBox[] tbxOff = new TimeBox[7];
    private System.Windows.Forms.VScrollBar vScrollBar1;

    public frmSchedule()
    {
      InitializeComponent();
      myRegistry = new EvveRix.Registry.Registry();
    }

    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.mnuDone = new System.Windows.Forms.MenuItem();
      this.mnuToolsCancel = new System.Windows.Forms.MenuItem();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lblOn = new System.Windows.Forms.Label();
      this.lblOff = new System.Windows.Forms.Label();
      this.chkUseMonForAllDays = new System.Windows.Forms.CheckBox();
      this.vScrollBar1 = new System.Windows.Forms.VScrollBar();

      this.mainMenu1.MenuItems.Add(this.mnuDone);
      this.mainMenu1.MenuItems.Add(this.mnuToolsCancel);
      this.mnuDone.Text = "Done";
      this.mnuDone.Click += new System.EventHandler(this.mnuDone_Click);
      this.mnuToolsCancel.Text = "Cancel";
      this.mnuToolsCancel.Click += new System.EventHandler(this.mnuToolsCancel_Click);
      //
      // Docking Check Box Use Monday for all days
      //
      this.chkUseMonForAllDays.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
      this.chkUseMonForAllDays.Location = new System.Drawing.Point(4, 4);
      this.chkUseMonForAllDays.Size = new System.Drawing.Size(152, 20);
      this.chkUseMonForAllDays.Text = "Use Monday for all days";
      this.chkUseMonForAllDays.CheckStateChanged += new System.EventHandler(this.chkUseMonForAllDays_CheckStateChanged);
      this.chkUseMonForAllDays.GotFocus += new System.EventHandler(this.myControlXGotFocus);
      this.panel1.Controls.Add(this.chkUseMonForAllDays);
      //
      // Docking Labels On and Off
      //
      this.lblOn.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.lblOn.Location = new System.Drawing.Point(42, 24);
      this.lblOn.Size = new System.Drawing.Size(68, 18);
      this.lblOn.Text = "On:";
      this.panel1.Controls.Add(this.lblOn);
      this.lblOff.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
      this.lblOff.Location = new System.Drawing.Point(112, 24);
      this.lblOff.Size = new System.Drawing.Size(68, 18);
      this.lblOff.Text = "Off:";
      this.panel1.Controls.Add(this.lblOff);
      //
      // One row a day: whether it is scheduled, its on and its off time
      //
      for (int i = 0; i < 7; i++)
      {
        this.chkDays[i] = new System.Windows.Forms.CheckBox();
        this.chkDays[i].Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
        this.chkDays[i].Location = new System.Drawing.Point(2, 44 + i * 26);
        this.chkDays[i].Size = new System.Drawing.Size(40, 20);
        this.chkDays[i].Text = stDays[i];
        this.chkDays[i].GotFocus += new System.EventHandler(this.myControlXGotFocus);
        this.tbxOn[i] = new TimeBox();
        this.tbxOn[i].Location = new System.Drawing.Point(42, 44 + i * 26);
        this.tbxOn[i].Size = new System.Drawing.Size(68, 20);
        this.tbxOn[i].MinuteIncrement = 5;
        this.tbxOn[i].GotFocus += new System.EventHandler(this.myControlXGotFocus);
        this.tbxOff[i] = new TimeBox();
        this.tbxOff[i].Location = new System.Drawing.Point(112, 44 + i * 26);
        this.tbxOff[i].Size = new System.Drawing.Size(68, 20);
        this.tbxOff[i].MinuteIncrement = 5;
        this.tbxOff[i].GotFocus += new System.EventHandler(this.myControlXGotFocus);
        this.panel1.Controls.Add(this.chkDays[i]);
        this.panel1.Controls.Add(this.tbxOn[i]);
        this.panel1.Controls.Add(this.tbxOff[i]);
      }
      this.panel1.Size = new System.Drawing.Size(182, 226);
      //
      // VScrollBar vScrollBar1
      //
      this.vScrollBar1.LargeChange = 182;
      this.vScrollBar1.Location = new System.Drawing.Point(182, 0);
      this.vScrollBar1.Maximum = 182;
      this.vScrollBar1.Size = new System.Drawing.Size(6, 182);
      this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
      this.ClientSize = new System.Drawing.Size(190, 225);
      this.Controls.Add(this.vScrollBar1);
      this.Controls.Add(this.panel1);
      this.Menu = this.mainMenu1;
      this.Text = "Schedule";
      this.Load += new System.EventHandler(this.frmSchedule_Load);
    }

    #region scrolling window

    /// <summary>
    /// called when a control has been focused: scrolls one 26 px row so that it shows
    /// </summary>
    private void myControlXGotFocus(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Control myInput = (System.Windows.Forms.Control)sender;
      // If the control's bottom, measured inside the visible area, passes 180 px, the view moves
      // down one 26 px row. For example, Sunday's row has Y 200 and height 20; with Value 0 its
      // bottom is 220, so Value becomes 26. Each focus moves at most one row.
      if ((myInput.Location.Y + myInput.Height) - vScrollBar1.Value > 180)
      {
        vScrollBar1.Value = Math.Min(vScrollBar1.Value + 26, vScrollBar1.Maximum);
      }
      else if (myInput.Location.Y - vScrollBar1.Value < 0)
      {
        // Clamped at 0 so the panel never moves below the form's top.
        vScrollBar1.Value = Math.Max(vScrollBar1.Value - 26, 0);
      }
    }

    private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
    {
      // The panel is shifted up by the scroll value; the scroll bar stays in place.
      panel1.Top = -vScrollBar1.Value;
    }
    #endregion

    private void frmSchedule_Load(object sender, System.EventArgs e)
    {
      // A handle of 0 means the key did not open; the controls then keep the values they were
      // created with.
      uint hk = myRegistry.OpenKey("HKLM", stAppKey);
      if (hk != 0)
      {
        for (int i = 0; i < 7; i++)
        {
          // Only a stored value of exactly 1 clears the day's box; any other value checks it.
          chkDays[i].Checked = myRegistry.ReadDWord(hk, "No" + stDays[i] + "Sch") != 1;
          tbxOn[i].Time = myReadTime(hk, stDays[i] + "SchOn", "07:30");
          tbxOff[i].Time = myReadTime(hk, stDays[i] + "SchOff", "22:30");
        }
        chkUseMonForAllDays.Checked = myRegistry.ReadDWord(hk, "DoNotUseMonForAll") != 1;
        myRegistry.CloseKey(hk);
      }
      // Called directly because setting Checked raises the event only when the state changes. This
      // also runs when the key failed to open. The handler ignores both arguments.
      chkUseMonForAllDays_CheckStateChanged(null, null);
      // The scroll range becomes the panel height, 226 px.
      vScrollBar1.Maximum = panel1.Height;
    }

    private Time myReadTime(uint hk, string stName, string stDefault)
    {
      string strValue = myRegistry.ReadString(hk, stName);
      if (strValue.Length == 0)
      {
        strValue = stDefault;
      }
      // Fixed positions: characters 0-1 give the hour and 3-4 the minute, so "07:30" gives 7 and
      // 30. A shorter or non-numeric string throws here.
      return new Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
    }

    /// <summary>
    /// While Monday is used for all days, the other days cannot be changed.
    /// </summary>
    private void chkUseMonForAllDays_CheckStateChanged(object sender, System.EventArgs e)
    {
      // Starts at 1 so Monday's row stays editable.
      for (int i = 1; i < 7; i++)
      {
        chkDays[i].Enabled = !chkUseMonForAllDays.Checked;
        tbxOn[i].Enabled = !chkUseMonForAllDays.Checked;
        tbxOff[i].Enabled = !chkUseMonForAllDays.Checked;
      }
    }

    private void mnuDone_Click(object sender, System.EventArgs e)
    {
      uint hk = myRegistry.OpenKey("HKLM", stAppKey);
      if (hk != 0)
      {
        for (int i = 0; i < 7; i++)
        {
          // Monday's settings go to every day while Monday is used for all days.
          int inDay = chkUseMonForAllDays.Checked ? 0 : i;
          // The flag is passed as a one-character string whose character code is 0 when the day is
          // checked and 1 when it is not.
          myRegistry.WriteString(hk, "No" + stDays[i] + "Sch", "REG_DWORD", Convert.ToString(Convert.ToChar(chkDays[inDay].Checked ? 0 : 1)));
          // Load parses this text by fixed positions, so it must keep the HH:MM form.
          myRegistry.WriteString(hk, stDays[i] + "SchOn", "REG_SZ", tbxOn[inDay].Time.ToString());
          myRegistry.WriteString(hk, stDays[i] + "SchOff", "REG_SZ", tbxOff[inDay].Time.ToString());
        }
        myRegistry.WriteString(hk, "DoNotUseMonForAll", "REG_DWORD", Convert.ToString(Convert.ToChar(chkUseMonForAllDays.Checked ? 0 : 1)));
        myRegistry.CloseKey(hk);
      }
      // Hidden rather than closed, even when the key failed to open and nothing was written, so
      // the same instance can be shown again.
      this.Hide();
    }

    private void mnuToolsCancel_Click(object sender, System.EventArgs e)
    {
      // Nothing is written, and any edits stay in the controls of the hidden form.
      this.Hide();
    }
  }
}
