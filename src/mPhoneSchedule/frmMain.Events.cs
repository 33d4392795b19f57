/*
 * Handles the main form's events for switching the phone radio and Bluetooth and for saving
 * options. Radio actions from buttons and menu items are ignored unless boThreadRunning is false
 * and boLicensed is true. The on and off paths clear boMinAfter and call myPhoneOffUntilCancel
 * before the chosen thread method, while the timed items pass a minute count to myPhoneOffXMins.
 * Each option handler opens the application key under HKLM at stAppKey, writes one flag, closes
 * the key and keeps some flags in int fields shared with the rest of the class. frmMain_Resize
 * lays the controls out for screens under or over 240 pixels high.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using EvveRix.Tapi;

// Registry for storing configuration options
using EvveRix.Registry;
using EvveRix.Registration;

namespace mPhoneSchedule
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Receives the process and thread handles and ids from CreateProcess in
		/// mnuHelpIndex_Click; the field order follows the Win32 PROCESS_INFORMATION structure, so
		/// it must not be reordered.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
		public class ProcessInfo {
			public IntPtr hProcess;
			public IntPtr hThread;
			public int ProcessId;
			public int ThreadId;

			public ProcessInfo(){
			}
		}

		// From bthutil.h
		public enum RadioMode {
			PowerOff    = 0,
			/// <summary>
			/// Connectable and Discoverable have the same numbers, 1 and 2, that
			/// radBluetoothOn_CheckedChanged writes as BluetoothMode.
			/// </summary>
			Connectable = 1,
			Discoverable= 2
		}

		// For forcing display to kick in
		private enum VIDEO_POWER_STATE 
		{ 
			/// <summary>
			/// Only the first value is set explicitly; the rest count on from it, so StandBy is 2,
			/// Suspend is 3 and Off is 4.
			/// </summary>
			VideoPowerOn = 1, 
			VideoPowerStandBy, 
			VideoPowerSuspend, 
			VideoPowerOff 
		};

		// SystemTime type required for time display in title bar
		public struct SystemTime 
		{
			/// <summary>
			/// Eight 16-bit fields in the order of the Win32 SYSTEMTIME structure; their order and
			/// width must stay as they are for the struct to be marshalled.
			/// </summary>
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		};

		/// <summary>
		/// Every radio action below is ignored while boThreadRunning is true or boLicensed is
		/// false, so nothing is started in either state.
		/// </summary>
		private void mnuToolsPhoneOn_Click(object sender, EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				// boMinAfter is cleared and myPhoneOffUntilCancel runs before the thread method,
				// the same order that the off handlers and the two buttons use.
				boMinAfter = false;
				myPhoneOffUntilCancel();
				myPhoneOnThread();
			}
		}

		private void mnuToolsPhoneOff_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				boMinAfter = false;
				myPhoneOffUntilCancel();
				myPhoneOffThread();
			}
		}

		private void mnuToolsPhoneOffOn_Click(object sender, System.EventArgs e)
		{
			// Unlike the plain on and off handlers, this one leaves boMinAfter as it was.
			if (! boThreadRunning && boLicensed) {
				myPhoneOffUntilCancel();
				myPhoneOffOnThread();
			}
		}

		/// <summary>
		/// The fixed-minute items differ only in the count they pass to myPhoneOffXMins, and all
		/// share the same guard.
		/// </summary>
		private void mnuToolsPhoneOff5Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(5);
			}
		}

		private void mnuToolsPhoneOff10Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(10);
			}
		}

		private void mnuToolsPhoneOff15Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(15);
			}
		}

		private void mnuToolsPhoneOff30Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(30);
			}
		}

		private void mnuToolsPhoneOff45Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(45);
			}
		}

		private void mnuToolsPhoneOff60Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(60);
			}
		}

		/// <summary>
		/// Only switches to tab index 2; nothing is started here, so no guard applies.
		/// </summary>
		private void mnuToolsPhoneOffMore_Click(object sender, System.EventArgs e)
		{
			myTabControl.SelectedIndex=2;
		}

		private void radFor_CheckedChanged(object sender, EventArgs e)
		{
			// radFor and radUntil each run the same enabling logic, so whichever event fires, the
			// For spinners and labels are enabled exactly when tbxUntil is disabled and greyed
			// with the ScrollBar colour.
			if (radFor.Checked) {
				numForMins.Enabled = true;
				numForHours.Enabled = true;
				lblMins.Enabled = true;
				lblHours.Enabled = true;
				tbxUntil.Enabled = false;
				tbxUntil.BackColor = SystemColors.ScrollBar;
			} else {
				numForMins.Enabled = false;
				numForHours.Enabled = false;
				lblMins.Enabled = false;
				lblHours.Enabled = false;
				tbxUntil.Enabled = true;
				tbxUntil.BackColor = SystemColors.Window;
			}
		}

		private void radUntil_CheckedChanged(object sender, EventArgs e)
		{
			if (radUntil.Checked) {
				// Until has been pressed
				numForMins.Enabled = false;
				numForHours.Enabled = false;
				lblMins.Enabled = false;
				lblHours.Enabled = false;
				tbxUntil.Enabled = true;
				tbxUntil.BackColor = SystemColors.Window;
			} else {
				// For clicked
				numForMins.Enabled = true;
				numForHours.Enabled = true;
				lblMins.Enabled = true;
				lblHours.Enabled = true;
				tbxUntil.Enabled = false;
				tbxUntil.BackColor = SystemColors.ScrollBar;
			}
		}

		private void tbxUntil_TimeChanged(object sender, EventArgs e)
		{
			// Only the control chosen by the active radio button drives a recalculation, so
			// changes made to the inactive control are ignored.
			if (radUntil.Checked) {
				myUpdatePhoneOffFor();
			}
		}

		private void mnuToolsPhoneOff120Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(120);
			}
		}

		private void mnuToolsPhoneOff180Mins_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(180);
			}
		}

		private void numForHours_ValueChanged(object sender, EventArgs e)
		{
			// A change to either spinner recomputes the until time while For is selected; changes
			// made while Until is selected don't touch it.
			if (radFor.Checked) {
				myUpdatePhoneOffUntil();
			}
		}

		private void numForMins_ValueChanged(object sender, EventArgs e)
		{
			if (radFor.Checked) {
				myUpdatePhoneOffUntil();
			}
		}

		private void btnPhoneOff_Click(object sender, System.EventArgs e)
		{
			if (! boThreadRunning && boLicensed) {
				boMinAfter = false;
				myPhoneOffUntilCancel();
				myPhoneOffThread();
			}
		}

		private void btnPhoneOn_Click(object sender, System.EventArgs e)
		{
			if  (! boThreadRunning && boLicensed) {
				boMinAfter = false;
				myPhoneOffUntilCancel();
				myPhoneOnThread();
			}
		}


		private void btnPhoneOffUntil_Click(object sender, System.EventArgs e)
		{
			// Works in minutes since midnight and ignores seconds; for example, 14:30 chosen at
			// 13:45 gives 870 - 825 = 45 minutes, and 00:30 chosen at 23:45 the 45 minutes to
			// that time tomorrow.
			int inSetHour = tbxUntil.Time.Hours;
			int inSetMinute = tbxUntil.Time.Minutes;
			int inSetTotal = (inSetHour * 60) + inSetMinute;

			int inCurrentHour = DateTime.Now.Hour;
			int inCurrentMinute = DateTime.Now.Minute;
			int inCurrentTotal = (inCurrentHour * 60) + inCurrentMinute;

			// This is the amount of minutes between by clock and the date/time we have selected
			int inDiff = inSetTotal - inCurrentTotal;
			if (inDiff < 0) inDiff += 24 * 60;

			// Phone off the number of minutes we've calculated
			if (! boThreadRunning && boLicensed) {
				myPhoneOffXMins(inDiff);
			}

		}

		private void btnBluetoothOn_Click(object sender, System.EventArgs e)
		{
			myBluetoothConnectable();
		}

		private void btnBluetoothOff_Click(object sender, System.EventArgs e)
		{
			myBluetoothOff();
		}


		private void chkBluetoothScheduleOn_CheckStateChanged(object sender, EventArgs e)
		{
			// If the key can't be opened (handle 0), nothing changes, neither the field nor any
			// control.
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				if (chkBluetoothScheduleOn.Checked) {	
					// inBluetoothSchedule mirrors the check box for code elsewhere in the class;
					// the mode radio buttons are usable only while it is 1.
					inBluetoothSchedule = 1;
					lblBluetooth.Visible = true;
					radBluetoothOn.Enabled = true;
					radBluetoothDiscoverable.Enabled = true;

					// The flag is passed to WriteString as a one-character string whose character
					// code is the value, here 1, tagged REG_DWORD.
					myRegistry.WriteString( hKey, "BluetoothSchedule", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );

					// Write out current setting, i.e. looks what's happening elsewhere
					myDisplayBluetoothStatus();
				} else {
					inBluetoothSchedule = 0;
					lblBluetooth.Visible = false;
					radBluetoothOn.Enabled = false;
					radBluetoothDiscoverable.Enabled = false;

					myRegistry.WriteString( hKey, "BluetoothSchedule", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );

					// With the schedule off, every manual Bluetooth menu item and button is
					// re-enabled and the status text is cleared.
					lblBluetooth.Text = "";
					mnuToolsBluetoothOn.Enabled = true;
					mnuToolsBluetoothOff.Enabled = true;
					mnuToolsBluetoothDiscoverable.Enabled = true;
					btnBluetoothOn.Enabled = true;
					btnBluetoothOff.Enabled = true;
					btnDiscoverable.Enabled = true;
				}

				myRegistry.CloseKey( hKey );
			}	
		}

		private void radBluetoothOn_CheckedChanged(object sender, EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			// Writes BluetoothMode 1 when radBluetoothOn is checked and 2 otherwise, so the stored
			// mode follows this button's state whichever radio button raised the change.
			if (radBluetoothOn.Checked) {
				if (hKey != 0) {
					myRegistry.WriteString(hKey, "BluetoothMode", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
					myRegistry.CloseKey( hKey );
				}
			} else {
				if (hKey != 0) {
					myRegistry.WriteString(hKey, "BluetoothMode", "REG_DWORD", Convert.ToString(Convert.ToChar(2)));
					myRegistry.CloseKey( hKey );
				}
			}
		}

		private void radBluetoothDiscoverable_CheckedChanged(object sender, EventArgs e)
		{
			// Delegates so that both radio buttons share one writer; that writer never reads its
			// sender or arguments, so null is passed.
			radBluetoothOn_CheckedChanged(null, null);
		}
		
		private void mnuToolsBluetoothMore_Click(object sender, System.EventArgs e)
		{
			myTabControl.SelectedIndex=3;
		}

		private void mnuToolsBluetoothOn_Click(object sender, System.EventArgs e)
		{
			myBluetoothConnectable();
		}

		private void mnuToolsBluetoothOff_Click(object sender, System.EventArgs e)
		{
			myBluetoothOff();
		}


		private void mnuToolsBluetoothDiscoverable_Click(object sender, System.EventArgs e)
		{
			myBluetoothDiscoverable();
		}

		private void btnDiscoverable_Click(object sender, System.EventArgs e)
		{
			myBluetoothDiscoverable();
		}

		private void mnuHelpIndex_Click(object sender, System.EventArgs e)
		{
			ProcessInfo pi = new ProcessInfo();
			// Starts the device help viewer at the main_contents anchor of the application's help
			// page.
			CreateProcess(@"\windows\peghelp.exe", @"\windows\phoneschedule.htm#main_contents", pi);
		}


		/// <summary>
		/// Starts a process with default attributes; true when it started.
		/// </summary>
		public static bool CreateProcess(string ExeName, string CmdLine, ProcessInfo pi)
		{
			if (pi == null)
				pi = new ProcessInfo();
			byte[] si = new byte[128];
			return (CreateProcess(ExeName, CmdLine, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, si, pi) != 0);
		}

		private void mnuToolsExit_Click(object sender, System.EventArgs e)
		{
			if (myLine != null) {
				try {
					myLine.Dispose();
					myLine = null;
				}
				catch {
				}
			}
			if (myTapi != null) {
				myTapi.Shutdown();
				myTapi = null;
			}
			CeRunAppAtTimeCancel(stAppPath, null);
			myNotifyIcon.Remove();
			swLogFile.Close();
			boExit = true;
			System.Windows.Forms.Application.Exit();
		}

		private void mnuToolsRegistration_Click(object sender, System.EventArgs e)
		{
			Form frmRegistrationForm = new frmRegistration();
			frmRegistrationForm.Show();
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			Form frmAboutForm = new frmAbout();
			frmAboutForm.Show();
		}

		private void myNotifyIcon_Click(object sender, System.EventArgs e)
		{
			Visible = true;
			SetForegroundWindow(FindWindow(null, myAppName));
		}

		/// <summary>
		/// With 'For' chosen, the until time follows from now plus the hours and minutes.
		/// </summary>
		private void myUpdatePhoneOffUntil()
		{
			if (radFor.Checked) {
				int inMins = (int)numForHours.Value * 60 + (int)numForMins.Value;
				tbxUntil.Time = new ReflectionIT.Time((DateTime.Now.Hour * 60 + DateTime.Now.Minute + inMins) % (24 * 60));
				btnPhoneOffUntil.Text = "Off Until " + tbxUntil.Time.ToString();
				btnPhoneOffUntil.Enabled = inMins > 0 && boPhoneIsOn;
			}
		}

		/// <summary>
		/// With 'Until' chosen, the hours and minutes follow from now to the until time.
		/// </summary>
		private void myUpdatePhoneOffFor()
		{
			if (radUntil.Checked) {
				int inMins = tbxUntil.Time.TotalMinutes() - (DateTime.Now.Hour * 60 + DateTime.Now.Minute);
				if (inMins < 0) inMins += 24 * 60;
				numForHours.Value = inMins / 60;
				numForMins.Value = inMins % 60;
				btnPhoneOffUntil.Text = "Off Until " + tbxUntil.Time.ToString();
				btnPhoneOffUntil.Enabled = inMins > 0 && boPhoneIsOn;
			}
		}

		private void chkFree_CheckStateChanged(object sender, System.EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				if (chkFree.Checked) {	
					inFree = 1;
					myRegistry.WriteString( hKey, "Free", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				} else {
					inFree = 0;
					myRegistry.WriteString( hKey, "Free", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}

				myRegistry.CloseKey( hKey );
			}	
		}
		private void chkScreenOff_CheckStateChanged(object sender, EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				// The stored flag is inverted: checking chkScreenOff writes DoNotScreenOff 0, and
				// clearing it writes 1.
				if (chkScreenOff.Checked) {	
					myRegistry.WriteString( hKey, "DoNotScreenOff", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}
				else {
					myRegistry.WriteString( hKey, "DoNotScreenOff", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}

		private void chkTentative_CheckStateChanged(object sender, System.EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				if (chkTentative.Checked) {	
					// inTentative keeps the in-memory copy in step with the registry value
					// Tentative.
					inTentative = 1;
					myRegistry.WriteString( hKey, "Tentative", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				} else {
					inTentative = 0;
					myRegistry.WriteString( hKey, "Tentative", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}


		private void chkBusy_CheckStateChanged(object sender, EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				// This flag is also inverted: a checked chkBusy stores DoNotBusy 0 and sets
				// inDoNotBusy to 0.
				if (chkBusy.Checked) {	
					inDoNotBusy = 0;
					myRegistry.WriteString( hKey, "DoNotBusy", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				} else {
					inDoNotBusy = 1;
					myRegistry.WriteString( hKey, "DoNotBusy", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}

		private void chkOutOfOffice_CheckStateChanged(object sender, EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				if (chkOutOfOffice.Checked) {	
					// inOutOfOffice and the OutOfOffice value always hold the same 0 or 1.
					inOutOfOffice = 1;
					myRegistry.WriteString( hKey, "OutOfOffice", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				} else {
					inOutOfOffice = 0;
					myRegistry.WriteString( hKey, "OutOfOffice", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}

		private void chkDisableAudio_CheckStateChanged(object sender, System.EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				// DisableAudio has no field copy here; only the registry value records it.
				if (chkDisableAudio.Checked) {	
					myRegistry.WriteString( hKey, "DisableAudio", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				}
				else {
					myRegistry.WriteString( hKey, "DisableAudio", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}

		private void chkAllowClose_CheckStateChanged(object sender, System.EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				// AllowClose is stored straight from the check box, 1 when it is checked.
				if (chkAllowClose.Checked) {	
					myRegistry.WriteString( hKey, "AllowClose", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				}
				else {
					myRegistry.WriteString( hKey, "AllowClose", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}

		private void chkMinimize_CheckStateChanged(object sender, System.EventArgs e)
		{
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				// This flag is inverted like DoNotScreenOff: a checked chkMinimize stores
				// NoMinimize 0.
				if (chkMinimize.Checked) {	
					myRegistry.WriteString( hKey, "NoMinimize", "REG_DWORD", Convert.ToString(Convert.ToChar(0)) );
				}
				else {
					myRegistry.WriteString( hKey, "NoMinimize", "REG_DWORD", Convert.ToString(Convert.ToChar(1)) );
				}

				myRegistry.CloseKey( hKey );
			}
		}

		private void mnuToolsPhoneSchedule_Click(object sender, System.EventArgs e)
		{
			// Tab index 1; indexes 2 and 3 are opened by the phone-off and Bluetooth More items.
			myTabControl.SelectedIndex = 1;
		}

		private void txtPIN_TextChanged(object sender, System.EventArgs e)
		{      
			// Runs on every edit, so the registry holds the hash of the whole current text; the
			// plain PIN is never written.
			uint hKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (hKey != 0) {
				string stPIN = txtPIN.Text;
				string stHash = myRegistration.Hash( stPIN );
				myRegistry.WriteString( hKey, "PIN", "REG_SZ", stHash );
				myRegistry.CloseKey( hKey );
			}
		}
		
		// Methods to display or hide the input panel
		private void popInputPanel(object sender, System.EventArgs e)
		{
			// Both helpers match the EventHandler signature, so they can be attached to any
			// control event; they only toggle the soft keyboard.
			myInputPanel.Enabled = true;
		}

		private void hideInputPanel(object sender, System.EventArgs e)
		{
			myInputPanel.Enabled = false;
		}

		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			// Adjust the tabs to the size of the form
			myTabControl.Size = new Size(ClientRectangle.Width, ClientRectangle.Height);

			// Move all Bits to the edges of the form
			pictureBox1.Left = ClientRectangle.Width - 320;
			// Both pictures sit with their left edge 320 pixels left of the client's right edge;
			// at a client width of 240 that gives -80.
			pictureBox2.Left = ClientRectangle.Width - 320;

			// Stretch out the options boxes
			panelButtonsUpperLine.Width = ClientRectangle.Width;
			// Widths are set before the height branch, which only changes vertical positions and
			// heights.
			panelButtons.Width = ClientRectangle.Width;
			panelButtonsLowerLine.Width = ClientRectangle.Width;
			panelSchedule.Width = ClientRectangle.Width;
			panelPhoneOptions.Width = ClientRectangle.Width;
			panelBluetoothOptions.Width = ClientRectangle.Width;
			panelMeetingOptions.Width = ClientRectangle.Width;
			panelAdvancedOptions.Width = ClientRectangle.Width;

			// Below 240 pixels high the compact layout is used; the tall layout further down
			// ignores whether lblRegistered is visible.
			if ( ClientRectangle.Height < 240 ) {
				if (lblRegistered.Visible == true) {
					// Registered Lines are being shown					
					// This is a blank line above the Bits
					pictureBox1.Height = 47;
					pictureBox2.Height = 47;

					// The line just before the buttons
					panelButtonsUpperLine.Location = new Point( 0, 47);

					// The panel just after the buttons
					panelButtons.Location = new Point( 0, 48);

					// The line just after the buttons
					panelButtonsLowerLine.Location = new Point( 0, 72);

					// Label for when Phone will be off schedule until number
					lblSchedule.Location = new Point( 4, 80 );

					// Label for when Phone will be off schedule because of reason
					lblReason.Location = new Point( 4, 96 );

					// Label for bluetooth status
					lblBluetooth.Location = new Point( 4, 112 );

					// Label for registered name and email
					lblRegistered.Location = new Point( 4, 128 );

					// Label for scheduled visible date
					lblDays.Location = new Point( 4, 144 );
				}
				else {
					// Registered Lines are NOT being shown					
					// This is a blank line above the Bits
					pictureBox1.Height = 79;
					// Without the registered line the pictures grow by 32 pixels, and every
					// control below them moves down by the same 32.
					pictureBox2.Height = 79;

					// The line just before the buttons
					panelButtonsUpperLine.Location = new Point( 0, 79);

					// The panel just after the buttons
					panelButtons.Location = new Point( 0, 80);

					// The line just after the buttons
					panelButtonsLowerLine.Location = new Point( 0, 104);

					// Label for when Phone will be off schedule until number
					lblSchedule.Location = new Point( 4, 112 );

					// Label for when Phone will be off schedule because of reason
					lblReason.Location = new Point( 4, 128 );
		
					// Label for bluetooth status
					lblBluetooth.Location = new Point( 4, 144 );
		
					// Label for registered name and email
					lblRegistered.Location = new Point( 4, 160 );

					// Label for scheduled visible date
					lblDays.Location = new Point( 4, 176 );
				}
				// Lets try to get everything showing at once
				// Move up the whole scheduling box
				panelScheduleBox.Top = 1;

				// Move up and shrink the other boxes
				chkUseMonForAllDays.Top = 0;
				// The short caption goes with the 80-pixel width; the tall layout restores width
				// 144 and the full caption.
				chkUseMonForAllDays.Width = 80;
				chkUseMonForAllDays.Text = "Mon all days";
			}
			else {
				// This is a blank line above the Bits                
				pictureBox1.Height = 93;
				// In the tall layout the labels start ten pixels under the lower line, at 128, and
				// a gap is left between lblBluetooth at 160 and lblRegistered at 204.
				pictureBox2.Height = 93;

				// The line just before the buttons
				panelButtonsUpperLine.Location = new Point( 0, 93);

				// The panel just after the buttons
				panelButtons.Location = new Point( 0, 94);

				// The line just after the buttons
				panelButtonsLowerLine.Location = new Point( 0, 118);

				// Label for when Phone will be off schedule until number
				lblSchedule.Location = new Point( 4, 128 );

				// Label for when Phone will be off schedule because of reason
				lblReason.Location = new Point( 4, 144 );
		
				// Label for bluetooth status
				lblBluetooth.Location = new Point( 4, 160 );
		
				// Label for registered name and email
				lblRegistered.Location = new Point( 4, 204 );

				// Label for scheduled visible date
				lblDays.Location = new Point( 4, 220 );

				// Lets try to get everything showing at once
				// Move up the whole scheduling box
				panelScheduleBox.Top = 25;

				// Move up and shrink the other boxes
				chkUseMonForAllDays.Top = 164;
				chkUseMonForAllDays.Width = 144;
				chkUseMonForAllDays.Text = "Use Monday for all days";
			}
		}

		private void myTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any tab other than index 2, the one mnuToolsPhoneOffMore opens, hides the soft
			// keyboard; selecting index 2 leaves it as it was.
			if (myTabControl.SelectedIndex != 2) {
				// Hide the Soft Keyboard
				myInputPanel.Enabled = false;
			}
		}
	}
}
