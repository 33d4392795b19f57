namespace mPhoneSchedule
{
    partial class frmMain
    {
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuTools = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhone = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOn = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOffOn = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOffFor = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff5Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff10Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff15Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff30Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff45Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff60Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff120Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOff180Mins = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneOffMore = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuToolsPhoneSchedule = new System.Windows.Forms.MenuItem();
            this.mnuToolsBluetooth = new System.Windows.Forms.MenuItem();
            this.mnuToolsBluetoothOn = new System.Windows.Forms.MenuItem();
            this.mnuToolsBluetoothOff = new System.Windows.Forms.MenuItem();
            this.mnuToolsBluetoothDiscoverable = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuToolsBluetoothMore = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuToolsDefault = new System.Windows.Forms.MenuItem();
            this.mnuToolsRegistration = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuToolsExit = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuHelpIndex = new System.Windows.Forms.MenuItem();
            this.Timer = new System.Windows.Forms.Timer();
            this.myInputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.myTabControl = new System.Windows.Forms.TabControl();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.lblBluetooth = new System.Windows.Forms.Label();
            this.lblReason = new System.Windows.Forms.Label();
            this.panelLblSync = new System.Windows.Forms.Panel();
            this.lblPhoneStatus = new System.Windows.Forms.Label();
            this.panelButtonsLowerLine = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.lblSchedule = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblRegistered = new System.Windows.Forms.Label();
            this.tabSchedule = new System.Windows.Forms.TabPage();
            this.panelSchedule = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPhone = new System.Windows.Forms.TabPage();
            this.txtPIN = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panelPhoneOptions = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPhoneOffUntil = new System.Windows.Forms.Button();
            this.numForMins = new System.Windows.Forms.NumericUpDown();
            this.tbxUntil = new ReflectionIT.Windows.Forms.TimeBox();
            this.lblHours = new System.Windows.Forms.Label();
            this.lblMins = new System.Windows.Forms.Label();
            this.numForHours = new System.Windows.Forms.NumericUpDown();
            this.radUntil = new System.Windows.Forms.RadioButton();
            this.radFor = new System.Windows.Forms.RadioButton();
            this.tabBluetooth = new System.Windows.Forms.TabPage();
            this.panelBluetoothOptions = new System.Windows.Forms.Panel();
            this.btnDiscoverable = new System.Windows.Forms.Button();
            this.radBluetoothDiscoverable = new System.Windows.Forms.RadioButton();
            this.radBluetoothOn = new System.Windows.Forms.RadioButton();
            this.chkBluetoothScheduleOn = new System.Windows.Forms.CheckBox();
            this.btnBluetoothOn = new System.Windows.Forms.Button();
            this.btnBluetoothOff = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tabMeetings = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.chkOutOfOffice = new System.Windows.Forms.CheckBox();
            this.chkBusy = new System.Windows.Forms.CheckBox();
            this.chkTentative = new System.Windows.Forms.CheckBox();
            this.chkFree = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panelMeetingOptions = new System.Windows.Forms.Panel();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.chkScreenOff = new System.Windows.Forms.CheckBox();
            this.panelAdvancedOptions = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.chkDisableAudio = new System.Windows.Forms.CheckBox();
            this.chkMinimize = new System.Windows.Forms.CheckBox();
            this.chkAllowClose = new System.Windows.Forms.CheckBox();
            this.panelButtonsUpperLine = new System.Windows.Forms.Panel();
            this.btnPhoneOn = new System.Windows.Forms.Button();
            this.btnPhoneOff = new System.Windows.Forms.Button();
            this.panelScheduleBox = new System.Windows.Forms.Panel();
            this.tbxSunOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxSunOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxSatOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxSatOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxFriOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxFriOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxThuOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxThuOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxWedOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxWedOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxTueOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxTueOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxMonOff = new ReflectionIT.Windows.Forms.TimeBox();
            this.tbxMonOn = new ReflectionIT.Windows.Forms.TimeBox();
            this.chkUseMonForAllDays = new System.Windows.Forms.CheckBox();
            this.chkSun = new System.Windows.Forms.CheckBox();
            this.chkSat = new System.Windows.Forms.CheckBox();
            this.chkFri = new System.Windows.Forms.CheckBox();
            this.chkThu = new System.Windows.Forms.CheckBox();
            this.chkWed = new System.Windows.Forms.CheckBox();
            this.chkTue = new System.Windows.Forms.CheckBox();
            this.lblPhoneOff = new System.Windows.Forms.Label();
            this.lblPhoneOn = new System.Windows.Forms.Label();
            this.chkMon = new System.Windows.Forms.CheckBox();
            this.mainMenu1.MenuItems.Add(this.mnuTools);
            this.mainMenu1.MenuItems.Add(this.mnuHelp);

            this.mnuTools.MenuItems.Add(this.mnuToolsPhone);
            this.mnuTools.MenuItems.Add(this.mnuToolsBluetooth);
            this.mnuTools.MenuItems.Add(this.menuItem1);
            this.mnuTools.MenuItems.Add(this.mnuToolsDefault);
            this.mnuTools.MenuItems.Add(this.mnuToolsRegistration);
            this.mnuTools.MenuItems.Add(this.menuItem4);
            this.mnuTools.MenuItems.Add(this.mnuToolsExit);
            this.mnuTools.Text = "&Tools";
            
            this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOn);
            this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOff);
            this.mnuToolsPhone.MenuItems.Add(this.menuItem6);
            this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOffOn);
            this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOffFor);
            this.mnuToolsPhone.MenuItems.Add(this.menuItem3);
            this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneSchedule);
            this.mnuToolsPhone.Text = "Phone";
            
            this.mnuToolsPhoneOn.Enabled = false;
            this.mnuToolsPhoneOn.Text = "O&n";
            this.mnuToolsPhoneOn.Click += new System.EventHandler(this.mnuToolsPhoneOn_Click);
            
            this.mnuToolsPhoneOff.Enabled = false;
            this.mnuToolsPhoneOff.Text = "O&ff";
            this.mnuToolsPhoneOff.Click += new System.EventHandler(this.mnuToolsPhoneOff_Click);
            
            this.menuItem6.Text = "-";
            
            this.mnuToolsPhoneOffOn.Enabled = false;
            this.mnuToolsPhoneOffOn.Text = "&Cycle Off/On";
            this.mnuToolsPhoneOffOn.Click += new System.EventHandler(this.mnuToolsPhoneOffOn_Click);
            
            this.mnuToolsPhoneOffFor.Enabled = false;
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff5Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff10Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff15Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff30Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff45Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff60Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff120Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff180Mins);
            this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOffMore);
            this.mnuToolsPhoneOffFor.Text = "Off For...";
            
            this.mnuToolsPhoneOff5Mins.Text = "5 minutes";
            this.mnuToolsPhoneOff5Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff5Mins_Click);
            
            this.mnuToolsPhoneOff10Mins.Text = "10 minutes";
            this.mnuToolsPhoneOff10Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff10Mins_Click);
            
            this.mnuToolsPhoneOff15Mins.Text = "15 minutes";
            this.mnuToolsPhoneOff15Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff15Mins_Click);
            
            this.mnuToolsPhoneOff30Mins.Text = "30 minutes";
            this.mnuToolsPhoneOff30Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff30Mins_Click);
            
            this.mnuToolsPhoneOff45Mins.Text = "45 minutes";
            this.mnuToolsPhoneOff45Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff45Mins_Click);
            
            this.mnuToolsPhoneOff60Mins.Text = "1 hour";
            this.mnuToolsPhoneOff60Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff60Mins_Click);
            
            this.mnuToolsPhoneOff120Mins.Text = "2 hours";
            this.mnuToolsPhoneOff120Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff120Mins_Click);
            
            this.mnuToolsPhoneOff180Mins.Text = "3 hours";
            this.mnuToolsPhoneOff180Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff180Mins_Click);
            
            this.mnuToolsPhoneOffMore.Text = "More...";
            this.mnuToolsPhoneOffMore.Click += new System.EventHandler(this.mnuToolsPhoneOffMore_Click);
            
            this.menuItem3.Text = "-";
            
            this.mnuToolsPhoneSchedule.Text = "Schedule...";
            this.mnuToolsPhoneSchedule.Click += new System.EventHandler(this.mnuToolsPhoneSchedule_Click);
            
            this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothOn);
            this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothOff);
            this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothDiscoverable);
            this.mnuToolsBluetooth.MenuItems.Add(this.menuItem2);
            this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothMore);
            this.mnuToolsBluetooth.Text = "&Bluetooth";
            
            this.mnuToolsBluetoothOn.Enabled = false;
            this.mnuToolsBluetoothOn.Text = "On (Connectable)";
            this.mnuToolsBluetoothOn.Click += new System.EventHandler(this.mnuToolsBluetoothOn_Click);
            
            this.mnuToolsBluetoothOff.Enabled = false;
            this.mnuToolsBluetoothOff.Text = "Off";
            this.mnuToolsBluetoothOff.Click += new System.EventHandler(this.mnuToolsBluetoothOff_Click);
            
            this.mnuToolsBluetoothDiscoverable.Enabled = false;
            this.mnuToolsBluetoothDiscoverable.Text = "Discoverable";
            this.mnuToolsBluetoothDiscoverable.Click += new System.EventHandler(this.mnuToolsBluetoothDiscoverable_Click);
            
            this.menuItem2.Text = "-";
            
            this.mnuToolsBluetoothMore.Text = "More...";
            this.mnuToolsBluetoothMore.Click += new System.EventHandler(this.mnuToolsBluetoothMore_Click);
            
            this.menuItem1.Text = "-";
            
            this.mnuToolsDefault.Text = "&Default Settings";
            this.mnuToolsDefault.Click += new System.EventHandler(this.mnuToolsDefault_Click);
            
            this.mnuToolsRegistration.Text = "&Registration...";
            this.mnuToolsRegistration.Click += new System.EventHandler(this.mnuToolsRegistration_Click);
            
            this.menuItem4.Text = "-";
            
            this.mnuToolsExit.Text = "E&xit";
            this.mnuToolsExit.Click += new System.EventHandler(this.mnuToolsExit_Click);
            
            this.mnuHelp.MenuItems.Add(this.mnuHelpAbout);
            this.mnuHelp.MenuItems.Add(this.menuItem5);
            this.mnuHelp.MenuItems.Add(this.mnuHelpIndex);
            this.mnuHelp.Text = "&Help";
            
            this.mnuHelpAbout.Text = "&About Phone Schedule...";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            
            this.menuItem5.Text = "-";
            
            this.mnuHelpIndex.Text = "Index...";
            this.mnuHelpIndex.Click += new System.EventHandler(this.mnuHelpIndex_Click);
            
            this.Timer.Enabled = true;
            this.Timer.Interval = 5000;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            
            this.myTabControl.Controls.Add(this.tabStatus);
            this.myTabControl.Controls.Add(this.tabSchedule);
            this.myTabControl.Controls.Add(this.tabPhone);
            this.myTabControl.Controls.Add(this.tabBluetooth);
            this.myTabControl.Controls.Add(this.tabMeetings);
            this.myTabControl.Controls.Add(this.tabOptions);
            this.myTabControl.SelectedIndex = 0;
            this.myTabControl.Size = new System.Drawing.Size(314, 270);
            this.myTabControl.SelectedIndexChanged += new System.EventHandler(this.myTabControl_SelectedIndexChanged);
            
            this.tabStatus.Controls.Add(this.panelButtonsUpperLine);
            this.tabStatus.Controls.Add(this.lblBluetooth);
            this.tabStatus.Controls.Add(this.lblReason);
            this.tabStatus.Controls.Add(this.panelLblSync);
            this.tabStatus.Controls.Add(this.panelButtonsLowerLine);
            this.tabStatus.Controls.Add(this.pictureBox1);
            this.tabStatus.Controls.Add(this.pictureBox2);
            this.tabStatus.Controls.Add(this.panelButtons);
            this.tabStatus.Controls.Add(this.lblSchedule);
            this.tabStatus.Controls.Add(this.lblDays);
            this.tabStatus.Controls.Add(this.lblRegistered);
            this.tabStatus.Location = new System.Drawing.Point(4, 4);
            this.tabStatus.Size = new System.Drawing.Size(306, 244);
            this.tabStatus.Text = "Status";
            
            this.lblBluetooth.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblBluetooth.Location = new System.Drawing.Point(4, 160);
            this.lblBluetooth.Size = new System.Drawing.Size(232, 16);
            this.lblBluetooth.Text = "Bluetooth: unknown";
            this.lblBluetooth.Visible = false;
            
            this.lblReason.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblReason.Location = new System.Drawing.Point(4, 144);
            this.lblReason.Size = new System.Drawing.Size(232, 16);
            this.lblReason.Text = "Reason: unknown";
            
            this.panelLblSync.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.panelLblSync.Controls.Add(this.lblPhoneStatus);
            this.panelLblSync.Location = new System.Drawing.Point(4, 30);
            this.panelLblSync.Size = new System.Drawing.Size(64, 16);
            
            this.lblPhoneStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblPhoneStatus.Size = new System.Drawing.Size(64, 16);
            this.lblPhoneStatus.Text = "Phone Off";
            
            this.panelButtonsLowerLine.BackColor = System.Drawing.Color.Black;
            this.panelButtonsLowerLine.Location = new System.Drawing.Point(0, 118);
            this.panelButtonsLowerLine.Size = new System.Drawing.Size(320, 1);

            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Size = new System.Drawing.Size(320, 93);

            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Size = new System.Drawing.Size(320, 93);
            this.pictureBox2.Visible = false;
            
            this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
            this.panelButtons.Controls.Add(this.btnPhoneOn);
            this.panelButtons.Controls.Add(this.btnPhoneOff);
            this.panelButtons.Location = new System.Drawing.Point(0, 94);
            this.panelButtons.Size = new System.Drawing.Size(320, 24);
            
            this.lblSchedule.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSchedule.Location = new System.Drawing.Point(4, 128);
            this.lblSchedule.Size = new System.Drawing.Size(232, 16);
            this.lblSchedule.Text = "Schedule: unknown";
            
            this.lblDays.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblDays.Location = new System.Drawing.Point(4, 220);
            this.lblDays.Size = new System.Drawing.Size(232, 16);
            this.lblDays.Text = "Trial time remaining: 0 days";
            
            this.lblRegistered.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblRegistered.Location = new System.Drawing.Point(4, 204);
            this.lblRegistered.Size = new System.Drawing.Size(232, 16);
            this.lblRegistered.Text = "This software is Unregistered";
            
            this.tabSchedule.Controls.Add(this.panelScheduleBox);
            this.tabSchedule.Controls.Add(this.panelSchedule);
            this.tabSchedule.Controls.Add(this.label3);
            this.tabSchedule.Location = new System.Drawing.Point(4, 4);
            this.tabSchedule.Size = new System.Drawing.Size(306, 244);
            this.tabSchedule.Text = "Schedule";
            
            this.panelSchedule.BackColor = System.Drawing.Color.Black;
            this.panelSchedule.Location = new System.Drawing.Point(0, 24);
            this.panelSchedule.Size = new System.Drawing.Size(320, 1);
            
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(4, 6);
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.Text = "Schedule";
            
            this.tabPhone.Controls.Add(this.txtPIN);
            this.tabPhone.Controls.Add(this.label8);
            this.tabPhone.Controls.Add(this.panelPhoneOptions);
            this.tabPhone.Controls.Add(this.label5);
            this.tabPhone.Controls.Add(this.label1);
            this.tabPhone.Controls.Add(this.btnPhoneOffUntil);
            this.tabPhone.Controls.Add(this.numForMins);
            this.tabPhone.Controls.Add(this.tbxUntil);
            this.tabPhone.Controls.Add(this.lblHours);
            this.tabPhone.Controls.Add(this.lblMins);
            this.tabPhone.Controls.Add(this.numForHours);
            this.tabPhone.Controls.Add(this.radUntil);
            this.tabPhone.Controls.Add(this.radFor);
            this.tabPhone.Location = new System.Drawing.Point(4, 4);
            this.tabPhone.Size = new System.Drawing.Size(306, 244);
            this.tabPhone.Text = "Phone";
            
            this.txtPIN.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtPIN.Location = new System.Drawing.Point(70, 32);
            this.txtPIN.PasswordChar = '*';
            this.txtPIN.Size = new System.Drawing.Size(64, 21);
            this.txtPIN.Text = "";
            this.txtPIN.GotFocus += new System.EventHandler(this.hideInputPanel);
            this.txtPIN.TextChanged += new System.EventHandler(this.txtPIN_TextChanged);
            
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(4, 34);
            this.label8.Size = new System.Drawing.Size(66, 16);
            this.label8.Text = "PIN number:";
            
            this.panelPhoneOptions.BackColor = System.Drawing.Color.Black;
            this.panelPhoneOptions.Location = new System.Drawing.Point(0, 24);
            this.panelPhoneOptions.Size = new System.Drawing.Size(320, 1);
            
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(4, 60);
            this.label5.Size = new System.Drawing.Size(226, 16);
            this.label5.Text = "Temporarily turn phone off:";
            
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Size = new System.Drawing.Size(104, 16);
            this.label1.Text = "Phone Options";
            
            this.btnPhoneOffUntil.Enabled = false;
            this.btnPhoneOffUntil.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btnPhoneOffUntil.Location = new System.Drawing.Point(80, 136);
            this.btnPhoneOffUntil.Size = new System.Drawing.Size(80, 24);
            this.btnPhoneOffUntil.Text = "Off Until 00:00";
            this.btnPhoneOffUntil.Click += new System.EventHandler(this.btnPhoneOffUntil_Click);
            this.btnPhoneOffUntil.GotFocus += new System.EventHandler(this.hideInputPanel);
            
            this.numForMins.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numForMins.Location = new System.Drawing.Point(160, 80);
            this.numForMins.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numForMins.Size = new System.Drawing.Size(48, 20);
            this.numForMins.GotFocus += new System.EventHandler(this.hideInputPanel);
            this.numForMins.ValueChanged += new System.EventHandler(this.numForMins_ValueChanged);
            
            this.tbxUntil.BackColor = System.Drawing.SystemColors.Window;
            this.tbxUntil.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxUntil.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxUntil.Location = new System.Drawing.Point(72, 104);
            this.tbxUntil.Size = new System.Drawing.Size(68, 20);
            this.tbxUntil.Time = new ReflectionIT.Time(7, 30);
            this.tbxUntil.TimeChanged += new System.EventHandler(this.tbxUntil_TimeChanged);
            this.tbxUntil.GotFocus += new System.EventHandler(this.hideInputPanel);
            
            this.lblHours.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblHours.Location = new System.Drawing.Point(124, 82);
            this.lblHours.Size = new System.Drawing.Size(32, 16);
            this.lblHours.Text = "hours";
            
            this.lblMins.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblMins.Location = new System.Drawing.Point(212, 82);
            this.lblMins.Size = new System.Drawing.Size(28, 16);
            this.lblMins.Text = "mins";
            
            this.numForHours.Location = new System.Drawing.Point(72, 80);
            this.numForHours.Size = new System.Drawing.Size(48, 20);
            this.numForHours.GotFocus += new System.EventHandler(this.hideInputPanel);
            this.numForHours.ValueChanged += new System.EventHandler(this.numForHours_ValueChanged);
            
            this.radUntil.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.radUntil.Location = new System.Drawing.Point(20, 106);
            this.radUntil.Size = new System.Drawing.Size(48, 16);
            this.radUntil.Text = "Until";
            this.radUntil.GotFocus += new System.EventHandler(this.hideInputPanel);
            this.radUntil.CheckedChanged += new System.EventHandler(this.radUntil_CheckedChanged);
            
            this.radFor.Checked = true;
            this.radFor.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.radFor.Location = new System.Drawing.Point(20, 82);
            this.radFor.Size = new System.Drawing.Size(40, 16);
            this.radFor.Text = "For";
            this.radFor.GotFocus += new System.EventHandler(this.hideInputPanel);
            this.radFor.CheckedChanged += new System.EventHandler(this.radFor_CheckedChanged);
            
            this.tabBluetooth.Controls.Add(this.panelBluetoothOptions);
            this.tabBluetooth.Controls.Add(this.btnDiscoverable);
            this.tabBluetooth.Controls.Add(this.radBluetoothDiscoverable);
            this.tabBluetooth.Controls.Add(this.radBluetoothOn);
            this.tabBluetooth.Controls.Add(this.chkBluetoothScheduleOn);
            this.tabBluetooth.Controls.Add(this.btnBluetoothOn);
            this.tabBluetooth.Controls.Add(this.btnBluetoothOff);
            this.tabBluetooth.Controls.Add(this.label2);
            this.tabBluetooth.Location = new System.Drawing.Point(4, 4);
            this.tabBluetooth.Size = new System.Drawing.Size(306, 244);
            this.tabBluetooth.Text = "Bluetooth";
            
            this.panelBluetoothOptions.BackColor = System.Drawing.Color.Black;
            this.panelBluetoothOptions.Location = new System.Drawing.Point(0, 24);
            this.panelBluetoothOptions.Size = new System.Drawing.Size(320, 1);
            
            this.btnDiscoverable.Enabled = false;
            this.btnDiscoverable.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btnDiscoverable.Location = new System.Drawing.Point(80, 96);
            this.btnDiscoverable.Size = new System.Drawing.Size(80, 24);
            this.btnDiscoverable.Text = "Discoverable";
            this.btnDiscoverable.Visible = false;
            this.btnDiscoverable.Click += new System.EventHandler(this.btnDiscoverable_Click);
            
            this.radBluetoothDiscoverable.Enabled = false;
            this.radBluetoothDiscoverable.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.radBluetoothDiscoverable.Location = new System.Drawing.Point(20, 72);
            this.radBluetoothDiscoverable.Size = new System.Drawing.Size(112, 16);
            this.radBluetoothDiscoverable.Text = "Discoverable";
            this.radBluetoothDiscoverable.CheckedChanged += new System.EventHandler(this.radBluetoothDiscoverable_CheckedChanged);
            
            this.radBluetoothOn.Checked = true;
            this.radBluetoothOn.Enabled = false;
            this.radBluetoothOn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.radBluetoothOn.Location = new System.Drawing.Point(20, 52);
            this.radBluetoothOn.Size = new System.Drawing.Size(112, 16);
            this.radBluetoothOn.Text = "On (Connectable)";
            this.radBluetoothOn.CheckedChanged += new System.EventHandler(this.radBluetoothOn_CheckedChanged);
            
            this.chkBluetoothScheduleOn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkBluetoothScheduleOn.Location = new System.Drawing.Point(6, 32);
            this.chkBluetoothScheduleOn.Size = new System.Drawing.Size(230, 16);
            this.chkBluetoothScheduleOn.Text = "Schedule Bluetooth on and off, activate as:";
            this.chkBluetoothScheduleOn.CheckStateChanged += new System.EventHandler(this.chkBluetoothScheduleOn_CheckStateChanged);
            
            this.btnBluetoothOn.Enabled = false;
            this.btnBluetoothOn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btnBluetoothOn.Location = new System.Drawing.Point(20, 96);
            this.btnBluetoothOn.Size = new System.Drawing.Size(56, 24);
            this.btnBluetoothOn.Text = "On";
            this.btnBluetoothOn.Visible = false;
            this.btnBluetoothOn.Click += new System.EventHandler(this.btnBluetoothOn_Click);
            
            this.btnBluetoothOff.Enabled = false;
            this.btnBluetoothOff.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btnBluetoothOff.Location = new System.Drawing.Point(164, 96);
            this.btnBluetoothOff.Size = new System.Drawing.Size(56, 24);
            this.btnBluetoothOff.Text = "Off";
            this.btnBluetoothOff.Visible = false;
            this.btnBluetoothOff.Click += new System.EventHandler(this.btnBluetoothOff_Click);
            
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(4, 6);
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.Text = "Bluetooth Options";
            
            this.tabMeetings.Controls.Add(this.label7);
            this.tabMeetings.Controls.Add(this.chkOutOfOffice);
            this.tabMeetings.Controls.Add(this.chkBusy);
            this.tabMeetings.Controls.Add(this.chkTentative);
            this.tabMeetings.Controls.Add(this.chkFree);
            this.tabMeetings.Controls.Add(this.label6);
            this.tabMeetings.Controls.Add(this.panelMeetingOptions);
            this.tabMeetings.Location = new System.Drawing.Point(4, 4);
            this.tabMeetings.Size = new System.Drawing.Size(306, 244);
            this.tabMeetings.Text = "Meetings";
            
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(4, 32);
            this.label7.Size = new System.Drawing.Size(224, 16);
            this.label7.Text = "Phone off during Outlook meetings when:";
            
            this.chkOutOfOffice.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkOutOfOffice.Location = new System.Drawing.Point(6, 112);
            this.chkOutOfOffice.Size = new System.Drawing.Size(88, 16);
            this.chkOutOfOffice.Text = "Out of office";
            this.chkOutOfOffice.CheckStateChanged += new System.EventHandler(this.chkOutOfOffice_CheckStateChanged);
            
            this.chkBusy.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkBusy.Location = new System.Drawing.Point(6, 92);
            this.chkBusy.Size = new System.Drawing.Size(88, 16);
            this.chkBusy.Text = "Busy";
            this.chkBusy.CheckStateChanged += new System.EventHandler(this.chkBusy_CheckStateChanged);
            
            this.chkTentative.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkTentative.Location = new System.Drawing.Point(6, 72);
            this.chkTentative.Size = new System.Drawing.Size(88, 16);
            this.chkTentative.Text = "Tentative";
            this.chkTentative.CheckStateChanged += new System.EventHandler(this.chkTentative_CheckStateChanged);
            
            this.chkFree.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkFree.Location = new System.Drawing.Point(6, 52);
            this.chkFree.Size = new System.Drawing.Size(88, 16);
            this.chkFree.Text = "Free";
            this.chkFree.CheckStateChanged += new System.EventHandler(this.chkFree_CheckStateChanged);
            
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(4, 6);
            this.label6.Size = new System.Drawing.Size(216, 16);
            this.label6.Text = "Meeting Options";
            
            this.panelMeetingOptions.BackColor = System.Drawing.Color.Black;
            this.panelMeetingOptions.Location = new System.Drawing.Point(0, 24);
            this.panelMeetingOptions.Size = new System.Drawing.Size(320, 1);
            
            this.tabOptions.Controls.Add(this.chkScreenOff);
            this.tabOptions.Controls.Add(this.panelAdvancedOptions);
            this.tabOptions.Controls.Add(this.label4);
            this.tabOptions.Controls.Add(this.chkDisableAudio);
            this.tabOptions.Controls.Add(this.chkMinimize);
            this.tabOptions.Controls.Add(this.chkAllowClose);
            this.tabOptions.Location = new System.Drawing.Point(4, 4);
            this.tabOptions.Size = new System.Drawing.Size(306, 244);
            this.tabOptions.Text = "Options";
            
            this.chkScreenOff.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkScreenOff.Location = new System.Drawing.Point(6, 32);
            this.chkScreenOff.Size = new System.Drawing.Size(224, 16);
            this.chkScreenOff.Text = "Screen off during phone calls";
            this.chkScreenOff.CheckStateChanged += new System.EventHandler(this.chkScreenOff_CheckStateChanged);
            
            this.panelAdvancedOptions.BackColor = System.Drawing.Color.Black;
            this.panelAdvancedOptions.Location = new System.Drawing.Point(0, 24);
            this.panelAdvancedOptions.Size = new System.Drawing.Size(320, 1);
            
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(4, 6);
            this.label4.Size = new System.Drawing.Size(216, 16);
            this.label4.Text = "Advanced Options";
            
            this.chkDisableAudio.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkDisableAudio.Location = new System.Drawing.Point(6, 52);
            this.chkDisableAudio.Size = new System.Drawing.Size(224, 16);
            this.chkDisableAudio.Text = "Disable audio notifications";
            this.chkDisableAudio.CheckStateChanged += new System.EventHandler(this.chkDisableAudio_CheckStateChanged);
            
            this.chkMinimize.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkMinimize.Location = new System.Drawing.Point(6, 92);
            this.chkMinimize.Size = new System.Drawing.Size(224, 16);
            this.chkMinimize.Text = "Minimize program on start-up";
            this.chkMinimize.CheckStateChanged += new System.EventHandler(this.chkMinimize_CheckStateChanged);
            
            this.chkAllowClose.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkAllowClose.Location = new System.Drawing.Point(6, 72);
            this.chkAllowClose.Size = new System.Drawing.Size(224, 16);
            this.chkAllowClose.Text = "Allow operating system to close program";
            this.chkAllowClose.CheckStateChanged += new System.EventHandler(this.chkAllowClose_CheckStateChanged);
            
            this.panelButtonsUpperLine.BackColor = System.Drawing.Color.Black;
            this.panelButtonsUpperLine.Location = new System.Drawing.Point(0, 93);
            this.panelButtonsUpperLine.Size = new System.Drawing.Size(320, 1);

            this.btnPhoneOn.Enabled = false;
            this.btnPhoneOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnPhoneOn.Location = new System.Drawing.Point(1, 1);
            this.btnPhoneOn.Size = new System.Drawing.Size(56, 22);
            this.btnPhoneOn.Text = "On";
            this.btnPhoneOn.Click += new System.EventHandler(this.btnPhoneOn_Click);
            
            this.btnPhoneOff.Enabled = false;
            this.btnPhoneOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnPhoneOff.Location = new System.Drawing.Point(58, 1);
            this.btnPhoneOff.Size = new System.Drawing.Size(56, 22);
            this.btnPhoneOff.Text = "Off";
            this.btnPhoneOff.Click += new System.EventHandler(this.btnPhoneOff_Click);
            
            this.panelScheduleBox.Controls.Add(this.tbxSunOff);
            this.panelScheduleBox.Controls.Add(this.tbxSunOn);
            this.panelScheduleBox.Controls.Add(this.tbxSatOff);
            this.panelScheduleBox.Controls.Add(this.tbxSatOn);
            this.panelScheduleBox.Controls.Add(this.tbxFriOff);
            this.panelScheduleBox.Controls.Add(this.tbxFriOn);
            this.panelScheduleBox.Controls.Add(this.tbxThuOff);
            this.panelScheduleBox.Controls.Add(this.tbxThuOn);
            this.panelScheduleBox.Controls.Add(this.tbxWedOff);
            this.panelScheduleBox.Controls.Add(this.tbxWedOn);
            this.panelScheduleBox.Controls.Add(this.tbxTueOff);
            this.panelScheduleBox.Controls.Add(this.tbxTueOn);
            this.panelScheduleBox.Controls.Add(this.tbxMonOff);
            this.panelScheduleBox.Controls.Add(this.tbxMonOn);
            this.panelScheduleBox.Controls.Add(this.chkUseMonForAllDays);
            this.panelScheduleBox.Controls.Add(this.chkSun);
            this.panelScheduleBox.Controls.Add(this.chkSat);
            this.panelScheduleBox.Controls.Add(this.chkFri);
            this.panelScheduleBox.Controls.Add(this.chkThu);
            this.panelScheduleBox.Controls.Add(this.chkWed);
            this.panelScheduleBox.Controls.Add(this.chkTue);
            this.panelScheduleBox.Controls.Add(this.lblPhoneOff);
            this.panelScheduleBox.Controls.Add(this.lblPhoneOn);
            this.panelScheduleBox.Controls.Add(this.chkMon);
            this.panelScheduleBox.Location = new System.Drawing.Point(0, 25);
            this.panelScheduleBox.Size = new System.Drawing.Size(320, 183);
            
            this.tbxSunOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxSunOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxSunOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxSunOff.Location = new System.Drawing.Point(168, 143);
            this.tbxSunOff.MinuteIncrement = 5;
            this.tbxSunOff.Size = new System.Drawing.Size(68, 20);
            this.tbxSunOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxSunOff.TimeChanged += new System.EventHandler(this.tbxSunOff_TimeChanged);
            
            this.tbxSunOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxSunOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxSunOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxSunOn.Location = new System.Drawing.Point(96, 143);
            this.tbxSunOn.MinuteIncrement = 5;
            this.tbxSunOn.Size = new System.Drawing.Size(68, 20);
            this.tbxSunOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxSunOn.TimeChanged += new System.EventHandler(this.tbxSunOn_TimeChanged);
            
            this.tbxSatOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxSatOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxSatOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxSatOff.Location = new System.Drawing.Point(168, 122);
            this.tbxSatOff.MinuteIncrement = 5;
            this.tbxSatOff.Size = new System.Drawing.Size(68, 20);
            this.tbxSatOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxSatOff.TimeChanged += new System.EventHandler(this.tbxSatOff_TimeChanged);
            
            this.tbxSatOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxSatOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxSatOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxSatOn.Location = new System.Drawing.Point(96, 122);
            this.tbxSatOn.MinuteIncrement = 5;
            this.tbxSatOn.Size = new System.Drawing.Size(68, 20);
            this.tbxSatOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxSatOn.TimeChanged += new System.EventHandler(this.tbxSatOn_TimeChanged);
            
            this.tbxFriOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxFriOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxFriOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxFriOff.Location = new System.Drawing.Point(168, 101);
            this.tbxFriOff.MinuteIncrement = 5;
            this.tbxFriOff.Size = new System.Drawing.Size(68, 20);
            this.tbxFriOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxFriOff.TimeChanged += new System.EventHandler(this.tbxFriOff_TimeChanged);
            
            this.tbxFriOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxFriOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxFriOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxFriOn.Location = new System.Drawing.Point(96, 101);
            this.tbxFriOn.MinuteIncrement = 5;
            this.tbxFriOn.Size = new System.Drawing.Size(68, 20);
            this.tbxFriOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxFriOn.TimeChanged += new System.EventHandler(this.tbxFriOn_TimeChanged);
            
            this.tbxThuOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxThuOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxThuOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxThuOff.Location = new System.Drawing.Point(168, 80);
            this.tbxThuOff.MinuteIncrement = 5;
            this.tbxThuOff.Size = new System.Drawing.Size(68, 20);
            this.tbxThuOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxThuOff.TimeChanged += new System.EventHandler(this.tbxThuOff_TimeChanged);
            
            this.tbxThuOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxThuOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxThuOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxThuOn.Location = new System.Drawing.Point(96, 80);
            this.tbxThuOn.MinuteIncrement = 5;
            this.tbxThuOn.Size = new System.Drawing.Size(68, 20);
            this.tbxThuOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxThuOn.TimeChanged += new System.EventHandler(this.tbxThuOn_TimeChanged);
            
            this.tbxWedOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxWedOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxWedOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxWedOff.Location = new System.Drawing.Point(168, 59);
            this.tbxWedOff.MinuteIncrement = 5;
            this.tbxWedOff.Size = new System.Drawing.Size(68, 20);
            this.tbxWedOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxWedOff.TimeChanged += new System.EventHandler(this.tbxWedOff_TimeChanged);
            
            this.tbxWedOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxWedOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxWedOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxWedOn.Location = new System.Drawing.Point(96, 59);
            this.tbxWedOn.MinuteIncrement = 5;
            this.tbxWedOn.Size = new System.Drawing.Size(68, 20);
            this.tbxWedOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxWedOn.TimeChanged += new System.EventHandler(this.tbxWedOn_TimeChanged);
            
            this.tbxTueOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxTueOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxTueOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxTueOff.Location = new System.Drawing.Point(168, 38);
            this.tbxTueOff.MinuteIncrement = 5;
            this.tbxTueOff.Size = new System.Drawing.Size(68, 20);
            this.tbxTueOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxTueOff.TimeChanged += new System.EventHandler(this.tbxTueOff_TimeChanged);
            
            this.tbxTueOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxTueOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxTueOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbxTueOn.Location = new System.Drawing.Point(96, 38);
            this.tbxTueOn.MinuteIncrement = 5;
            this.tbxTueOn.Size = new System.Drawing.Size(68, 20);
            this.tbxTueOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxTueOn.TimeChanged += new System.EventHandler(this.tbxTueOn_TimeChanged);
            
            this.tbxMonOff.BackColor = System.Drawing.SystemColors.Window;
            this.tbxMonOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxMonOff.Location = new System.Drawing.Point(168, 17);
            this.tbxMonOff.MinuteIncrement = 5;
            this.tbxMonOff.Size = new System.Drawing.Size(68, 20);
            this.tbxMonOff.Time = new ReflectionIT.Time(22, 30);
            this.tbxMonOff.TimeChanged += new System.EventHandler(this.tbxMonOff_TimeChanged);
            
            this.tbxMonOn.BackColor = System.Drawing.SystemColors.Window;
            this.tbxMonOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.tbxMonOn.Location = new System.Drawing.Point(96, 17);
            this.tbxMonOn.MinuteIncrement = 5;
            this.tbxMonOn.Size = new System.Drawing.Size(68, 20);
            this.tbxMonOn.Time = new ReflectionIT.Time(7, 30);
            this.tbxMonOn.TimeChanged += new System.EventHandler(this.tbxMonOn_TimeChanged);
            
            this.chkUseMonForAllDays.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkUseMonForAllDays.Location = new System.Drawing.Point(4, 164);
            this.chkUseMonForAllDays.Size = new System.Drawing.Size(144, 16);
            this.chkUseMonForAllDays.Text = "Use Monday for all days";
            this.chkUseMonForAllDays.CheckStateChanged += new System.EventHandler(this.chkUseMonForAllDays_CheckStateChanged);
            
            this.chkSun.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkSun.Location = new System.Drawing.Point(4, 143);
            this.chkSun.Size = new System.Drawing.Size(80, 16);
            this.chkSun.Text = "Sunday";
            this.chkSun.CheckStateChanged += new System.EventHandler(this.chkSun_CheckStateChanged);
            
            this.chkSat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkSat.Location = new System.Drawing.Point(4, 122);
            this.chkSat.Size = new System.Drawing.Size(80, 16);
            this.chkSat.Text = "Saturday";
            this.chkSat.CheckStateChanged += new System.EventHandler(this.chkSat_CheckStateChanged);
            
            this.chkFri.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkFri.Location = new System.Drawing.Point(4, 101);
            this.chkFri.Size = new System.Drawing.Size(80, 16);
            this.chkFri.Text = "Friday";
            this.chkFri.CheckStateChanged += new System.EventHandler(this.chkFri_CheckStateChanged);
            
            this.chkThu.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkThu.Location = new System.Drawing.Point(4, 80);
            this.chkThu.Size = new System.Drawing.Size(80, 16);
            this.chkThu.Text = "Thursday";
            this.chkThu.CheckStateChanged += new System.EventHandler(this.chkThu_CheckStateChanged);
            
            this.chkWed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkWed.Location = new System.Drawing.Point(4, 59);
            this.chkWed.Size = new System.Drawing.Size(80, 16);
            this.chkWed.Text = "Wednesday";
            this.chkWed.CheckStateChanged += new System.EventHandler(this.chkWed_CheckStateChanged);
            
            this.chkTue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkTue.Location = new System.Drawing.Point(4, 38);
            this.chkTue.Size = new System.Drawing.Size(80, 16);
            this.chkTue.Text = "Tuesday";
            this.chkTue.CheckStateChanged += new System.EventHandler(this.chkTue_CheckStateChanged);
            
            this.lblPhoneOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblPhoneOff.Location = new System.Drawing.Point(168, 2);
            this.lblPhoneOff.Size = new System.Drawing.Size(60, 16);
            this.lblPhoneOff.Text = "Phone Off:";
            
            this.lblPhoneOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblPhoneOn.Location = new System.Drawing.Point(96, 2);
            this.lblPhoneOn.Size = new System.Drawing.Size(60, 16);
            this.lblPhoneOn.Text = "Phone On:";
            
            this.chkMon.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkMon.Location = new System.Drawing.Point(4, 17);
            this.chkMon.Size = new System.Drawing.Size(80, 16);
            this.chkMon.Text = "Monday";
            this.chkMon.CheckStateChanged += new System.EventHandler(this.chkMon_CheckStateChanged);
            
            this.ClientSize = new System.Drawing.Size(314, 265);
            this.Controls.Add(this.myTabControl);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenu1;
            this.Text = myAppName;
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
        }
    }
}
