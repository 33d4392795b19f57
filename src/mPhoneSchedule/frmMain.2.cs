namespace mPhoneSchedule {
    using System;
    using System.Windows.Forms;
    using System.Threading;
    using Microsoft.Win32;
    using System.Text;
    using System.Timers;
    using System.Runtime.InteropServices;
    using System.Drawing;
	using System.IO;
	using System.Reflection;
	using EvveRix.Tapi;
    using EvveRix.Tapi.Win32;

	public partial class frmMain : System.Windows.Forms.Form {

        private void myLoadRegistry() {
            uint regKey = 0;
            string strValue = "";
            int inValue = 0;

            regKey = myRegistry.OpenKey("HKLM", stAppKey);

            if (regKey != 0){
                inValue = myRegistry.ReadDWord(regKey, "DoNotUseMonForAll");
				if (inValue == 1){
					chkUseMonForAllDays.Checked = false;;
				}
				else{
					chkUseMonForAllDays.Checked = true;
				}

				ReflectionIT.Time theTime = new ReflectionIT.Time();

				inValue = myRegistry.ReadDWord(regKey, "NoMonSch");
                if (inValue == 1) {
                    chkMon.Checked = false;
                }
                else {
                    chkMon.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "MonSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxMonOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "MonSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxMonOff.Time = theTime;
                
                if (chkMon.Checked) {
                    tbxMonOn.Enabled = true;
                    tbxMonOff.Enabled = true;
                    tbxMonOn.BackColor = SystemColors.Window;
                    tbxMonOff.BackColor = SystemColors.Window;
                }
                else {
                    tbxMonOn.Enabled = false;
                    tbxMonOff.Enabled = false;
                    tbxMonOn.BackColor = SystemColors.ScrollBar;
                    tbxMonOff.BackColor = SystemColors.ScrollBar;
                }
				
				// Read Tues...
				inValue = myRegistry.ReadDWord(regKey, "NoTueSch");
                if (inValue == 1) {
                    chkTue.Checked = false;
                }
                else {
                    chkTue.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "TueSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxTueOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "TueSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxTueOff.Time = theTime;
                
                if (chkTue.Checked){
					if (!chkUseMonForAllDays.Checked){
						tbxTueOn.Enabled = true;
						tbxTueOff.Enabled = true;
						tbxTueOn.BackColor = SystemColors.Window;
						tbxTueOff.BackColor = SystemColors.Window;
					}
					else{
						tbxTueOn.Enabled = false;
						tbxTueOff.Enabled = false;
						tbxTueOn.BackColor = SystemColors.ScrollBar;
						tbxTueOff.BackColor = SystemColors.ScrollBar;
					}
                }
                else {
                    tbxTueOn.Enabled = false;
                    tbxTueOff.Enabled = false;
                    tbxTueOn.BackColor = SystemColors.ScrollBar;
                    tbxTueOff.BackColor = SystemColors.ScrollBar;
                }

				// Read Wed...
				inValue = myRegistry.ReadDWord(regKey, "NoWedSch");
                if (inValue == 1) {
                    chkWed.Checked = false;
                }
                else {
                    chkWed.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "WedSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxWedOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "WedSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxWedOff.Time = theTime;
                
                if (chkWed.Checked){
					if (!chkUseMonForAllDays.Checked){
						tbxWedOn.Enabled = true;
						tbxWedOff.Enabled = true;
						tbxWedOn.BackColor = SystemColors.Window;
						tbxWedOff.BackColor = SystemColors.Window;
					}
					else{
						tbxWedOn.Enabled = false;
						tbxWedOff.Enabled = false;
						tbxWedOn.BackColor = SystemColors.ScrollBar;
						tbxWedOff.BackColor = SystemColors.ScrollBar;
					}
                }
                else {
                    tbxWedOn.Enabled = false;
                    tbxWedOff.Enabled = false;
                    tbxWedOn.BackColor = SystemColors.ScrollBar;
                    tbxWedOff.BackColor = SystemColors.ScrollBar;
                }
				
				// Read Thu...
				inValue = myRegistry.ReadDWord(regKey, "NoThuSch");
                if (inValue == 1) {
                    chkThu.Checked = false;
                }
                else {
                    chkThu.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "ThuSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxThuOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "ThuSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxThuOff.Time = theTime;
                
                if (chkThu.Checked){
					if (!chkUseMonForAllDays.Checked){
						tbxThuOn.Enabled = true;
						tbxThuOff.Enabled = true;
						tbxThuOn.BackColor = SystemColors.Window;
						tbxThuOff.BackColor = SystemColors.Window;
					}
					else{
						tbxThuOn.Enabled = false;
						tbxThuOff.Enabled = false;
						tbxThuOn.BackColor = SystemColors.ScrollBar;
						tbxThuOff.BackColor = SystemColors.ScrollBar;
					}
                }
                else {
                    tbxThuOn.Enabled = false;
                    tbxThuOff.Enabled = false;
                    tbxThuOn.BackColor = SystemColors.ScrollBar;
                    tbxThuOff.BackColor = SystemColors.ScrollBar;
                }
				
				// Read Fri...
				inValue = myRegistry.ReadDWord(regKey, "NoFriSch");
                if (inValue == 1) {
                    chkFri.Checked = false;
                }
                else {
                    chkFri.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "FriSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxFriOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "FriSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxFriOff.Time = theTime;
                
                if (chkFri.Checked){
					if (!chkUseMonForAllDays.Checked){
						tbxFriOn.Enabled = true;
						tbxFriOff.Enabled = true;
						tbxFriOn.BackColor = SystemColors.Window;
						tbxFriOff.BackColor = SystemColors.Window;
					}
					else{
						tbxFriOn.Enabled = false;
						tbxFriOff.Enabled = false;
						tbxFriOn.BackColor = SystemColors.ScrollBar;
						tbxFriOff.BackColor = SystemColors.ScrollBar;
					}
                }
                else {
                    tbxFriOn.Enabled = false;
                    tbxFriOff.Enabled = false;
                    tbxFriOn.BackColor = SystemColors.ScrollBar;
                    tbxFriOff.BackColor = SystemColors.ScrollBar;
                }

				// Read Sat...
				inValue = myRegistry.ReadDWord(regKey, "NoSatSch");
                if (inValue == 1) {
                    chkSat.Checked = false;
                }
                else {
                    chkSat.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "SatSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxSatOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "SatSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxSatOff.Time = theTime;
                
                if (chkSat.Checked){
					if (!chkUseMonForAllDays.Checked){
						tbxSatOn.Enabled = true;
						tbxSatOff.Enabled = true;
						tbxSatOn.BackColor = SystemColors.Window;
						tbxSatOff.BackColor = SystemColors.Window;
					}
					else{
						tbxSatOn.Enabled = false;
						tbxSatOff.Enabled = false;
						tbxSatOn.BackColor = SystemColors.ScrollBar;
						tbxSatOff.BackColor = SystemColors.ScrollBar;
					}
                }
                else {
                    tbxSatOn.Enabled = false;
                    tbxSatOff.Enabled = false;
                    tbxSatOn.BackColor = SystemColors.ScrollBar;
                    tbxSatOff.BackColor = SystemColors.ScrollBar;
                }
				
				// Read Sun...
				inValue = myRegistry.ReadDWord(regKey, "NoSunSch");
                if (inValue == 1) {
                    chkSun.Checked = false;
                }
                else {
                    chkSun.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "SunSchOn");
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxSunOn.Time = theTime;

                strValue = myRegistry.ReadString(regKey, "SunSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                theTime = new ReflectionIT.Time((int)Convert.ToInt16(strValue.Substring(0, 2)), (int)Convert.ToInt16(strValue.Substring(3, 2)));
                tbxSunOff.Time = theTime;
                
                if (chkSun.Checked){
					if (!chkUseMonForAllDays.Checked){
						tbxSunOn.Enabled = true;
						tbxSunOff.Enabled = true;
						tbxSunOn.BackColor = SystemColors.Window;
						tbxSunOff.BackColor = SystemColors.Window;
					}
					else{
						tbxSunOn.Enabled = false;
						tbxSunOff.Enabled = false;
						tbxSunOn.BackColor = SystemColors.ScrollBar;
						tbxSunOff.BackColor = SystemColors.ScrollBar;
					}
                }
                else {
                    tbxSunOn.Enabled = false;
                    tbxSunOff.Enabled = false;
                    tbxSunOn.BackColor = SystemColors.ScrollBar;
                    tbxSunOff.BackColor = SystemColors.ScrollBar;
                }

                // Read current PIN
                strValue = myRegistry.ReadString(regKey, "PIN");
                string strSimPin = "";
                if (strValue.Length > 0) {
                    strSimPin = myRegistration.UnHash(strValue);
                }
                txtPIN.Text = strSimPin;


                // Check current Phone Off Until
                inValue = myRegistry.ReadDWord(regKey, "PhoneOff");
                if (inValue == 1) {
                    strValue = myRegistry.ReadString(regKey, "PhoneOffUntil");
                    lblSchedule.Text = "Schedule: On at " + strValue;
                }
                else {
                    myPhoneOffUntilCancel();
                }

                // Check Bluetooth Schedule
                inBluetoothSchedule = myRegistry.ReadDWord(regKey, "BluetoothSchedule");
                if (inBluetoothSchedule == 1) {
					lblBluetooth.Visible = true;
                    chkBluetoothScheduleOn.Checked = true;
                    radBluetoothOn.Enabled = true;
                    radBluetoothDiscoverable.Enabled = true;
                    myDisplayBluetoothStatus();
                }
                else {
					lblBluetooth.Visible = false;
                    chkBluetoothScheduleOn.Checked = false;
                    radBluetoothOn.Enabled = false;
                    radBluetoothDiscoverable.Enabled = false;
                }

                // Check Bluetooth mode
                inValue = myRegistry.ReadDWord(regKey, "BluetoothMode");
                if (inValue == 2) {
                    radBluetoothOn.Checked = false;
                    radBluetoothDiscoverable.Checked = true;
                }
                else {
                    radBluetoothOn.Checked = true;
                    radBluetoothDiscoverable.Checked = false;
                }

                // Check Free days
                inFree = myRegistry.ReadDWord(regKey, "Free");
                if (inFree == 1) {
					chkFree.Checked = true;
                }
                else {
					chkFree.Checked = false;
                }

                // Check Tentative days
                inTentative = myRegistry.ReadDWord(regKey, "Tentative");
                if (inTentative == 1) {
					chkTentative.Checked = true;
                }
                else {
					chkTentative.Checked = false;
                }

                // Check Busy days
                inDoNotBusy = myRegistry.ReadDWord(regKey, "DoNotBusy");
                if (inDoNotBusy == 1) {
					chkBusy.Checked = false;
                }
                else {
					chkBusy.Checked = true;
                }

                // Check Out of Office days
                inOutOfOffice = myRegistry.ReadDWord(regKey, "OutOfOffice");
                if (inOutOfOffice == 1) {
					chkOutOfOffice.Checked = true;
                }
                else {
					chkOutOfOffice.Checked = false;
                }

                // Check Screen On mode
                inValue = myRegistry.ReadDWord(regKey, "DoNotScreenOff");
                if (inValue == 1) {
					chkScreenOff.Checked = false;
                }
                else {
					chkScreenOff.Checked = true;
                }

                // Check Disable Audio mode
                inValue = myRegistry.ReadDWord(regKey, "DisableAudio");
                if (inValue == 1) {
					chkDisableAudio.Checked = true;
                }
                else {
					chkDisableAudio.Checked = false;
                }

                // Check Allow Close mode
                inValue = myRegistry.ReadDWord(regKey, "AllowClose");
                if (inValue == 1) {
					chkAllowClose.Checked = true;
                }
                else {
					chkAllowClose.Checked = false;
                }

                // Check Minimize mode
                inNoMinimize = myRegistry.ReadDWord(regKey, "NoMinimize");
                if (inNoMinimize == 1) {
					chkMinimize.Checked = false;
                }
                else {
					chkMinimize.Checked = true;
                }

                myRegistry.CloseKey(regKey);
            }
            myRegistry.CloseKey(regKey);
        }

        private void myPhoneOn() {
            uint regKey = 0;

            // Set phone's state to FULL
            if (myLine != null) {
                try {
                    LINEEQUIPSTATE inEquipmentState;
                    LINERADIOSUPPORT inRadioSupport;
                    NativeTapi.lineGetEquipmentState(myLine.hLine, out inEquipmentState, out inRadioSupport);
                    if (inEquipmentState.ToString() != "FULL"){
						string strOn = "";
						regKey = myRegistry.OpenKey("HKLM", stAppKey);
						if (regKey != 0){
							string strEncrypted = myRegistry.ReadString(regKey, "PIN");
							strOn = myRegistration.UnHash(strEncrypted).Trim();
							myRegistry.CloseKey(regKey);
						}
                        NativeTapi.lineSetEquipmentState(myLine.hLine, LINEEQUIPSTATE.FULL);
						if (strOn.Length > 0){
							IntPtr dwContext;
							SimInitialize(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out dwContext);
							SimUnlockPhone(dwContext, strOn, "");
							SimDeinitialize(dwContext);
						}
						NativeTapi.lineRegister(myLine.hLine, LINEREGMODE.AUTOMATIC, "", LINEOPFORMAT.NONE);
                    }
                }
                catch {
                }
            }

            regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0){
                //Check whether to turn Bluetooth on
                int inBlu = myRegistry.ReadDWord(regKey, "BluetoothSchedule");
                if (Convert.ToBoolean(inBlu)){
                    int inBluMode = myRegistry.ReadDWord(regKey, "BluetoothMode");
                    if (inBluMode == 2){
                        BthSetMode(RadioMode.Discoverable);
                    }
                    else{
                        BthSetMode(RadioMode.Connectable);
                    }
                }
                myRegistry.CloseKey(regKey);
            }

            mySetWakeUp();
            myInitialiseTAPI();

            if (boLicensed) {
                this.Invoke(new EventHandler(myControlsPhoneOn));
            }

            if (boMinAfter) {
                this.Invoke(new EventHandler(myMinimizer));
            }

            boThreadRunning = false;
        }

        private void myPhoneOff() {
            uint regKey = 0;

            boTurnPhoneOff = false;

            // Set phones state to MINIMUM
            LINEEQUIPSTATE inEquipmentState;
            LINERADIOSUPPORT inRadioSupport;
            if (myLine != null) {
                try {
                    NativeTapi.lineGetEquipmentState(myLine.hLine, out inEquipmentState, out inRadioSupport);
                    if (inEquipmentState.ToString() != "MINIMUM"){
                        NativeTapi.lineSetEquipmentState(myLine.hLine, LINEEQUIPSTATE.MINIMUM);
                    }
                }
                catch {
                }
            }

            //Check whether to turn Bluetooth off
            regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0){
                int inBlu = myRegistry.ReadDWord(regKey, "BluetoothSchedule");
                if (Convert.ToBoolean(inBlu)){
					BthSetMode(RadioMode.PowerOff);
                }
                myRegistry.CloseKey(regKey);
            }

            mySetWakeUp();
            myInitialiseTAPI();

            if (boLicensed) {
                this.Invoke(new EventHandler(myControlsPhoneOff));
            }

            if (boMinAfter) {
                this.Invoke(new EventHandler(myMinimizer));
            }

            boThreadRunning = false;
        }

        private void myPhoneOffOn() {
            myPhoneOff();
            Thread.Sleep(3000);
            myPhoneOn();
        }

        private void myPhoneOnThread() {
            boThreadRunning = true;
            myDisableControls();
            mnuToolsExit.Enabled = false;
            Thread phoneSwitcher = new Thread(new ThreadStart(myPhoneOn));
            phoneSwitcher.Start();
        }

        private void myPhoneOffThread() {
            boThreadRunning = true;
            myDisableControls();
            mnuToolsExit.Enabled = false;
            Thread phoneSwitcher = new Thread(new ThreadStart(myPhoneOff));
            phoneSwitcher.Start();
        }

        private void myPhoneOffOnThread() {
            boThreadRunning = true;
            myDisableControls();
            mnuToolsExit.Enabled = false;
            Thread phoneSwitcher = new Thread(new ThreadStart(myPhoneOffOn));
            phoneSwitcher.Start();
        }

        private void myPhoneOffUntilCancel() {
            uint regKey = 0;

            regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0) {
                myRegistry.WriteString(regKey, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(Convert.ToInt32(false))));
                myRegistry.WriteString(regKey, "PhoneOffUntil", "REG_SZ", "");
                myRegistry.CloseKey(regKey);
                lblSchedule.Text = "Schedule: Updating...";
            }
        }

        private void myPhoneOffXMins(int inMins) {
            uint regKey = 0;

            regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0) {
                myPhoneOffThread();
                myRegistry.WriteString(regKey, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(Convert.ToInt32(true))));
                string strCurHour;
				DateTime dteDateTime = DateTime.Now;
                dteDateTime = dteDateTime.AddMinutes(inMins);
                strCurHour = dteDateTime.Hour.ToString();
                if (strCurHour.Length < 2) {
                    strCurHour = "0" + strCurHour;
                }
                string strCurMin;
                strCurMin = dteDateTime.Minute.ToString();
                if (strCurMin.Length < 2) {
                    strCurMin = "0" + strCurMin;
                }
                string strNow = strCurHour + ":" + strCurMin;
                myRegistry.WriteString(regKey, "PhoneOffUntil", "REG_SZ", strNow);
                myRegistry.CloseKey(regKey);
                lblSchedule.Text = "Schedule: On at " + strNow;
            }
            mySetWakeUp();
        }

        private void myBluetoothOn() {
            if (!boThreadRunning && boLicensed) {
                if (radBluetoothDiscoverable.Checked) {
                    try {
                        lblBluetooth.Text = "Bluetooth: On (Discoverable)";
                        BthSetMode(RadioMode.Discoverable);
                    }
                    catch {
                        lblBluetooth.Text = "";
                    }
                }
                else {
                    try {
                        lblBluetooth.Text = "Bluetooth: On (Connectable)";
                        BthSetMode(RadioMode.Connectable);
                    }
                    catch {
                        lblBluetooth.Text = "";
                    }
                }
            }
        }

        private void myBluetoothConnectable() {
            if (!boThreadRunning && boLicensed) {
                try {
                    lblBluetooth.Text = "Bluetooth: On (Connectable)";
                    BthSetMode(RadioMode.Connectable);
                }
                catch {
                    lblBluetooth.Text = "";
                }
            }
        }

        private void myBluetoothDiscoverable() {
            if (!boThreadRunning && boLicensed) {
                try {
                    lblBluetooth.Text = "Bluetooth: On (Discoverable)";
                    BthSetMode(RadioMode.Discoverable);
                }
                catch {
                    lblBluetooth.Text = "";
                }
            }
        }

        private void myBluetoothOff() {
            if (!boThreadRunning && boLicensed) {
                try {
                    lblBluetooth.Text = "Bluetooth: Off";
                    BthSetMode(RadioMode.PowerOff);
                }
                catch {
                    lblBluetooth.Text = "";
                }
            }
        }

        private void myEnableMinimize() {
			try {
                StringBuilder strStartupPath = new StringBuilder();
				SHGetSpecialFolderPath(0, strStartupPath, CSIDL_STARTUP, 0);
				string strTarget = strStartupPath.ToString() + @"\mPhoneSchedule.lnk";

                StreamReader chkShortcut = new StreamReader(strTarget);
				string strTargetContent = chkShortcut.ReadLine();
				chkShortcut.Close();
				if (!strTargetContent.EndsWith("m")) {
					string strPath = "\"" + Path.GetFullPath(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\" m";
					strPath = Convert.ToString(strPath.Length) + "#" + strPath;
                    File.Delete(strTarget);
                    StreamWriter shortcut = new StreamWriter(strTarget, false);
                    shortcut.Write(strPath);
                    shortcut.Close();
				}
			}
			catch {
			}
		}

        private void myDisableMinimize() {
			try {
                StringBuilder strStartupPath = new StringBuilder();
				SHGetSpecialFolderPath(0, strStartupPath, CSIDL_STARTUP, 0);
				string strTarget = strStartupPath.ToString() + @"\mPhoneSchedule.lnk";

				StreamReader chkShortcut = new StreamReader(strTarget);
				string strTargetContent = chkShortcut.ReadLine();
				chkShortcut.Close();
				if (strTargetContent.EndsWith("m")) {
					string strPath = "\"" + Path.GetFullPath(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\"";
					strPath = Convert.ToString(strPath.Length) + "#" + strPath;
                    File.Delete(strTarget);
                    StreamWriter shortcut = new StreamWriter(strTarget, false);
                    shortcut.Write(strPath);
                    shortcut.Close();
				}
			}
			catch {
			}
		}

        #region ======= Schedule Events Handlers =======

        // Event handler for "Use Monday for all"
        private void chkUseMonForAllDays_CheckStateChanged(object sender, EventArgs e) {
            if (chkUseMonForAllDays.Checked){
				chkTue.Checked = chkMon.Checked;
				chkWed.Checked = chkMon.Checked;
				chkThu.Checked = chkMon.Checked;
				chkFri.Checked = chkMon.Checked;
				chkSat.Checked = chkMon.Checked;
				chkSun.Checked = chkMon.Checked;

				chkTue.Enabled = false;
				chkWed.Enabled = false;
				chkThu.Enabled = false;
				chkFri.Enabled = false;
				chkSat.Enabled = false;
				chkSun.Enabled = false;

				tbxTueOn.Enabled = false;
				tbxWedOn.Enabled = false;
				tbxThuOn.Enabled = false;
				tbxFriOn.Enabled = false;
				tbxSatOn.Enabled = false;
				tbxSunOn.Enabled = false;
				tbxTueOff.Enabled = false;
				tbxWedOff.Enabled = false;
				tbxThuOff.Enabled = false;
				tbxFriOff.Enabled = false;
				tbxSatOff.Enabled = false;
				tbxSunOff.Enabled = false;
				
				tbxTueOn.BackColor = SystemColors.ScrollBar;
				tbxWedOn.BackColor = SystemColors.ScrollBar;
				tbxThuOn.BackColor = SystemColors.ScrollBar;
				tbxFriOn.BackColor = SystemColors.ScrollBar;
				tbxSatOn.BackColor = SystemColors.ScrollBar;
				tbxSunOn.BackColor = SystemColors.ScrollBar;
				tbxTueOff.BackColor = SystemColors.ScrollBar;
				tbxWedOff.BackColor = SystemColors.ScrollBar;
				tbxThuOff.BackColor = SystemColors.ScrollBar;
				tbxFriOff.BackColor = SystemColors.ScrollBar;
				tbxSatOff.BackColor = SystemColors.ScrollBar;
				tbxSunOff.BackColor = SystemColors.ScrollBar;

				tbxTueOn.Time = tbxMonOn.Time;
				tbxWedOn.Time = tbxMonOn.Time;
				tbxThuOn.Time = tbxMonOn.Time;
				tbxFriOn.Time = tbxMonOn.Time;
				tbxSatOn.Time = tbxMonOn.Time;
				tbxSunOn.Time = tbxMonOn.Time;
				tbxTueOff.Time = tbxMonOff.Time;
				tbxWedOff.Time = tbxMonOff.Time;
				tbxThuOff.Time = tbxMonOff.Time;
				tbxFriOff.Time = tbxMonOff.Time;
				tbxSatOff.Time = tbxMonOff.Time;
				tbxSunOff.Time = tbxMonOff.Time;
			}
			else{
				chkTue.Checked = false;
				chkWed.Checked = false;
				chkThu.Checked = false;
				chkFri.Checked = false;
				chkSat.Checked = false;
				chkSun.Checked = false;

				chkTue.Enabled = true;
				chkWed.Enabled = true;
				chkThu.Enabled = true;
				chkFri.Enabled = true;
				chkSat.Enabled = true;
				chkSun.Enabled = true;
			}

            uint regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0) {
                if (chkUseMonForAllDays.Checked) {
                    string strCheck = Convert.ToString(Convert.ToChar(0));
                    myRegistry.WriteString(regKey, "DoNotUseMonForAll", "REG_DWORD", strCheck);
                }
                else {
                    string strCheck = Convert.ToString(Convert.ToChar(1));
                    myRegistry.WriteString(regKey, "DoNotUseMonForAll", "REG_DWORD", strCheck);
                }
                myRegistry.CloseKey(regKey);
            }

            mySetWakeUp();
        }

        #endregion
    }
}
