using System;
using System.IO;
using System.Resources;
using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace mPhoneSchedule {
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form {
		private const string myApp = "PhoneSch2";
		private const string myAppName = "Phone Schedule";

		private const string stAppKey = @"\Software\EvveRix.co.uk\mPhoneSch";
		private const string stRegKey = @"\CLSID\{A235895F-F653-4b96-B045-2F7D9061686F}\InprocServer32";

		private const int folderCalendarConst = 9;

        /// <summary>
        /// Defines the KernelIoControl() code to disable the Power Management functions on Windows CE
        /// </summary>
        public const Int32 SETPOWERMANAGEMENT = 0x1803; //6147

#region Start Up Folder constants

		/// <summary>
		/// For My Power Settings
		/// </summary>
		public const Int32 QUERYESCSUPPORT = 0x00000008; //  querying for escape support

		/// <summary>
		/// This constant retrieves system programs folder.
		/// </summary>
		public const uint CSIDL_PROGRAMS = 2;

		/// <summary>
		/// This constant retrieves My Documents folder.
		/// </summary>
		public const uint CSIDL_PERSONAL = 5;
				
		/// <summary>
		/// This constant retrieves Favorites folder.
		/// </summary>
		public const uint CSIDL_FAVOURITES = 6;

		/// <summary>
		/// This constant retrieves Startup folder.
		/// </summary>
		public const uint CSIDL_STARTUP = 7;

		/// <summary>
		/// This constant retrieves Recent Documents folder.
		/// </summary>
		public const uint CSIDL_RECENT = 8;

		/// <summary>
		/// This constant retrieves Startmenu folder.
		/// </summary>
		public const uint CSIDL_STARTMENU = 11;

		/// <summary>
		/// This constant retrieves Desktop folder.
		/// </summary>
		public const uint CSIDL_DESKTOPDIRECTORY = 16;

		/// <summary>
		/// This constant retrieves Fonts folder.
		/// </summary>
		public const uint CSIDL_FONTS = 20;

		/// <summary>
		/// This constant retrieves Application Data folder.
		/// </summary>
		public const uint CSIDL_APPLICATIONDATA = 26;

		/// <summary>
		/// This constant retrieves Windows folder.
		/// </summary>
		public const uint CSIDL_WINDOWS = 36;

		/// <summary>
		/// This constant retrieves Programs Files folder.
		/// </summary>
		public const uint CSIDL_PROGRAMFILES = 38;

#endregion

#region showWindow constants
		/// <summary>
		/// Minimises the window
		/// </summary>
		public const int SW_MINIMIZE = 6;
#endregion

		private string stAppPath;

        /// <summary>
        /// Create a log file StreamWriter object
        /// </summary>
        public StreamWriter swLogFile;

        EvveRix.NotifyIcon.NotifyIcon myNotifyIcon;
        private EvveRix.Registration.Registration myRegistration;
        private EvveRix.Registry.Registry myRegistry;

        private string  stRegistration;
        private bool boThreadRunning;
        private bool boLicensed;
        private int inOnHour;
        private int inOnMin;
        private int inOffHour;
        private int inOffMin;
        private int inNoMinimize;
        private int inBluetoothSchedule;
        private int inDisableAbout;
        private int inDisableExit;
        private int inDisableRegistration;
        private int inDisableDefaultSettings;
        private int inDisableSchedule;
        private int inDisablePhone;
        private int inDisableBluetooth;
        private int inDisableMeetings;
        private int inDisableOptions;
        private DateTime daLastMin;
        private int inFree;
        private int inTentative;
        private int inDoNotBusy;
        private int inOutOfOffice;
        private System.Windows.Forms.MenuItem menuItem4;
        internal System.Windows.Forms.Timer Timer;
        private System.Windows.Forms.MenuItem mnuTools;
        private System.Windows.Forms.MenuItem mnuToolsRegistration;
        private System.Windows.Forms.MenuItem mnuToolsExit;
        private System.Windows.Forms.MenuItem mnuHelp;
        private System.Windows.Forms.MenuItem mnuHelpAbout;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOn;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff;
        private System.Windows.Forms.MenuItem mnuToolsDefault;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOffOn;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff5Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff10Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff15Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff30Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff45Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff60Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOffFor;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOffMore;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff120Mins;
        private System.Windows.Forms.MenuItem mnuToolsPhoneOff180Mins;
        private System.Windows.Forms.MenuItem mnuToolsBluetooth;
        private System.Windows.Forms.MenuItem mnuToolsBluetoothOn;
        private System.Windows.Forms.MenuItem mnuToolsBluetoothOff;
        private System.Windows.Forms.MenuItem mnuToolsBluetoothMore;
        private System.Windows.Forms.MenuItem mnuToolsBluetoothDiscoverable;
        private System.Windows.Forms.MenuItem mnuHelpIndex;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem mnuToolsPhone;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem mnuToolsPhoneSchedule;
        private InputPanel myInputPanel;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.Label lblBluetooth;
        private System.Windows.Forms.Label lblReason;
        private System.Windows.Forms.Panel panelLblSync;
        private System.Windows.Forms.Label lblPhoneStatus;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblSchedule;
        private System.Windows.Forms.TabPage tabSchedule;
        private System.Windows.Forms.Panel panelSchedule;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPhone;
        private System.Windows.Forms.TextBox txtPIN;
        internal System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panelPhoneOptions;
        internal System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnPhoneOffUntil;
        private System.Windows.Forms.NumericUpDown numForMins;
        private ReflectionIT.Windows.Forms.TimeBox tbxUntil;
        private System.Windows.Forms.Label lblHours;
        private System.Windows.Forms.Label lblMins;
        private System.Windows.Forms.NumericUpDown numForHours;
        private System.Windows.Forms.RadioButton radUntil;
        private System.Windows.Forms.RadioButton radFor;
        private System.Windows.Forms.TabPage tabBluetooth;
        private System.Windows.Forms.Panel panelBluetoothOptions;
        private System.Windows.Forms.Button btnDiscoverable;
        private System.Windows.Forms.RadioButton radBluetoothDiscoverable;
        private System.Windows.Forms.RadioButton radBluetoothOn;
        private System.Windows.Forms.CheckBox chkBluetoothScheduleOn;
        private System.Windows.Forms.Button btnBluetoothOn;
        private System.Windows.Forms.Button btnBluetoothOff;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabMeetings;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkOutOfOffice;
        private System.Windows.Forms.CheckBox chkBusy;
        private System.Windows.Forms.CheckBox chkTentative;
        private System.Windows.Forms.CheckBox chkFree;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panelMeetingOptions;
        private System.Windows.Forms.TabPage tabOptions;
        private System.Windows.Forms.CheckBox chkScreenOff;
        private System.Windows.Forms.Panel panelAdvancedOptions;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkDisableAudio;
        private System.Windows.Forms.CheckBox chkMinimize;
        private System.Windows.Forms.CheckBox chkAllowClose;
        private System.Windows.Forms.Panel panelButtonsLowerLine;
        private System.Windows.Forms.Panel panelButtons;
        private TabControl myTabControl;
        private System.Windows.Forms.Panel panelButtonsUpperLine;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblRegistered;
        private System.Windows.Forms.Button btnPhoneOn;
        private System.Windows.Forms.Button btnPhoneOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxSunOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxSunOn;
        private ReflectionIT.Windows.Forms.TimeBox tbxSatOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxSatOn;
        private ReflectionIT.Windows.Forms.TimeBox tbxFriOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxFriOn;
        private ReflectionIT.Windows.Forms.TimeBox tbxThuOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxThuOn;
        private ReflectionIT.Windows.Forms.TimeBox tbxWedOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxWedOn;
        private ReflectionIT.Windows.Forms.TimeBox tbxTueOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxTueOn;
        private ReflectionIT.Windows.Forms.TimeBox tbxMonOff;
        private ReflectionIT.Windows.Forms.TimeBox tbxMonOn;
        private System.Windows.Forms.CheckBox chkUseMonForAllDays;
        private System.Windows.Forms.CheckBox chkSun;
        private System.Windows.Forms.CheckBox chkSat;
        private System.Windows.Forms.CheckBox chkFri;
        private System.Windows.Forms.CheckBox chkThu;
        private System.Windows.Forms.CheckBox chkWed;
        private System.Windows.Forms.CheckBox chkTue;
        private System.Windows.Forms.Label lblPhoneOff;
        private System.Windows.Forms.Label lblPhoneOn;
        private System.Windows.Forms.CheckBox chkMon;
        private Panel panelScheduleBox;

#region DIMMABLE SCREEN for LG APac 320240 driver
        /// <summary>
		/// Retrieves a device context (DC) for the client area of a specified window or for the entire screen. 
		/// You can use the returned handle in subsequent GDI functions to draw in the DC.
		/// </summary>
		/// <param name="hWnd">[in] Handle to the window whose DC is to be retrieved. 
		/// If this value is NULL, GetDC retrieves the DC for the entire screen.</param>
		/// <returns>If the function succeeds, the return value is the handle to the DC for the specified window's client area.</returns>
		[DllImport("coredll", EntryPoint="GetDC")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		/// <summary>
		/// Releases a device context (DC), freeing it for use by other applications. The effect of the ReleaseDC function depends on the type of DC. It frees only common and window DCs. 
		/// It has no effect on class or private DCs.
		/// </summary>
		/// <param name="hWnd">[in] Handle to the window whose DC is to be released.</param>
		/// <param name="hDC">[in] Handle to the DC to be released.</param>
		[DllImport("coredll", EntryPoint="ReleaseDC")]
		private static extern void ReleaseDC(IntPtr hWnd, IntPtr hDC);


		/// <summary>
		/// Enables applications to access calls not directly represented in the Graphics Device Interface (GDI). 
		/// The application specifies characteristics in an input buffer. A device that supports the call fills characteristics of the call.
		/// </summary>
		/// <param name="hDC">[in] Handle to the device context used for the escape.</param>
		/// <param name="Esc">[in] Specifies the escape function to be performed.</param>
		/// <param name="cbInData">[in] Number of bytes of data pointed to by the lpInData parameter.</param>
		/// <param name="InData">[in] Pointer to the input structure required for the escape.</param>
		/// <param name="cbOutData">[in] Number of bytes of data pointed to by the lpOutData parameter.</param>
		/// <param name="OutData">[out] Pointer to the structure that receives output from this escape.</param>
		/// <returns>If the escape is not implemented, returns 0.<br />
		/// Otherwise, returns a nonzero number or one of the error codes.</returns>
		[DllImport("coredll", EntryPoint="ExtEscape")]
		private static extern IntPtr ExtEscape(IntPtr hDC, Int32 Esc, Int32 cbInData, Int32[] InData, Int32 cbOutData, IntPtr OutData);

		/// <summary>
		/// Enables applications to access calls not directly represented in the Graphics Device Interface (GDI). 
		/// The application specifies characteristics in an input buffer. A device that supports the call fills characteristics of the call.
		/// </summary>
		/// <param name="hDC">[in] Handle to the device context used for the escape.</param>
		/// <param name="Esc">[in] Specifies the escape function to be performed.</param>
		/// <param name="cbInData">[in] Number of bytes of data pointed to by the lpInData parameter.</param>
		/// <param name="InData">[in] Pointer to the input structure required for the escape.</param>
		/// <param name="cbOutData">[in] Number of bytes of data pointed to by the lpOutData parameter.</param>
		/// <param name="OutData">[out] Pointer to the structure that receives output from this escape.</param>
		/// <returns>If the escape is not implemented, returns 0.<br />
		/// Otherwise, returns a nonzero number or one of the error codes.</returns>
		[DllImport("coredll", EntryPoint="ExtEscape")]
		private static extern IntPtr ExtEscape(IntPtr hDC, Int32 Esc, Int32 cbInData, ref Int32 InData, Int32 cbOutData, IntPtr OutData); 
#endregion

		//
		// Win32 API calls
		//
		[DllImport("CoreDll.DLL", EntryPoint="CreateProcess", SetLastError=true)]
		private extern static int CreateProcess(String imageName, String cmdLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpszCurrentDir, byte[] si, ProcessInfo pi);
		
		[DllImport("CoreDll.dll", EntryPoint="GetLastError")]
		private extern static int GetLastError();

		[DllImport("CoreDll.dll", EntryPoint="WaitForSingleObject")]
		private extern static int WaitForSingleObject(IntPtr Handle, int Wait);
		

		/// <summary>
		/// Plays a sound.
		/// </summary>
		/// <param name="szSound">[in] Pointer to a null-terminated string that specifies the sound to play. This parameter can be a file name, an HMODULE handle, pointing to a module containing the desired resource, or a pointer to the sound memory file.</param>
		/// <param name="hMod">[in] Handle of sound to be played, if not playing from a file.</param>
		/// <param name="flags">[in] Specifies how the sound is played.</param>
		/// <returns>If the function succeeds, the return value is TRUE. If the function fails, the return value is FALSE.</returns>
		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)]
		private extern static int WCE_PlaySound(string szSound, IntPtr hMod, int flags);

		/// <summary>
		/// Plays a sound.
		/// </summary>
		/// <param name="szSound">[in] Pointer to a null-terminated string that specifies the sound to play. This parameter can be a file name, an HMODULE handle, pointing to a module containing the desired resource, or a pointer to the sound memory file.</param>
		/// <param name="hMod">[in] Handle of sound to be played, if not playing from a file.</param>
		/// <param name="flags">[in] Specifies how the sound is played.</param>
		/// <returns>If the function succeeds, the return value is TRUE. If the function fails, the return value is FALSE.</returns>
		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)]
		private extern static int WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);
		

		/// <summary>
		/// This function is used to set the Bluetooth radio state.
		/// </summary>
		/// <param name="dwMode">I</param>
		[DllImport("BthUtil.dll", EntryPoint="BthSetMode")]
		private extern static int BthSetMode(RadioMode dwMode);

		/// <summary>
		/// This function is used to get the current Bluetooth radio state.
		/// </summary>
		/// <param name="dwMode">O</param>
		[DllImport("BthUtil.dll", EntryPoint="BthGetMode")]
		private extern static int BthGetMode(ref RadioMode dwMode);
		

		[DllImport("cellcore.dll", EntryPoint="SimInitialize")]
		private extern static IntPtr SimInitialize(IntPtr dwFlags, IntPtr lpfnCallBack, IntPtr dwParam, out IntPtr lphSim);

		[DllImport("cellcore.dll", EntryPoint="SimDeinitialize")]
		private extern static IntPtr SimDeinitialize(IntPtr hSim);

		[DllImport("cellcore.dll", EntryPoint="SimUnlockPhone")]
		private extern static IntPtr SimUnlockPhone(IntPtr hSim, string stPassword, string stNewPin);


        [DllImport("coredll", EntryPoint = "CeRunAppAtTime", SetLastError = true)]
        static extern bool CeRunAppAtTime(string pwszAppName, ref SystemTime lpSystemTime);

        //
        // The function overload to cancel a scheduled notification.
        //
        [DllImport("coredll", EntryPoint = "CeRunAppAtTime", SetLastError = true)]
        static extern bool CeRunAppAtTimeCancel(string pwszAppName, byte[] lpTime);

        /// <summary>
        /// Exposed the FindWindow function
        /// </summary>
        [DllImport("coredll.dll", EntryPoint="FindWindow")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);


		/// <summary>
		/// Exposed the ShowWindow function
		/// </summary>
		[DllImport("CoreDll", EntryPoint="ShowWindow")]
		public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

        /// <summary>
        /// The SetForegroundWindow function puts the thread that created the 
        /// specified window into the foreground and activates the window.
        /// Keyboard input is directed to the window, and various visual cues 
        /// are changed for the user.
        /// </summary>
        /// <param name="hWnd">handle of the window that should be 
        /// activated and brought to the foreground</param>
        [System.Runtime.InteropServices.DllImport("coredll.dll")]
        internal extern static int SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// This constant retrieves a path to a special system folder specified by the folder index.
		/// </summary>
		/// <param name="hwndOwner">[in] Reserved, must be set to 0.</param>
		/// <param name="lpszPath">[out] A string buffer retrieving path of folder on return.</param>
		/// <param name="nFolder">[in] A folder index, which can be one of the predefined folder values.</param>
		/// <param name="fCreate">[in] Determines if the folder should be created. Set to TRUE to create the folder or FALSE to do nothing if the folder does not exist.</param>
		/// <returns>If the function succeeds, the return value is TRUE. If the function fails, the return value is FALSE.</returns>
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int SHGetSpecialFolderPath(
			int			hwndOwner,
			System.Text.StringBuilder lpszPath,
			uint		nFolder,
			int			fCreate
			);

		private System.Windows.Forms.MainMenu mainMenu1;

		public frmMain(string[] stArgArray) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if(stArgArray.Length > 0) {
				for(int i=0;i<=stArgArray.Length-1;i++) {
					if(stArgArray[i]=="m") {boMinimise=true;}
					else if(stArgArray[i]=="n") {boPhoneOn=true;}
					else if(stArgArray[i]=="f") {boPhoneOff=true;}
					else if(stArgArray[i]=="x") {boExit=true;}
					else if(stArgArray[i]=="l") {boLogging=true;}
				}
			}
            myNotifyIcon = new EvveRix.NotifyIcon.NotifyIcon();
			myRegistry = new EvveRix.Registry.Registry();
			myRegistration = new EvveRix.Registration.Registration();
			myNotifyIcon.Click += new EventHandler(myNotifyIcon_Click);
		}
		

		/// <summary>
		/// One instance: a running one is brought forward instead.
		/// </summary>
		static void Main(string[] stArgArray) {
			IntPtr hwnd = FindWindow(null, myAppName);
			if (hwnd == IntPtr.Zero) {
				Application.Run(new frmMain(stArgArray));
			}
			else {
				SetForegroundWindow(hwnd);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}

        #region variables
        private bool boMinimise = false, boExit = false, boPhoneOn = false;
        private bool boPhoneOff = false, boLogging = false, boPhoneIsOn = false, boPhoneIsConnected = false;
        private bool boMediaMode = false, boTurnPhoneOff = false, boMinAfter = false;
        #endregion variables


        #region Cellular API functions
        
		#region TAPI-based cellular APIs


		private EvveRix.Tapi.Tapi myTapi = null;
		private EvveRix.Tapi.Line myLine = null;

		/// <summary>
		/// Line messages, on the TAPI thread: calls blank the screen while connected, a scheduled
		/// off waits for the call's end, and the radio's reports update the controls and sound.
		/// </summary>
		void tapi_LineMessage(EvveRix.Tapi.LINEMESSAGE msg) {
			string stMsg = msg.ToString();
			swLogFile.WriteLine(DateTime.Now.ToString() + " " + stMsg);
			if (stMsg == "LINE_APPNEWCALL") {
				boMediaMode = false;
				boPhoneIsConnected = false;
			}
			if (stMsg == "LINE_CALLINFO:MEDIAMODE") {
				boMediaMode = true;
			}
			if (stMsg == "LINE_CALLSTATE:CONNECTED") {
				uint regKey = myRegistry.OpenKey("HKLM", stAppKey);
				if (regKey != 0) {
					if (myRegistry.ReadDWord(regKey, "DoNotScreenOff") == 0 && boMediaMode) {
						boPhoneIsConnected = true;
						this.Invoke(new EventHandler(myScreenOff));
					}
					myRegistry.CloseKey(regKey);
				}
				myInitialiseTAPI();
			}
			if (stMsg.StartsWith("LINE_CALLSTATE:DISCONNECTED")) {
				uint regKey = myRegistry.OpenKey("HKLM", stAppKey);
				if (regKey != 0) {
					if (myRegistry.ReadDWord(regKey, "DoNotScreenOff") == 0 && boMediaMode) {
						boPhoneIsConnected = false;
						this.Invoke(new EventHandler(myScreenOn));
					}
					myRegistry.CloseKey(regKey);
				}
				myInitialiseTAPI();
				if (boTurnPhoneOff) {
					this.Invoke(new ThreadStart(myPhoneOffThread));
				}
			}
			if (stMsg == "devspec:LINE_EQUIPSTATECHANGE:FULL") {
				this.Invoke(new EventHandler(myControlsPhoneOn));
				mySound("phoneon.wav");
			}
			else if (stMsg == "devspec:LINE_EQUIPSTATECHANGE:MINIMUM") {
				this.Invoke(new EventHandler(myControlsPhoneOff));
				mySound("phoneoff.wav");
			}
		}

		/// <summary>
		/// Starts TAPI anew and opens the line named "Cellular Line".
		/// </summary>
		private void myInitialiseTAPI() {
			if (myTapi != null) {
				try {
					myTapi.Shutdown();
				}
				catch {
				}
			}
			myTapi = new EvveRix.Tapi.Tapi();
			try {
				myTapi.Initialize();
				myTapi.LineMessage += new EvveRix.Tapi.Tapi.MessageHandler(tapi_LineMessage);
			}
			catch {
			}
			if (myLine != null) {
				try {
					myLine.Dispose();
				}
				catch {
				}
			}
			myLine = null;
			for (int i = 0; i < myTapi.NumDevices && myLine == null; i++) {
				try {
					EvveRix.Tapi.LINEDEVCAPS lineDevCaps;
					myTapi.GetDevCaps(i, out lineDevCaps);
					if (lineDevCaps.LineName == "Cellular Line") {
						myLine = myTapi.CreateLine(i, EvveRix.Tapi.LINEMEDIAMODE.INTERACTIVEVOICE | EvveRix.Tapi.LINEMEDIAMODE.DATAMODEM,
							EvveRix.Tapi.LINECALLPRIVILEGE.MONITOR | EvveRix.Tapi.LINECALLPRIVILEGE.OWNER);
					}
				}
				catch {
				}
			}
		}

		/// <summary>
		/// Sends the display's power state through the power-management escape, when the display
		/// has it.
		/// </summary>
		private void myScreenPower(VIDEO_POWER_STATE powerState) {
			try {
				IntPtr hDC = GetDC(IntPtr.Zero);
				int escape = SETPOWERMANAGEMENT;
				if (ExtEscape(hDC, QUERYESCSUPPORT, Marshal.SizeOf(typeof(int)), ref escape, 0, IntPtr.Zero) != IntPtr.Zero) {
					int[] settings = new int[] { 3 * Marshal.SizeOf(typeof(int)), 1, (int)powerState };
					ExtEscape(hDC, SETPOWERMANAGEMENT, settings[0], settings, 0, IntPtr.Zero);
				}
				ReleaseDC(IntPtr.Zero, hDC);
			}
			catch {
			}
		}

		private void myScreenOn(object sender, EventArgs e) {
			myScreenPower(VIDEO_POWER_STATE.VideoPowerOn);
		}

		private void myScreenOff(object sender, EventArgs e) {
			myScreenPower(VIDEO_POWER_STATE.VideoPowerOff);
		}

		/// <summary>
		/// Plays one of the program's .wav files, unless audio notifications are disabled.
		/// </summary>
		private void mySound(string stWave) {
			uint regKey = myRegistry.OpenKey("HKLM", stAppKey);
			if (regKey != 0) {
				if (myRegistry.ReadDWord(regKey, "DisableAudio") == 0) {
					string stPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\" + stWave;
					new EvveRix.Sound.Sound(stPath).Play();
				}
				myRegistry.CloseKey(regKey);
			}
		}
        #endregion TAPI-based cellular APIs

        #endregion Cellular API functions
	}

}
