/*
 * Keeps a phone's radio and Bluetooth in step with a weekly on/off schedule, licensing and a
 * startup shortcut, using the program's registry key as the shared store. myLoadRegistry fills the
 * schedule and option controls from that key. The *Thread methods set boThreadRunning, grey the
 * switches and start myPhoneOn, myPhoneOff or myPhoneOffOn on a worker thread; the worker changes
 * the TAPI equipment state and Bluetooth mode, marshals its UI updates back with Invoke, and then
 * clears the flag. PhoneOff and PhoneOffUntil are written by myPhoneOffXMins and
 * myPhoneOffUntilCancel and read by mySetWakeUp, which works out the next switch and registers
 * stAppPath to run at that time.
 */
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

        /// <summary>
        /// Reads every setting from the HKLM application key into the form; if the key cannot be
        /// opened, no control changes. Day flags are stored negated (NoMonSch = 1 unticks Monday),
        /// so any other value leaves the day ticked. Several values are also kept in fields
        /// (inBluetoothSchedule, inFree, inTentative, inDoNotBusy, inOutOfOffice, inNoMinimize) for
        /// other methods to read.
        /// </summary>
        private void myLoadRegistry() {
            uint regKey = 0;
            string strValue = "";
            int inValue = 0;

            regKey = myRegistry.OpenKey("HKLM", stAppKey);

            if (regKey != 0){
                // The "use Monday for all" box is set before any day is read, because the Tuesday
                // to Sunday blocks below test it to decide whether their time boxes may be edited.
                inValue = myRegistry.ReadDWord(regKey, "DoNotUseMonForAll");
				if (inValue == 1){
					chkUseMonForAllDays.Checked = false;
				}
				else{
					chkUseMonForAllDays.Checked = true;
				}

				inValue = myRegistry.ReadDWord(regKey, "NoMonSch");
                if (inValue == 1) {
                    chkMon.Checked = false;
                }
                else {
                    chkMon.Checked = true;
                }

                strValue = myRegistry.ReadString(regKey, "MonSchOn");
                // Times are stored as "HH:MM" strings; an empty value falls back to 07:30 for the
                // on time and 22:30 for the off time.
                if (strValue.Length == 0){
                    strValue = "07:30";
                }
                // Characters 0–1 give the hour and 3–4 the minute: "07:30" becomes 7 and 30. A
                // stored string shorter than five characters makes Substring throw, and a
                // non-numeric part makes Convert.ToInt16 throw.
                tbxMonOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "MonSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxMonOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
                // Monday's boxes depend only on its own tick, since Monday is the day the others
                // copy; a disabled box is also greyed with the ScrollBar colour.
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
                tbxTueOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "TueSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxTueOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
                // Tuesday's boxes are editable only when Tuesday is ticked and Monday is not being
                // copied; for example, Tuesday ticked with "use Monday for all" ticked leaves both
                // boxes disabled and grey. Wednesday to Sunday follow the same rule.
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
                tbxWedOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "WedSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxWedOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
                // Same rule as Tuesday: editable only when the day is ticked and Monday is not
                // copied.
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
                tbxThuOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "ThuSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxThuOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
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
                tbxFriOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "FriSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxFriOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
                // Same rule as Tuesday, applied to Friday's boxes.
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
                tbxSatOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "SatSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxSatOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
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
                tbxSunOn.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));

                strValue = myRegistry.ReadString(regKey, "SunSchOff");
                if (strValue.Length == 0){
                    strValue = "22:30";
                }
                tbxSunOff.Time = new ReflectionIT.Time(Convert.ToInt16(strValue.Substring(0, 2)), Convert.ToInt16(strValue.Substring(3, 2)));
                
                // Same rule as Tuesday, applied to Sunday's boxes.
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
                // The PIN is stored in hashed form; only a non-empty value is passed to UnHash, so
                // an absent PIN leaves the text box blank. myPhoneOn reads the same value when it
                // unlocks the SIM.
                if (strValue.Length > 0) {
                    strSimPin = myRegistration.UnHash(strValue);
                }
                txtPIN.Text = strSimPin;


                // Check current Phone Off Until
                inValue = myRegistry.ReadDWord(regKey, "PhoneOff");
                // PhoneOff = 1 marks a timed "phone off" period written by myPhoneOffXMins; the
                // label shows PhoneOffUntil exactly as stored, including any date that follows the
                // time. Any other value clears the period through myPhoneOffUntilCancel.
                // mySetWakeUp, called at the end of form loading, later replaces this label text.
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
                // Mode 2 means discoverable and any other value means connectable; myPhoneOn
                // decodes the value the same way.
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
                // Free, Tentative and OutOfOffice are positive flags, whereas DoNotBusy is
                // negated: 1 unticks Busy.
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
                // DoNotScreenOff is negated as well, so a value of 1 unticks the screen-off
                // option.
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

                // The key is closed only on the path where it was opened.
                myRegistry.CloseKey(regKey);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by myPhoneOnThread, or from myPhoneOffOn. It powers
        /// the radio and unlocks the SIM if needed, turns Bluetooth on when the schedule asks for
        /// it, refreshes the wake-up time and the controls on the UI thread, and clears
        /// boThreadRunning last.
        /// </summary>
        private void myPhoneOn() {
            uint regKey = 0;

            // Set phone's state to FULL
            if (myLine != null) {
                try {
                    LINEEQUIPSTATE inEquipmentState;
                    LINERADIOSUPPORT inRadioSupport;
                    NativeTapi.lineGetEquipmentState(myLine.hLine, out inEquipmentState, out inRadioSupport);
                    // The enum's name is compared as text. When the radio is already at FULL, the
                    // PIN read, SIM unlock and network registration below are all skipped.
                    if (inEquipmentState.ToString() != "FULL"){
						string strPin = "";
						regKey = myRegistry.OpenKey("HKLM", stAppKey);
						if (regKey != 0){
							string strEncrypted = myRegistry.ReadString(regKey, "PIN");
							// The PIN is trimmed, so a PIN made only of spaces is treated as
							// absent; if the key cannot be opened, strPin stays empty.
							strPin = myRegistration.UnHash(strEncrypted).Trim();
							myRegistry.CloseKey(regKey);
						}
                        // The steps run in this order: the radio is set to full power, then the
                        // SIM is unlocked with the stored PIN, then automatic network registration
                        // is requested.
                        NativeTapi.lineSetEquipmentState(myLine.hLine, LINEEQUIPSTATE.FULL);
						if (strPin.Length > 0){
							IntPtr hSim;
							// The SIM handle is opened, used for a single unlock and released
							// before lineRegister runs; with no stored PIN this whole block is
							// skipped.
							SimInitialize(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out hSim);
							SimUnlockPhone(hSim, strPin, "");
							SimDeinitialize(hSim);
						}
						NativeTapi.lineRegister(myLine.hLine, LINEREGMODE.AUTOMATIC, "", LINEOPFORMAT.NONE);
                    }
                }
                catch {
                }
            }

            // Bluetooth is switched only when BluetoothSchedule is nonzero (Convert.ToBoolean
            // treats any nonzero value as true); mode 2 selects Discoverable and anything else
            // Connectable.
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

            // mySetWakeUp writes to controls and labels, so it is run on the UI thread through
            // Invoke, which waits until it finishes; myInitialiseTAPI is called directly on the
            // worker thread.
            this.Invoke(new ThreadStart(mySetWakeUp));
            myInitialiseTAPI();

            // The phone controls are refreshed only while licensed; when boMinAfter is set, the
            // window is minimised after the switch.
            if (boLicensed) {
                this.Invoke(new EventHandler(myControlsPhoneOn));
            }

            if (boMinAfter) {
                this.Invoke(new EventHandler(myMinimizer));
            }

            // Clearing the flag is the last step, so frmMain_Activated and the Bluetooth handlers
            // stay blocked until the switch has finished.
            boThreadRunning = false;
        }

        /// <summary>
        /// Runs on a worker thread. It clears boTurnPhoneOff at once, drops the radio to MINIMUM,
        /// powers Bluetooth off if the Bluetooth schedule is on, and then finishes with the same UI
        /// tail as myPhoneOn.
        /// </summary>
        private void myPhoneOff() {
            uint regKey = 0;

            boTurnPhoneOff = false;

            // Set phones state to MINIMUM
            LINEEQUIPSTATE inEquipmentState;
            LINERADIOSUPPORT inRadioSupport;
            if (myLine != null) {
                try {
                    // A radio that is already at MINIMUM is left alone; any exception from the
                    // TAPI calls is swallowed and the method goes on.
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
                // Bluetooth is powered off only when the Bluetooth schedule is on; otherwise its
                // mode is left as it was.
                if (Convert.ToBoolean(inBlu)){
					BthSetMode(RadioMode.PowerOff);
                }
                myRegistry.CloseKey(regKey);
            }

            this.Invoke(new ThreadStart(mySetWakeUp));
            myInitialiseTAPI();

            if (boLicensed) {
                this.Invoke(new EventHandler(myControlsPhoneOff));
            }

            if (boMinAfter) {
                this.Invoke(new EventHandler(myMinimizer));
            }

            boThreadRunning = false;
        }

        /// <summary>
        /// Cycles the radio: off, a three-second pause, then on. It runs on the worker thread, so
        /// the pause does not block the UI.
        /// </summary>
        private void myPhoneOffOn() {
            myPhoneOff();
            Thread.Sleep(3000);
            myPhoneOn();
        }

        /// <summary>
        /// Called on the UI thread. It sets the busy flag and greys the switches and Exit before
        /// starting the worker; Exit comes back through myControlsPhone once the worker invokes
        /// myControlsPhoneOn or myControlsPhoneOff.
        /// </summary>
        private void myPhoneOnThread() {
            boThreadRunning = true;
            myDisableControls();
            mnuToolsExit.Enabled = false;
            Thread phoneSwitcher = new Thread(new ThreadStart(myPhoneOn));
            phoneSwitcher.Start();
        }

        /// <summary>
        /// Same as myPhoneOnThread, but the worker runs myPhoneOff.
        /// </summary>
        private void myPhoneOffThread() {
            boThreadRunning = true;
            myDisableControls();
            mnuToolsExit.Enabled = false;
            Thread phoneSwitcher = new Thread(new ThreadStart(myPhoneOff));
            phoneSwitcher.Start();
        }

        /// <summary>
        /// Same as myPhoneOnThread, but the worker runs the off, pause and on cycle.
        /// </summary>
        private void myPhoneOffOnThread() {
            boThreadRunning = true;
            myDisableControls();
            mnuToolsExit.Enabled = false;
            Thread phoneSwitcher = new Thread(new ThreadStart(myPhoneOffOn));
            phoneSwitcher.Start();
        }

        /// <summary>
        /// Ends any timed "phone off" period by resetting PhoneOff and emptying PhoneOffUntil. The
        /// label reads "Updating..." until mySetWakeUp writes the next switch; nothing happens if
        /// the key cannot be opened.
        /// </summary>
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

        /// <summary>
        /// Switches the phone off on a worker thread and records that it should come back on inMins
        /// minutes from now. mySetWakeUp is called after the registry write, so the wake-up time it
        /// registers takes the new period into account.
        /// </summary>
        private void myPhoneOffXMins(int inMins) {
            uint regKey = 0;

            regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0) {
                myPhoneOffThread();
                myRegistry.WriteString(regKey, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(Convert.ToInt32(true))));
                string strCurHour;
				DateTime dteDateTime = DateTime.Now;
                // Example: at 23:50 with inMins = 30, dteDateTime becomes 00:20 on the following
                // day.
                dteDateTime = dteDateTime.AddMinutes(inMins);
                strCurHour = dteDateTime.Hour.ToString();
                // Hours and minutes are zero-padded (7 becomes "07") to keep the "HH:MM" shape
                // that mySetWakeUp cuts with Substring(0, 2) and Substring(3, 2).
                if (strCurHour.Length < 2) {
                    strCurHour = "0" + strCurHour;
                }
                string strCurMin;
                strCurMin = dteDateTime.Minute.ToString();
                if (strCurMin.Length < 2) {
                    strCurMin = "0" + strCurMin;
                }
                string strNow = strCurHour + ":" + strCurMin;
                // The until date follows the time, so that a period past midnight ends on its day.
                myRegistry.WriteString(regKey, "PhoneOffUntil", "REG_SZ", strNow + dteDateTime.ToString(" yyyy-MM-dd"));
                myRegistry.CloseKey(regKey);
                // The label shows only the time, without the date that is stored after it.
                lblSchedule.Text = "Schedule: On at " + strNow;
            }
            // Runs even when the key could not be opened, so the schedule label is refreshed
            // either way.
            mySetWakeUp();
        }

        /// <summary>
        /// Ignored while a switch is running or while the program is unlicensed. The label is set
        /// before the mode change and blanked if BthSetMode throws; the discoverable radio button
        /// decides which mode is used.
        /// </summary>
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

        /// <summary>
        /// Same guard and label handling as myBluetoothOn, fixed to Connectable.
        /// </summary>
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

        /// <summary>
        /// Same guard and label handling as myBluetoothOn, fixed to Discoverable.
        /// </summary>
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

        /// <summary>
        /// Same guard and label handling as myBluetoothOn, powering Bluetooth off.
        /// </summary>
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

        /// <summary>
        /// Rewrites the startup-folder shortcut so it launches the program with the "m" argument.
        /// The file holds the command line prefixed by its length and '#': for a path \A.exe the
        /// quoted command "\A.exe" m is 10 characters, so the file contains 10#"\A.exe" m.
        /// </summary>
        private void myEnableMinimize() {
			try {
                StringBuilder strStartupPath = new StringBuilder(260);
				SHGetSpecialFolderPath(0, strStartupPath, CSIDL_STARTUP, 0);
				string strTarget = strStartupPath.ToString() + @"\mPhoneSchedule.lnk";

                // If the shortcut does not exist, or is empty so ReadLine returns null, an
                // exception is thrown and caught, and no shortcut is created.
                StreamReader chkShortcut = new StreamReader(strTarget);
				string strTargetContent = chkShortcut.ReadLine();
				chkShortcut.Close();
				// The file is rewritten only when its first line does not already end in "m", so
				// repeated calls leave it untouched.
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

        /// <summary>
        /// Mirror of myEnableMinimize: a shortcut whose first line ends in "m" is rewritten without
        /// the argument, with its length prefix recomputed.
        /// </summary>
        private void myDisableMinimize() {
			try {
                StringBuilder strStartupPath = new StringBuilder(260);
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

        private void frmMain_Load(object sender, EventArgs e) {
            boThreadRunning = false;
            // With logging off, StreamWriter.Null is used, so later writes through swLogFile are
            // discarded without any file being opened.
            swLogFile = boLogging ? new StreamWriter(Path.Combine(Path.GetTempPath(), "mPhoneSchedule.log"), true) : StreamWriter.Null;
            swLogFile.AutoFlush = true;
            // Settings are loaded before the phone status is shown, and inNoMinimize is only known
            // after this call, which is why the shortcut step below must come later.
            myLoadRegistry();
            myDisplayPhoneStatus();
            if (inNoMinimize == 1) {
                myDisableMinimize();
            }
            else {
                myEnableMinimize();
            }
            // stAppPath must be set before mySetWakeUp, which passes it to CeRunAppAtTime as the
            // program to run.
            stAppPath = Assembly.GetExecutingAssembly().GetName().CodeBase;
            mySetWakeUp();
        }

        /// <summary>
        /// On every activation: the Disable* values grey their menu items (or tabs), then the
        /// registration or, failing that, the 15-day trial decides whether the program is licensed.
        /// Then the start argument m minimises the window once, and n or f switches the phone once
        /// licensed.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e) {
            // While a phone switch or an earlier activation is still running, this activation does
            // nothing; the flag also blocks the Bluetooth handlers during the licence check.
            if (boThreadRunning) {
                return;
            }
            boThreadRunning = true;
            boLicensed = false;
            string stTrialStart = "";
            // The trial start date is stored in hashed form under "Default" in an HKCR key. If
            // that key is missing it is created and stTrialStart stays empty, which the trial code
            // below treats as a first start.
            uint regKey = myRegistry.OpenKey("HKCR", stRegKey);
            if (regKey != 0) {
                stTrialStart = myRegistry.ReadString(regKey, "Default");
            }
            else {
                myRegistry.CreateKey("HKCR", stRegKey);
            }
            myRegistry.CloseKey(regKey);

            regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0) {
                // For each Disable* value, 1 greys its item or tab and any other value enables it;
                // the Registration string is read from the same key.
                inDisableAbout = myRegistry.ReadDWord(regKey, "DisableAbout");
                mnuHelpAbout.Enabled = inDisableAbout != 1;
                inDisableRegistration = myRegistry.ReadDWord(regKey, "DisableRegistration");
                mnuToolsRegistration.Enabled = inDisableRegistration != 1;
                inDisableExit = myRegistry.ReadDWord(regKey, "DisableExit");
                mnuToolsExit.Enabled = inDisableExit != 1;
                inDisableDefaultSettings = myRegistry.ReadDWord(regKey, "DisableDefaultSettings");
                mnuToolsDefault.Enabled = inDisableDefaultSettings != 1;
                inDisableSchedule = myRegistry.ReadDWord(regKey, "DisableSchedule");
                mnuToolsPhoneSchedule.Enabled = inDisableSchedule != 1;
                tabSchedule.Enabled = inDisableSchedule != 1;
                inDisablePhone = myRegistry.ReadDWord(regKey, "DisablePhone");
                mnuToolsPhone.Enabled = inDisablePhone != 1;
                inDisableBluetooth = myRegistry.ReadDWord(regKey, "DisableBluetooth");
                mnuToolsBluetooth.Enabled = inDisableBluetooth != 1;
                inDisableMeetings = myRegistry.ReadDWord(regKey, "DisableMeetings");
                tabMeetings.Enabled = inDisableMeetings != 1;
                inDisableOptions = myRegistry.ReadDWord(regKey, "DisableOptions");
                tabOptions.Enabled = inDisableOptions != 1;
                stRegistration = myRegistry.ReadString(regKey, "Registration");
                myRegistry.CloseKey(regKey);
            }
            // With the Bluetooth schedule off, the three Bluetooth menu items are always
            // re-enabled; with it on, they keep whatever state was set before.
            if (inBluetoothSchedule != 1) {
                mnuToolsBluetoothOn.Enabled = true;
                mnuToolsBluetoothOff.Enabled = true;
                mnuToolsBluetoothDiscoverable.Enabled = true;
            }

            if (!String.IsNullOrEmpty(stRegistration)) {
                string stDecoded = myRegistration.UnHash(stRegistration);
                // The registration counts as valid when the unhashed text starts with myApp,
                // compared without regard to case over myApp.Length characters; any further
                // characters are ignored.
                if (String.Compare(myApp, 0, stDecoded, 0, myApp.Length, true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
                    lblRegistered.Text = "This software is Registered";
                    lblRegistered.Visible = false;
                    lblDays.Visible = false;
                    boLicensed = true;
                    myDisplayPhoneStatus();
                    Timer.Enabled = true;
                }
                else {
                    lblRegistered.Text = "This software is Unregistered";
                }
            }

            // Without a valid registration, the trial decides. Example: a trial started 10 days
            // ago shows 5 days; after 15 days it shows 0 days but still counts as licensed; from
            // day 16 the switches are greyed and the timer is stopped.
            if (!boLicensed) {
                lblRegistered.Visible = true;
                lblDays.Visible = true;
                try {
                    if (stTrialStart != "") {
                        // The stored value is a short date string made in the current culture, and
                        // it is compared with today's date passed through the same short-date
                        // round trip; if the value cannot be parsed, the catch below ends the
                        // trial.
                        DateTime trialStart = Convert.ToDateTime(myRegistration.UnHash(stTrialStart));
                        TimeSpan difference = Convert.ToDateTime(DateTime.Today.ToShortDateString()).Subtract(trialStart);
                        if (difference.Days > 15) {
                            lblDays.Text = "Trial time remaining: 0 days";
                            myDisableControls();
                            Timer.Enabled = false;
                        }
                        else {
                            lblDays.Text = "Trial time remaining: " + Convert.ToString(15 - difference.Days) + " days";
                            boLicensed = true;
                            myDisplayPhoneStatus();
                            Timer.Enabled = true;
                        }
                    }
                    else {
                        // First start: the trial begins today.
                        stTrialStart = myRegistration.Hash(DateTime.Today.ToShortDateString());
                        lblDays.Text = "Trial time remaining: 15 days";
                        boLicensed = true;
                        myDisplayPhoneStatus();
                        // The hashed start date is written into the HKCR key, which the else
                        // branch near the top of this method creates when it is missing.
                        regKey = myRegistry.OpenKey("HKCR", stRegKey);
                        if (regKey != 0) {
                            myRegistry.WriteString(regKey, "Default", "REG_SZ", stTrialStart);
                            myRegistry.CloseKey(regKey);
                        }
                    }
                }
                catch {
                    // Any failure while checking the trial is treated as an expired trial; the
                    // timer is left as it was.
                    lblDays.Text = "Trial time remaining: 0 days";
                    myDisableControls();
                    boLicensed = false;
                }
            }
            // Re-runs the resize layout with null arguments after the labels may have changed
            // visibility.
            frmMain_Resize(null, null);
            // The busy flag is cleared before the start-argument actions, so the check below comes
            // down to boLicensed. Each flag is cleared after use so that a later activation does
            // not repeat it.
            boThreadRunning = false;
            if (boMinimise) {
                myMinimizer(null, null);
                boMinimise = false;
            }
            if (!boThreadRunning && boLicensed) {
                // A requested "on" takes priority over "off"; either one first cancels any timed
                // "phone off" period so that its end time is not applied later.
                if (boPhoneOn) {
                    myPhoneOffUntilCancel();
                    myPhoneOnThread();
                    boPhoneOn = false;
                }
                else if (boPhoneOff) {
                    myPhoneOffUntilCancel();
                    myPhoneOffThread();
                    boPhoneOff = false;
                }
            }
        }

        /// <summary>
        /// Shows the radio's state as TAPI reads it.
        /// </summary>
        private void myDisplayPhoneStatus() {
            // TAPI is initialised again before each read. FULL counts as on and any other state as
            // off; with no line or no licence, nothing changes.
            myInitialiseTAPI();
            if (myLine != null && boLicensed) {
                LINEEQUIPSTATE equipState;
                LINERADIOSUPPORT radioSupport;
                NativeTapi.lineGetEquipmentState(myLine.hLine, out equipState, out radioSupport);
                if (equipState == LINEEQUIPSTATE.FULL) {
                    myControlsPhoneOn(null, null);
                }
                else {
                    myControlsPhoneOff(null, null);
                }
            }
        }

        /// <summary>
        /// Uses the EventHandler signature so the workers can pass it to Invoke; it does nothing
        /// while unlicensed. boPhoneIsOn records the state that is shown.
        /// </summary>
        private void myControlsPhoneOn(object sender, EventArgs e) {
            if (boLicensed) {
                boPhoneIsOn = true;
                lblPhoneStatus.Text = "Phone On";
                myControlsPhone(true);
            }
        }

        private void myControlsPhoneOff(object sender, EventArgs e) {
            if (boLicensed) {
                boPhoneIsOn = false;
                lblPhoneStatus.Text = "Phone Off";
                myControlsPhone(false);
            }
        }

        /// <summary>
        /// What can be done with the phone on (true) or off: the switches, the menu and the picture.
        /// </summary>
        private void myControlsPhone(bool boOn) {
            // With the phone on, for example, On is greyed while Off, Off/On and Off-for are
            // enabled, and pictureBox2 replaces pictureBox1. Exit is restored according to
            // DisableExit, undoing the greying done by the *Thread methods.
            mnuToolsPhoneOn.Enabled = !boOn;
            btnPhoneOn.Enabled = !boOn;
            mnuToolsPhoneOff.Enabled = boOn;
            btnPhoneOff.Enabled = boOn;
            mnuToolsPhoneOffOn.Enabled = boOn;
            mnuToolsPhoneOffFor.Enabled = boOn;
            mnuToolsExit.Enabled = inDisableExit != 1;
            pictureBox1.Visible = !boOn;
            pictureBox2.Visible = boOn;
        }

        /// <summary>
        /// Greys every switch while one is under way, or when the trial has ended.
        /// </summary>
        private void myDisableControls() {
            // Exit is not touched here; the *Thread methods grey it separately. Bluetooth controls
            // come back through myDisplayBluetoothStatus, or through frmMain_Activated for the
            // menu items only.
            mnuToolsPhoneOn.Enabled = false;
            mnuToolsPhoneOff.Enabled = false;
            mnuToolsPhoneOffOn.Enabled = false;
            mnuToolsPhoneOffFor.Enabled = false;
            btnPhoneOn.Enabled = false;
            btnPhoneOff.Enabled = false;
            btnPhoneOffUntil.Enabled = false;
            mnuToolsBluetoothOn.Enabled = false;
            mnuToolsBluetoothOff.Enabled = false;
            mnuToolsBluetoothDiscoverable.Enabled = false;
            btnBluetoothOn.Enabled = false;
            btnBluetoothOff.Enabled = false;
            btnDiscoverable.Enabled = false;
        }

        private void myMinimizer(object sender, EventArgs e) {
            // Finds the top-level window by its title, myAppName, and minimises it; daLastMin
            // records when that happened.
            ShowWindow(FindWindow(null, myAppName), SW_MINIMIZE);
            daLastMin = DateTime.Now;
        }

        /// <summary>
        /// Shows Bluetooth's mode, and offers the switches to the other modes.
        /// </summary>
        private void myDisplayBluetoothStatus() {
            // PowerOff is the starting value in case BthGetMode leaves the mode unchanged. When
            // unlicensed, the mode is read but neither the label nor any control changes.
            RadioMode currentRadioMode = RadioMode.PowerOff;
            try {
                BthGetMode(ref currentRadioMode);
                if (boLicensed) {
                    if (currentRadioMode == RadioMode.Connectable) {
                        lblBluetooth.Text = "Bluetooth: On (Connectable)";
                    }
                    else if (currentRadioMode == RadioMode.Discoverable) {
                        lblBluetooth.Text = "Bluetooth: On (Discoverable)";
                    }
                    else {
                        lblBluetooth.Text = "Bluetooth: Off";
                    }
                    // Each switch is enabled unless it would select the current mode: when
                    // connectable, for example, On is greyed while Off and Discoverable stay
                    // enabled.
                    mnuToolsBluetoothOn.Enabled = currentRadioMode != RadioMode.Connectable;
                    btnBluetoothOn.Enabled = currentRadioMode != RadioMode.Connectable;
                    mnuToolsBluetoothOff.Enabled = currentRadioMode != RadioMode.PowerOff;
                    btnBluetoothOff.Enabled = currentRadioMode != RadioMode.PowerOff;
                    mnuToolsBluetoothDiscoverable.Enabled = currentRadioMode != RadioMode.Discoverable;
                    btnDiscoverable.Enabled = currentRadioMode != RadioMode.Discoverable;
                }
            }
            catch {
                // If the mode cannot be read, all three menu items are enabled and the label is
                // left as it was.
                mnuToolsBluetoothOn.Enabled = true;
                mnuToolsBluetoothOff.Enabled = true;
                mnuToolsBluetoothDiscoverable.Enabled = true;
            }
        }

        /// <summary>
        /// Registers the next switch with CeRunAppAtTime and shows it: the end of a 'phone off'
        /// period first, else today's next on or off time, else tomorrow's first.
        /// </summary>
        private void mySetWakeUp() {
            // The arrays start at Sunday so they can be indexed with DayOfWeek, where Sunday is 0;
            // when today is Saturday (6), tomorrow wraps round to 0.
            ReflectionIT.Windows.Forms.TimeBox[] tbxOn = { tbxSunOn, tbxMonOn, tbxTueOn, tbxWedOn, tbxThuOn, tbxFriOn, tbxSatOn };
            ReflectionIT.Windows.Forms.TimeBox[] tbxOff = { tbxSunOff, tbxMonOff, tbxTueOff, tbxWedOff, tbxThuOff, tbxFriOff, tbxSatOff };
            int inToday = (int)DateTime.Now.DayOfWeek;
            int inTomorrow = (inToday + 1) % 7;
            int inTimeOn = tbxOn[inToday].Time.TotalMinutes();
            int inTimeOff = tbxOff[inToday].Time.TotalMinutes();
            int inNextTimeOn = tbxOn[inTomorrow].Time.TotalMinutes();
            int inNextTimeOff = tbxOff[inTomorrow].Time.TotalMinutes();
            // The box times are compared with inCurrentTime, which counts minutes since midnight:
            // 14:05 gives 845.
            int inCurrentTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

            int inPhoneOff = 0;
            string stUntilTime = "";
            uint regKey = myRegistry.OpenKey("HKLM", stAppKey);
            if (regKey != 0) {
                inPhoneOff = myRegistry.ReadDWord(regKey, "PhoneOff");
                stUntilTime = myRegistry.ReadString(regKey, "PhoneOffUntil");
                myRegistry.CloseKey(regKey);
            }

            DateTime dtNext = DateTime.MinValue;
            string stWakeTime = "";
            string stWakeReason = "Reason: Scheduled";
            // A timed "phone off" period comes before the schedule. PhoneOffUntil is "HH:MM",
            // optionally followed by " yyyy-MM-dd"; Substring(6) skips the time and the space to
            // reach the date, and without a date today is used. Values shorter than five
            // characters fall through to the schedule.
            if (inPhoneOff == 1 && stUntilTime.Length >= 5) {
                dtNext = (stUntilTime.Length > 5 ? DateTime.Parse(stUntilTime.Substring(6)) : DateTime.Today).AddMinutes(Convert.ToInt16(stUntilTime.Substring(0, 2)) * 60 + Convert.ToInt16(stUntilTime.Substring(3, 2)));
                stWakeTime = "Schedule: On at ";
                stWakeReason = "Reason: Phone temporarily turned off";
            }
            else if (inCurrentTime >= inTimeOn && inCurrentTime >= inTimeOff && inNextTimeOn < inNextTimeOff) {
                dtNext = DateTime.Today.AddDays(1).AddMinutes(inNextTimeOn);
                stWakeTime = "Schedule: On tomorrow at ";
            }
            else if (inCurrentTime >= inTimeOn && inCurrentTime >= inTimeOff && inNextTimeOn > inNextTimeOff) {
                dtNext = DateTime.Today.AddDays(1).AddMinutes(inNextTimeOff);
                stWakeTime = "Schedule: Off tomorrow at ";
            }
            else if (inCurrentTime >= inTimeOn && inCurrentTime < inTimeOff) {
                dtNext = DateTime.Today.AddMinutes(inTimeOff);
                stWakeTime = "Schedule: Off at ";
            }
            else if (inCurrentTime < inTimeOn && (inCurrentTime >= inTimeOff || inTimeOn < inTimeOff)) {
                dtNext = DateTime.Today.AddMinutes(inTimeOn);
                stWakeTime = "Schedule: On at ";
            }
            else if (inCurrentTime < inTimeOn && inCurrentTime < inTimeOff && inTimeOn > inTimeOff) {
                dtNext = DateTime.Today.AddMinutes(inTimeOff);
                stWakeTime = "Schedule: Off at ";
            }

            SystemTime stWake = new SystemTime();
            // When no case matched, stWake is passed as constructed, the schedule label ends up
            // empty and the reason is blanked.
            if (dtNext != DateTime.MinValue) {
                stWake.wYear = (ushort)dtNext.Year;
                stWake.wMonth = (ushort)dtNext.Month;
                stWake.wDayOfWeek = (ushort)dtNext.DayOfWeek;
                stWake.wDay = (ushort)dtNext.Day;
                stWake.wHour = (ushort)dtNext.Hour;
                stWake.wMinute = (ushort)dtNext.Minute;
                stWakeTime += dtNext.ToShortTimeString();
            }
            else {
                stWakeReason = "";
            }
            CeRunAppAtTime(stAppPath, ref stWake);
            lblSchedule.Text = stWakeTime;
            lblReason.Text = stWakeReason;
        }

        #region ======= Schedule Events Handlers =======

        // Event handler for "Use Monday for all"
        private void chkUseMonForAllDays_CheckStateChanged(object sender, EventArgs e) {
            // Ticked: Monday's tick and times are copied to every other day, and their ticks and
            // time boxes are locked and greyed. Unticked: Tuesday to Sunday are unticked and their
            // ticks unlocked, while their time boxes keep the state they already had.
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
                // Stored negated so that it matches myLoadRegistry, where a value of 1 unticks the
                // box: ticked writes 0 and unticked writes 1.
                if (chkUseMonForAllDays.Checked) {
                    myRegistry.WriteString(regKey, "DoNotUseMonForAll", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else {
                    myRegistry.WriteString(regKey, "DoNotUseMonForAll", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }
                myRegistry.CloseKey(regKey);
            }

            // The wake-up time is worked out again because the other days' times may have just
            // been replaced with Monday's.
            mySetWakeUp();
        }

        #endregion
    }
}
