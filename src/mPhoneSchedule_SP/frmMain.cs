/*
 * Switches the phone's cellular radio, and optionally Bluetooth, on and off from per-day on and
 * off times kept in the registry, and shows the result on a single-instance form. A one-second
 * timer compares the current minute with today's times and starts worker threads that change the
 * TAPI equipment state. Each change then registers a CeRunAppAtTime launch for the next switch
 * time. TAPI line messages update the on/off display, play sounds and blank the screen during
 * voice calls. The shared flag boThreadRunning keeps switches from overlapping, and boLicensed,
 * set when the form is activated, gates every switch and most UI updates.
 */
#region Using Directives
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using EvveRix.Tapi;
using EvveRix.Tapi.Win32;
using EvveRix.Registry;
using EvveRix.Registration;
using EvveRix.Sound;
using mPhoneSchedule;
#endregion

namespace mPhoneSchedule_SP
{
	/// <summary>
	/// Holds all program state on one form; everything runs on the form's thread except the switch
	/// workers started by the myPhone...Thread methods, which reach the controls through Invoke.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region myDeclarations
		#region DllImports
		/// <summary>
		/// Native process launch; the public wrapper of the same name passes zero for every unused
		/// pointer and a 128-byte startup buffer.
		/// </summary>
		[DllImport("CoreDll.DLL", SetLastError=true)]
		private static extern int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes,
			IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment,
			IntPtr lpszCurrentDir, byte[] si, ProcessInfo pi);
		[DllImport("CoreDll.dll", SetLastError=false)]
		private static extern int GetLastError();
		[DllImport("CoreDll.dll")]
		private static extern int WaitForSingleObject(IntPtr Handle, int Wait);

		// Needed for changing screen Off/On
		public const int SETPOWERMANAGEMENT = 0x1803;
		/// <summary>
		/// With a zero window handle this returns the whole-screen device context that myScreenOn
		/// and myScreenOff pass to ExtEscape and then hand back through ReleaseDC.
		/// </summary>
		[DllImport("coredll")]
		private static extern System.IntPtr GetDC(System.IntPtr hWnd);
		[DllImport("coredll")]
		private static extern void ReleaseDC(System.IntPtr hWnd, System.IntPtr hDC);
		/// <summary>
		/// Only VideoPowerOn and VideoPowerOff are sent; the chosen value becomes the third int of
		/// the power-management escape buffer.
		/// </summary>
		private enum VIDEO_POWER_STATE
		{
			VideoPowerOn = 1,   // Full On
			VideoPowerStandBy = 2,  // one step lower power state than On (the brightness may be reduced or the entire device may be off).
			VideoPowerSuspend = 3,  // two steps lower power state than On (the video is off but the video display memory is on with its contents intact).
			VideoPowerOff = 4   // three steps lower power state than On (part or all of the device may be off). 
		}
		/// <summary>
		/// Escape sent first, so the power-management escape goes out only when this query returns
		/// non-zero.
		/// </summary>
		public const int QUERYESCSUPPORT = 8;
		/// <summary>
		/// Array overload carries the three-int power settings buffer; the ref overload below
		/// carries the single int of the support query.
		/// </summary>
		[DllImport("coredll")]
		private static extern System.IntPtr ExtEscape(System.IntPtr hDC, int Esc, int
			cbInData, int[] InData, int cbOutData, System.IntPtr OutData);
		[DllImport("coredll")]
		private static extern System.IntPtr ExtEscape(System.IntPtr hDC, int Esc, int
			cbInData, ref int InData, int cbOutData, System.IntPtr OutData);

		// Needed to play .WAV files
		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)]
		private static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);
		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)]
		private static extern int WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);

		// Needed for Bluetooth state
		[DllImport("BthUtil.dll")]
		private static extern int BthSetMode(RadioMode dwMode);
		/// <summary>
		/// Fills dwMode with the current radio mode; the enum order makes PowerOff, Connectable and
		/// Discoverable the integers 0, 1 and 2 across the native call.
		/// </summary>
		[DllImport("BthUtil.dll")]
		private static extern int BthGetMode(ref RadioMode dwMode);	

		// Needed to initialise/ de-iniialise the SIM card
		[DllImport("cellcore.dll")]
		private static extern IntPtr SimInitialize(IntPtr dwFlags, IntPtr lpfnCallBack, IntPtr dwParam, out IntPtr lphSim);
		/// <summary>
		/// SimInitialize opens the handle that SimUnlockPhone uses to submit the stored PIN, and
		/// myPhoneOn releases it with SimDeinitialize straight afterwards.
		/// </summary>
		[DllImport("cellcore.dll")]
		private static extern IntPtr SimDeinitialize(IntPtr hSim);
		[DllImport("cellcore.dll")]
		private static extern IntPtr SimUnlockPhone(IntPtr hSim, string stPassword, string stNewPin);

		// Needed to schedule a wake up (instead of using events and Thread.Sleep())
		public struct SystemTime
		{
			/// <summary>
			/// Field order and ushort width follow the native SYSTEMTIME layout that CeRunAppAtTime
			/// reads, so the fields must keep this order.
			/// </summary>
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}
		public enum RadioMode { PowerOff, Connectable, Discoverable }
		/// <summary>
		/// Registers the executable path to be launched at the given local time; mySetWakeUp calls
		/// it each time it re-evaluates the schedule.
		/// </summary>
		[DllImport("coredll", SetLastError = true)]
		private static extern bool CeRunAppAtTime(string pwszAppName, ref SystemTime lpSystemTime);
		/// <summary>
		/// Same entry point, called with a null time by the three exit paths to remove the pending
		/// launch for stAppPath.
		/// </summary>
		[DllImport("coredll", EntryPoint = "CeRunAppAtTime", SetLastError = true)]
		private static extern bool CeRunAppAtTimeCancel(string pwszAppName, byte[] lpTime);

		/// <summary>
		/// Finds a window by caption only; Main uses it to spot a running instance and the minimise
		/// code to find this form's own window.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr FindWindow( string lpClassName, string lpWindowName );
		[DllImport("CoreDll")]
		public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
		[DllImport("coredll.dll")]
		internal static extern int SetForegroundWindow(IntPtr hWnd);
		public const uint CSIDL_PROGRAMS = 2;
		public const uint CSIDL_PERSONAL = 5;
		public const uint CSIDL_FAVOURITES = 6;
		public const uint CSIDL_STARTUP = 7;
		public const uint CSIDL_RECENT = 8;
		public const uint CSIDL_STARTMENU = 11;
		public const uint CSIDL_DESKTOPDIRECTORY = 16;
		public const uint CSIDL_FONTS = 20;
		public const uint CSIDL_APPLICATIONDATA = 26; 
		public const uint CSIDL_WINDOWS = 36;
		public const uint CSIDL_PROGRAMFILES = 38;
		public const int SW_MINIMIZE = 6;
		/// <summary>
		/// Declared as a class so the native call receives a pointer to its four fields.
		/// </summary>
		public class ProcessInfo
		{
			public IntPtr hProcess;
			public IntPtr hThread;
			public int ProcessId;
			public int ThreadId;
			public ProcessInfo()
			{}
		}
		#endregion
		#region Create Form Controls
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuHelpAbout;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuToolsOptions;
		private System.Windows.Forms.MenuItem mnuToolsRegistration;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuToolsExit;
		/// <summary>
		/// One-second tick that drives Timer_Tick; it is stopped when the trial has run out.
		/// </summary>
		internal System.Windows.Forms.Timer Timer;
		private System.Windows.Forms.Label lblSchedule;
		private System.Windows.Forms.Label lblReason;
		private System.Windows.Forms.Label lblBluetooth;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem mnuToolsPhoneSchedule;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOn;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOffOn;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff5Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff10Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff15Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff30Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff45Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff60Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff120Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOff180Mins;
		private System.Windows.Forms.MenuItem mnuToolsPhoneOffFor;
		private System.Windows.Forms.MenuItem mnuToolsPhone;
		private System.Windows.Forms.MenuItem mnuToolsBluetooth;
		private System.Windows.Forms.MenuItem mnuToolsBluetoothOn;
		private System.Windows.Forms.MenuItem mnuToolsBluetoothOff;
		private System.Windows.Forms.MenuItem mnuToolsBluetoothDiscoverable;
		private System.Windows.Forms.MenuItem mnuToolsDefault;
		private System.Windows.Forms.Label lblPhoneStatus;
		/// <summary>
		/// pictureBox1 shows while the phone is off and pictureBox2 while it is on; both sit behind
		/// lblPhoneStatus in the header panel.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblDays;
		private System.Windows.Forms.Label lblRegistered;
		private System.Windows.Forms.Panel panel;
		/// <summary>
		/// Left soft key whose text is the action it will take next; mnuPhoneOffOn_Click reads that
		/// text to decide between on and off.
		/// </summary>
		private System.Windows.Forms.MenuItem mnuPhoneOffOn;
		#endregion
		/// <summary>
		/// Set by the "m" start argument; frmMain_Activated then minimises the window once.
		/// </summary>
		private bool boMinimise = false;
		/// <summary>
		/// Set by "x"; the first timer tick with no switch running releases TAPI, cancels the
		/// wake-up and exits.
		/// </summary>
		private bool boExit = false;
		private string stAppPath;
		/// <summary>
		/// Set by "n" and "f"; frmMain_Activated performs the switch once when licensed and idle,
		/// then clears the flag.
		/// </summary>
		private bool boPhoneOn = false;
		private bool boPhoneOff = false;
		private bool boPhoneIsOn = false;
		/// <summary>
		/// True while a voice call for which the screen was blanked is connected; a scheduled off
		/// during that time is deferred through boTurnPhoneOff.
		/// </summary>
		private bool boPhoneIsConnected = false;
		/// <summary>
		/// Cleared by a new-call message and set by a media-mode call-info message; the connect and
		/// disconnect messages blank or restore the screen only when it is set.
		/// </summary>
		private bool boMediaMode = false;
		/// <summary>
		/// Deferred off request; the disconnect message runs myPhoneOffThread when it is set, and
		/// myPhoneOff clears it.
		/// </summary>
		private bool boTurnPhoneOff = false;
		/// <summary>
		/// Asks myPhoneOn or myPhoneOff to minimise the window when they finish; only the scheduled
		/// switches in Timer_Tick set it, and each switch clears it.
		/// </summary>
		private bool boMinAfter = false;
		/// <summary>
		/// The decoded registration text must begin with these characters, compared without regard
		/// to case.
		/// </summary>
		private const string myApp = "PhoneSch2";
		/// <summary>
		/// Window caption, which is also what FindWindow looks up for the single-instance check, so
		/// changing it changes that check.
		/// </summary>
		private const string myAppName = "Phone Schedule";
		/// <summary>
		/// HKLM key holding the schedule, options, stored PIN and off-until values that almost
		/// every method reads.
		/// </summary>
		private const string stAppKey = "\\Software\\EvveRix.co.uk\\mPhoneSch";
		/// <summary>
		/// HKCR key whose Default value holds the hashed trial start date.
		/// </summary>
		private const string stRegKey = "\\CLSID\\{A235895F-F653-4b96-B045-2F7D9061686F}\\InprocServer32";
		private Registry myRegistry;
		private Registration myRegistration;
		private string stRegistration;
		/// <summary>
		/// Busy flag shared by the UI thread and the switch workers: the myPhone...Thread methods
		/// set it before starting a worker, and myPhoneOn or myPhoneOff clear it at the end; every
		/// handler checks it before acting.
		/// </summary>
		private bool boThreadRunning;
		/// <summary>
		/// True after frmMain_Activated finds a matching registration or an unexpired trial; gates
		/// all switching and most control updates.
		/// </summary>
		private bool boLicensed;
		/// <summary>
		/// Both are replaced by myInitialiseTAPI after every call connect or disconnect and every
		/// switch; myLine stays null if no cellular device was found.
		/// </summary>
		private EvveRix.Tapi.Tapi myTapi = null;
		private Line myLine = null;
		/// <summary>
		/// Today's on and off times, refreshed from the registry on every tick and also by
		/// mySetWakeUp.
		/// </summary>
		private int inOnHour;
		private int inOnMin;
		private int inOffHour;
		private int inOffMin;
		/// <summary>
		/// 1 makes frmMain_Load rewrite the startup shortcut without the "m" argument; any other
		/// value adds it.
		/// </summary>
		private int inNoMinimize;
		/// <summary>
		/// 1 makes the switches drive Bluetooth along with the radio and makes the tick show the
		/// Bluetooth mode.
		/// </summary>
		private int inBluetoothSchedule;
		/// <summary>
		/// Read from HKLM on each activation; 1 disables the matching menu item and any other value
		/// enables it.
		/// </summary>
		private int inDisableAbout;
		private int inDisableExit;
		private int inDisableRegistration;
		private int inDisableDefaultSettings;
		private int inDisableSchedule;
		private int inDisablePhone;
		private int inDisableBluetooth;
		private int inDisableOptions;
		#endregion
		#region InitializeComponent()
		/// <summary>
		/// Builds the menu tree and labels; the timer starts enabled here, so ticks can arrive
		/// before frmMain_Activated has checked the licence, but each tick tests boLicensed first.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(frmMain)); 
			this.lblDays = new System.Windows.Forms.Label();
			this.lblRegistered = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuPhoneOffOn = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuToolsPhone = new System.Windows.Forms.MenuItem();
			this.mnuToolsPhoneOn = new System.Windows.Forms.MenuItem();
			this.mnuToolsPhoneOff = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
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
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.mnuToolsPhoneSchedule = new System.Windows.Forms.MenuItem();
			this.mnuToolsBluetooth = new System.Windows.Forms.MenuItem();
			this.mnuToolsBluetoothOn = new System.Windows.Forms.MenuItem();
			this.mnuToolsBluetoothOff = new System.Windows.Forms.MenuItem();
			this.mnuToolsBluetoothDiscoverable = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuToolsDefault = new System.Windows.Forms.MenuItem();
			this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
			this.mnuToolsRegistration = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuToolsExit = new System.Windows.Forms.MenuItem();
			this.lblSchedule = new System.Windows.Forms.Label();
			this.lblReason = new System.Windows.Forms.Label();
			this.Timer = new System.Windows.Forms.Timer();
			this.lblBluetooth = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.lblPhoneStatus = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			// 
			// lblDays
			// 
			this.lblDays.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.lblDays.Location = new System.Drawing.Point(4, 160);
			this.lblDays.Size = new System.Drawing.Size(168, 20);
			this.lblDays.Text = "Trial time remaining: 0 days";
			this.lblDays.Visible = false;
			// 
			// lblRegistered
			// 
			this.lblRegistered.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.lblRegistered.Location = new System.Drawing.Point(4, 144);
			this.lblRegistered.Size = new System.Drawing.Size(168, 20);
			this.lblRegistered.Text = "This software is Unregistered";
			this.lblRegistered.Visible = false;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuPhoneOffOn);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// mnuPhoneOffOn
			// 
			this.mnuPhoneOffOn.Text = "Phone On";
			this.mnuPhoneOffOn.Click += new System.EventHandler(this.mnuPhoneOffOn_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.mnuHelpAbout);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.mnuToolsPhone);
			this.menuItem2.MenuItems.Add(this.mnuToolsBluetooth);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.mnuToolsDefault);
			this.menuItem2.MenuItems.Add(this.mnuToolsOptions);
			this.menuItem2.MenuItems.Add(this.mnuToolsRegistration);
			this.menuItem2.MenuItems.Add(this.menuItem1);
			this.menuItem2.MenuItems.Add(this.mnuToolsExit);
			this.menuItem2.Text = "Tools";
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Text = "About...";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// mnuToolsPhone
			// 
			this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOn);
			this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOff);
			this.mnuToolsPhone.MenuItems.Add(this.menuItem5);
			this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOffOn);
			this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneOffFor);
			this.mnuToolsPhone.MenuItems.Add(this.menuItem10);
			this.mnuToolsPhone.MenuItems.Add(this.mnuToolsPhoneSchedule);
			this.mnuToolsPhone.Text = "Phone";
			// 
			// mnuToolsPhoneOn
			// 
			this.mnuToolsPhoneOn.Text = "On";
			this.mnuToolsPhoneOn.Click += new System.EventHandler(this.mnuToolsPhoneOn_Click);
			// 
			// mnuToolsPhoneOff
			// 
			this.mnuToolsPhoneOff.Text = "Off";
			this.mnuToolsPhoneOff.Click += new System.EventHandler(this.mnuToolsPhoneOff_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// mnuToolsPhoneOffOn
			// 
			this.mnuToolsPhoneOffOn.Text = "Cycle Off/On";
			this.mnuToolsPhoneOffOn.Click += new System.EventHandler(this.mnuToolsPhoneOffOn_Click);
			// 
			// mnuToolsPhoneOffFor
			// 
			this.mnuToolsPhoneOffFor.Enabled = false;
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff5Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff10Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff15Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff30Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff45Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff60Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff120Mins);
			this.mnuToolsPhoneOffFor.MenuItems.Add(this.mnuToolsPhoneOff180Mins);
			this.mnuToolsPhoneOffFor.Text = "Off For...";
			// 
			// mnuToolsPhoneOff5Mins
			// 
			this.mnuToolsPhoneOff5Mins.Text = "5 minutes";
			this.mnuToolsPhoneOff5Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff5Mins_Click);
			// 
			// mnuToolsPhoneOff10Mins
			// 
			this.mnuToolsPhoneOff10Mins.Text = "10 minutes";
			this.mnuToolsPhoneOff10Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff10Mins_Click);
			// 
			// mnuToolsPhoneOff15Mins
			// 
			this.mnuToolsPhoneOff15Mins.Text = "15 minutes";
			this.mnuToolsPhoneOff15Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff15Mins_Click);
			// 
			// mnuToolsPhoneOff30Mins
			// 
			this.mnuToolsPhoneOff30Mins.Text = "30 minutes";
			this.mnuToolsPhoneOff30Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff30Mins_Click);
			// 
			// mnuToolsPhoneOff45Mins
			// 
			this.mnuToolsPhoneOff45Mins.Text = "45 minutes";
			this.mnuToolsPhoneOff45Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff45Mins_Click);
			// 
			// mnuToolsPhoneOff60Mins
			// 
			this.mnuToolsPhoneOff60Mins.Text = "1 hour";
			this.mnuToolsPhoneOff60Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff60Mins_Click);
			// 
			// mnuToolsPhoneOff120Mins
			// 
			this.mnuToolsPhoneOff120Mins.Text = "2 hours";
			this.mnuToolsPhoneOff120Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff120Mins_Click);
			// 
			// mnuToolsPhoneOff180Mins
			// 
			this.mnuToolsPhoneOff180Mins.Text = "3 hours";
			this.mnuToolsPhoneOff180Mins.Click += new System.EventHandler(this.mnuToolsPhoneOff180Mins_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Text = "-";
			// 
			// mnuToolsPhoneSchedule
			// 
			this.mnuToolsPhoneSchedule.Text = "Schedule...";
			this.mnuToolsPhoneSchedule.Click += new System.EventHandler(this.mnuToolsSchedule_Click);
			// 
			// mnuToolsBluetooth
			// 
			this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothOn);
			this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothOff);
			this.mnuToolsBluetooth.MenuItems.Add(this.mnuToolsBluetoothDiscoverable);
			this.mnuToolsBluetooth.Text = "&Bluetooth";
			// 
			// mnuToolsBluetoothOn
			// 
			this.mnuToolsBluetoothOn.Enabled = false;
			this.mnuToolsBluetoothOn.Text = "On (Connectable)";
			this.mnuToolsBluetoothOn.Click += new System.EventHandler(this.mnuToolsBluetoothOn_Click);
			// 
			// mnuToolsBluetoothOff
			// 
			this.mnuToolsBluetoothOff.Enabled = false;
			this.mnuToolsBluetoothOff.Text = "Off";
			this.mnuToolsBluetoothOff.Click += new System.EventHandler(this.mnuToolsBluetoothOff_Click);
			// 
			// mnuToolsBluetoothDiscoverable
			// 
			this.mnuToolsBluetoothDiscoverable.Enabled = false;
			this.mnuToolsBluetoothDiscoverable.Text = "Discoverable";
			this.mnuToolsBluetoothDiscoverable.Click += new System.EventHandler(this.mnuToolsBluetoothDiscoverable_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// mnuToolsDefault
			// 
			this.mnuToolsDefault.Text = "Default Settings";
			this.mnuToolsDefault.Click += new System.EventHandler(this.mnuToolsDefault_Click);
			// 
			// mnuToolsOptions
			// 
			this.mnuToolsOptions.Text = "Options...";
			this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
			// 
			// mnuToolsRegistration
			// 
			this.mnuToolsRegistration.Text = "Registration...";
			this.mnuToolsRegistration.Click += new System.EventHandler(this.mnuToolsRegistration_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// mnuToolsExit
			// 
			this.mnuToolsExit.Text = "Exit";
			this.mnuToolsExit.Click += new System.EventHandler(this.mnuToolsExit_Click);
			// 
			// lblSchedule
			// 
			this.lblSchedule.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.lblSchedule.Location = new System.Drawing.Point(4, 64);
			this.lblSchedule.Size = new System.Drawing.Size(168, 16);
			this.lblSchedule.Text = "Schedule: unknown";
			// 
			// lblReason
			// 
			this.lblReason.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.lblReason.Location = new System.Drawing.Point(4, 80);
			this.lblReason.Size = new System.Drawing.Size(168, 16);
			this.lblReason.Text = "Reason: unknown";
			// 
			// Timer
			// 
			this.Timer.Enabled = true;
			this.Timer.Interval = 1000;
			this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
			// 
			// lblBluetooth
			// 
			this.lblBluetooth.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.lblBluetooth.Location = new System.Drawing.Point(4, 96);
			this.lblBluetooth.Size = new System.Drawing.Size(152, 22);
			this.lblBluetooth.Text = "Bluetooth: unknown";
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.panel.Controls.Add(this.lblPhoneStatus);
			this.panel.Controls.Add(this.pictureBox2);
			this.panel.Controls.Add(this.pictureBox1);
			this.panel.Size = new System.Drawing.Size(240, 56);
			// 
			// lblPhoneStatus
			// 
			this.lblPhoneStatus.Font = new System.Drawing.Font("Nina", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblPhoneStatus.Location = new System.Drawing.Point(2, 18);
			this.lblPhoneStatus.Size = new System.Drawing.Size(62, 16);
			this.lblPhoneStatus.Text = "Phone Off";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(rm.GetObject("pictureBox2.Image")));
			this.pictureBox2.Size = new System.Drawing.Size(240, 56);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(rm.GetObject("pictureBox1.Image")));
			this.pictureBox1.Size = new System.Drawing.Size(240, 56);
			// 
			// frmMain
			// 
			this.ClientSize = new System.Drawing.Size(266, 180);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.lblBluetooth);
			this.Controls.Add(this.lblReason);
			this.Controls.Add(this.lblSchedule);
			this.Controls.Add(this.lblDays);
			this.Controls.Add(this.lblRegistered);
			this.Menu = this.mainMenu1;
			this.Text = myAppName;
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Activated += new System.EventHandler(this.frmMain_Activated);
		}
		#endregion
		#region myFormMethods
		/// <summary>
		/// Scans the start arguments for the single-letter flags m, n, f and x; other arguments are
		/// ignored and repeats are harmless. Example: arguments {"m", "f"} minimise the window on
		/// the first activation and switch the phone off.
		/// </summary>
		public frmMain(string[] stArgArray)
		{
			InitializeComponent();
			if (stArgArray.Length > 0)
			{
				for (int inArgArray = 0; inArgArray <= stArgArray.Length - 1; inArgArray++)
				{
					if (stArgArray[inArgArray] == "m")
					{
						boMinimise = true;
					}
					else if (stArgArray[inArgArray] == "n")
					{
						boPhoneOn = true;
					}
					else if (stArgArray[inArgArray] == "f")
					{
						boPhoneOff = true;
					}
					else if (stArgArray[inArgArray] == "x")
					{
						boExit = true;
					}
				}
			}
			// Created here, before Load, where myLoadRegistry first uses them.
			myRegistry = new Registry();
			myRegistration = new Registration();
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		/// <summary>
		/// Allows one instance: if a window titled myAppName already exists, it is brought to the
		/// front and this process ends without creating a form. Exceptions that escape the message
		/// loop are swallowed, so the process then ends quietly.
		/// </summary>
		static void Main(string[] stArgArray)
		{
			IntPtr hwnd = FindWindow(null, myAppName);
			if (hwnd.ToInt32() == 0)
			{
				try
				{
					Application.Run(new frmMain(stArgArray));
				}
				catch
				{
					;
				}			
			}
			else
			{
				SetForegroundWindow(hwnd);
			}
		}
		/// <summary>
		/// Receives each line message from the Tapi wrapper and identifies it by its ToString text;
		/// control changes go through Invoke. A new call clears the media-mode and connected flags,
		/// so the screen logic only acts on calls for which a media-mode message arrives.
		/// </summary>
		void tapi_LineMessage(LINEMESSAGE msg)
		{
			if (msg.ToString() == "LINE_APPNEWCALL")
			{
				boMediaMode = false;
				boPhoneIsConnected = false;
			}
			if (msg.ToString() == "LINE_CALLINFO:MEDIAMODE")
			{
				boMediaMode = true;
			}
			// The Length guard keeps Substring from throwing on messages shorter than the
			// 14-character "LINE_CALLSTATE" prefix.
			if (msg.ToString().Length > 14 && msg.ToString().Substring(0, 14) == "LINE_CALLSTATE")
			{
				if (msg.ToString() == "LINE_CALLSTATE:CONNECTED")
				{
					UInt32 KeyH;
					KeyH = myRegistry.OpenKey("HKLM", stAppKey);
					if (KeyH != 0)
					{
						int inDoNotScreenOff;
						inDoNotScreenOff = myRegistry.ReadDWord(KeyH, "DoNotScreenOff");
						// The screen is blanked only when DoNotScreenOff reads 0 and a media-mode
						// message was seen for this call.
						if (inDoNotScreenOff == 0 & boMediaMode == true)
						{
							boPhoneIsConnected = true;
							this.Invoke(new System.EventHandler(myScreenOff));
						}
						myRegistry.CloseKey(KeyH);
					}
					// Rebuilding TAPI replaces myTapi and myLine and attaches this handler to the
					// new instance.
					myInitialiseTAPI();
				}
			}
			// 27 is the length of "LINE_CALLSTATE:DISCONNECTED"; matching by prefix also accepts
			// any text after it.
			if (msg.ToString().Length > 27 && msg.ToString().Substring(0, 27) == "LINE_CALLSTATE:DISCONNECTED")
			{
				UInt32 KeyH;
				KeyH = myRegistry.OpenKey("HKLM", stAppKey);
				if (KeyH != 0)
				{
					int inDoNotScreenOff;
					inDoNotScreenOff = myRegistry.ReadDWord(KeyH, "DoNotScreenOff");
					if (inDoNotScreenOff == 0 & boMediaMode == true)
					{
						boPhoneIsConnected = false;
						// A failure to restore the screen is ignored so that the TAPI rebuild and
						// the deferred off below still run.
						try
						{
							this.Invoke(new System.EventHandler(myScreenOn));
						}
						catch
						{
							;
						}
					}
					myRegistry.CloseKey(KeyH);
				}
				myInitialiseTAPI();
				// A scheduled off that fell during the call is carried out now that the call has
				// ended.
				if (boTurnPhoneOff == true)
				{
					myPhoneOffThread();
				}
			}
			// 29 is the length of "devspec:LINE_EQUIPSTATECHANGE"; FULL means the radio came on
			// and MINIMUM that it went off, whichever code caused the change.
			if (msg.ToString().Length > 29 && msg.ToString().Substring(0, 29) == "devspec:LINE_EQUIPSTATECHANGE")
			{
				if (msg.ToString() == "devspec:LINE_EQUIPSTATECHANGE:FULL")
				{
					this.Invoke(new System.EventHandler(myControlsPhoneOn));
					mySoundOn();
				}
				else if (msg.ToString() == "devspec:LINE_EQUIPSTATECHANGE:MINIMUM")
				{
					this.Invoke(new System.EventHandler(myControlsPhoneOff));
					mySoundOff();
				}
				return;
			}
		}
		/// <summary>
		/// Settings are loaded before the status display and the minimise handling that depend on
		/// them, and stAppPath is set just before mySetWakeUp, which passes it to CeRunAppAtTime.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			boThreadRunning = false;
			myLoadRegistry();
			myDisplayPhoneStatus();
			if (inBluetoothSchedule == 1)
			{
				myDisplayBluetoothStatus();
			}
			if (inNoMinimize == 1)
			{
				myDisableMinimize();
			}
			else
			{
				myEnableMinimize();
			}
			// CodeBase is the path of the running executable; CeRunAppAtTime and its cancel both
			// identify the app by it.
			stAppPath = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
			mySetWakeUp();
		}
		/// <summary>
		/// Re-runs the menu policy and licence check on every activation, skipped while a switch is
		/// running. A registration string is tried first, and the trial date only if that does not
		/// license the app. Then the start argument m minimises the window once, and n or f
		/// switches the phone once licensed.
		/// </summary>
		private void frmMain_Activated(object sender, System.EventArgs e)
		{
			if (!boThreadRunning)
			{
				boThreadRunning = true;
				boLicensed = false;
				myUpdateBluetoothStatus();
				// Check license
				boLicensed = false;
				UInt32 KeyH;
				string stTrialStart = "";
				// The trial start is the Default value under stRegKey; if the key is missing it is
				// created and stTrialStart stays empty, so a new trial starts below.
				KeyH = myRegistry.OpenKey("HKCR", stRegKey);
				if (KeyH != 0)
				{
					stTrialStart = myRegistry.ReadString(KeyH, "Default");
				}
				else
				{
					myRegistry.CreateKey("HKCR", stRegKey);
				}
				myRegistry.CloseKey(KeyH);

				KeyH = myRegistry.OpenKey("HKLM", stAppKey);

				if (KeyH != 0)
				{
					// Check if menu items must be disabled.
					inDisableAbout = myRegistry.ReadDWord(KeyH, "DisableAbout");
					if (inDisableAbout == 1)
					{
						mnuHelpAbout.Enabled = false;
					}
					else
					{
						mnuHelpAbout.Enabled = true;
					}
					inDisableRegistration = myRegistry.ReadDWord(KeyH, "DisableRegistration");
					if (inDisableRegistration == 1)
					{
						mnuToolsRegistration.Enabled = false;
					}
					else
					{
						mnuToolsRegistration.Enabled = true;
					}
					inDisableExit = myRegistry.ReadDWord(KeyH, "DisableExit");
					if (inDisableExit == 1)
					{
						mnuToolsExit.Enabled = false;
					}
					else
					{
						mnuToolsExit.Enabled = true;
					}
					inDisableDefaultSettings = myRegistry.ReadDWord(KeyH, "DisableDefaultSettings");
					if (inDisableDefaultSettings == 1)
					{
						mnuToolsDefault.Enabled = false;
					}
					else
					{
						mnuToolsDefault.Enabled = true;
					}
					inDisableSchedule = myRegistry.ReadDWord(KeyH, "DisableSchedule");
					if (inDisableSchedule == 1)
					{
						mnuToolsPhoneSchedule.Enabled = false;
					}
					else
					{
						mnuToolsPhoneSchedule.Enabled = true;
					}
					inDisablePhone = myRegistry.ReadDWord(KeyH, "DisablePhone");
					if (inDisablePhone == 1)
					{
						mnuToolsPhone.Enabled = false;
					}
					else
					{
						mnuToolsPhone.Enabled = true;
					}
					inDisableBluetooth = myRegistry.ReadDWord(KeyH, "DisableBluetooth");
					if (inDisableBluetooth == 1)
					{
						mnuToolsBluetooth.Enabled = false;
					}
					else
					{
						mnuToolsBluetooth.Enabled = true;
					}
					inDisableOptions = myRegistry.ReadDWord(KeyH, "DisableOptions");
					if (inDisableOptions == 1)
					{
						mnuToolsOptions.Enabled = false;
					}
					else
					{
						mnuToolsOptions.Enabled = true;
					}
					// Get registration string
					stRegistration = myRegistry.ReadString(KeyH, "Registration");
					myRegistry.CloseKey(KeyH);
				}
				// A registration counts only if its decoded text begins with myApp; any exception
				// while decoding is treated as unregistered.
				if (stRegistration != "")
				{
					// Attempt to decode registration string
					try
					{
						string stDecoded = myRegistration.UnHash(stRegistration);
						// Compare registration string
						if (String.Compare(myApp, 0, stDecoded, 0, myApp.Length, true, CultureInfo.InvariantCulture) == 0)
						{
							lblRegistered.Text = "This software is Registered";
							lblRegistered.Visible = false;
							lblDays.Visible = false;
							myDisplayPhoneStatus();
							boLicensed = true;
							// Restarts the timer in case an earlier expired-trial check stopped
							// it.
							if (Timer.Enabled == false)
							{
								Timer.Enabled = true;
							}
						}
						else
						{
							lblRegistered.Text = "This software is Unregistered";
						}
					}
					catch
					{
						lblRegistered.Text = "This software is Unregistered";
					}
				}
				// Check Trial time
				if (boLicensed == false)
				{
					try
					{
						// The unregistered and trial-remaining labels stay visible for every
						// unlicensed path below.
						lblRegistered.Visible = true;
						lblDays.Visible = true;
						// Compare Start date attemp to decode
						if (stTrialStart != "")
						{
							string stTrialDate = myRegistration.UnHash(stTrialStart);
							// Today is rounded through its short date string so both dates parse
							// with the same culture format used when the start date was written.
							DateTime trialstart = Convert.ToDateTime(stTrialDate);
							DateTime todaydate = Convert.ToDateTime(DateTime.Today.ToShortDateString());
							TimeSpan difference = todaydate.Subtract(trialstart);
							// The trial covers 15 whole days: 10 days after the start shows 5
							// remaining, day 15 still licenses the app with 0 shown, and day 16
							// disables the switches and stops the timer.
							if (difference.Days > 15)
							{
								lblDays.Text = "Trial time remaining: 0 days";
								myDisableControls();
								Timer.Enabled = false;
							}
							else
							{
								lblDays.Text = "Trial time remaining: " + Convert.ToString(15 - difference.Days) + " days";
								boLicensed = true;
								myDisplayPhoneStatus();
								if (Timer.Enabled == false)
								{
									Timer.Enabled = true;
								}
							}
						}
						else
						{
							// Start date is not set
							string stToday = DateTime.Today.ToShortDateString();
							// First run: today's short date is hashed, stored as the trial start,
							// and the app is licensed for this session.
							stTrialStart = myRegistration.Hash(stToday);
							lblDays.Text = "Trial time remaining: 15 days";
							boLicensed = true;
							KeyH = myRegistry.OpenKey("HKCR", stRegKey);
							if (KeyH != 0)
							{
								myRegistry.WriteString(KeyH, "Default", "REG_SZ", stTrialStart);
								myRegistry.CloseKey(KeyH);
							}
							myDisplayPhoneStatus();
						}
					}
					catch
					{
						// Any failure to decode or parse the stored start date is treated as an
						// expired trial.
						lblDays.Text = "Trial time remaining: 0 days";
						myDisableControls();
						boLicensed = false;
					}
				}
				boThreadRunning = false;
				if (boMinimise == true)
				{
					try
					{
						IntPtr hwnd = FindWindow(null, myAppName);
						ShowWindow(hwnd, SW_MINIMIZE);
						boMinimise = false;
					}
					catch
					{
						;
					}
				}
				// Start-argument switches run only when licensed and idle; the off-until state is
				// cleared first so an old timed off does not switch the phone back on.
				if (!boThreadRunning & boLicensed == true)
				{
					if (boPhoneOn == true)
					{
						myPhoneOffUntilCancel();
						myPhoneOnThread();
						boPhoneOn = false;
					}
					else if (boPhoneOff == true)
					{
						myPhoneOffUntilCancel();
						myPhoneOffThread();
						boPhoneOff = false;
					}
				}
			}
		}
		/// <summary>
		/// Releases the line before shutting TAPI down and cancels the pending launch so the app is
		/// not restarted; Timer_Tick and frmMain_Closing repeat the same sequence.
		/// </summary>
		private void mnuToolsExit_Click(object sender, System.EventArgs e)
		{
			if (myLine != null)
			{
				try
				{
					myLine.Dispose();
					myLine = null;
				}
				catch
				{
					;
				}
			}
			if (myTapi != null)
			{
				myTapi.Shutdown();
				myTapi = null;
			}
			CeRunAppAtTimeCancel(stAppPath, null);
			boExit = true;
			Application.Exit();
		}
		
		private void mnuToolsRegistration_Click(object sender, System.EventArgs e)
		{
			// Shown modelessly, so the main form and its timer keep running behind it.
			Form frmRegistrationForm = new frmRegistration();
			frmRegistrationForm.Show();
		}
		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			Form frmAboutForm = new frmAbout();
			frmAboutForm.Show();
		}
		/// <summary>
		/// EventHandler signature so switch workers can run it through Invoke.
		/// </summary>
		private void myMinimizer(object sender, System.EventArgs e)
		{
			IntPtr hwnd = FindWindow(null,myAppName);
			ShowWindow(hwnd, SW_MINIMIZE);
		}

		// Initialise TAPI
		private void myInitialiseTAPI()
		{
			// Rebuilds the whole TAPI session on every call: the old instance is shut down, a new
			// one is initialised with tapi_LineMessage attached, the old line is disposed, and the
			// first device named "Cellular Line" is opened.
			if (myTapi != null)
			{
				try
				{
					myTapi.Shutdown();
					myTapi = null;
				}
				catch
				{
					;
				}
			}
			myTapi = new EvveRix.Tapi.Tapi();
			try
			{
				myTapi.Initialize();
				// The handler is attached only after Initialize succeeds.
				myTapi.LineMessage +=	new EvveRix.Tapi.Tapi.MessageHandler(tapi_LineMessage);
			}
			catch
			{
				;
			}
			if (myLine != null)
			{
				try
				{
					myLine.Dispose();
					myLine = null;
				}
				catch
				{
					;
				}
			}
			for (int i = 0; i < myTapi.NumDevices; i++)
			{
				try
				{
					LINEDEVCAPS lpLineDevCaps;
					myTapi.GetDevCaps(i, out lpLineDevCaps);
					// Exact, case-sensitive match on the device's line name.
					if (lpLineDevCaps.LineName == "Cellular Line")
					{
						// Opened for voice and data-modem media with monitor and owner privileges.
						myLine = myTapi.CreateLine(i, LINEMEDIAMODE.INTERACTIVEVOICE | LINEMEDIAMODE.DATAMODEM, LINECALLPRIVILEGE.MONITOR | LINECALLPRIVILEGE.OWNER);
						// Setting i to NumDevices ends the loop after the first match.
						i = myTapi.NumDevices;
					}
				}
				catch
				{
					;
				}
			}
		}
		/// <summary>
		/// EventHandler signature so TAPI messages and switch workers can pass it to Invoke; it
		/// does nothing unless licensed. Showing the phone on enables Off, Cycle and Off For and
		/// turns the soft key into "Phone Off".
		/// </summary>
		private void myControlsPhoneOn(object sender, System.EventArgs e)
		{
			if (boLicensed == true)
			{
				try
				{
					boPhoneIsOn = true;
					lblPhoneStatus.Text = "Phone On";
					mnuToolsPhoneOn.Enabled = false;
					mnuToolsPhoneOff.Enabled = true;
					mnuToolsPhoneOffOn.Enabled = true;
					mnuToolsPhoneOffFor.Enabled = true;
					mnuToolsExit.Enabled = inDisableExit != 1;
					mnuPhoneOffOn.Text = "Phone Off";
					pictureBox1.Visible = false;
					pictureBox2.Visible = true;
				}
				catch
				{
					;
				}
			}
		}
		/// <summary>
		/// Mirror of myControlsPhoneOn: disables the items that need the radio on and turns the
		/// soft key back to "Phone On".
		/// </summary>
		private void myControlsPhoneOff(object sender, System.EventArgs e)
		{
			if (boLicensed == true)
			{
				try
				{
					boPhoneIsOn = false;
					lblPhoneStatus.Text = "Phone Off";
					mnuToolsPhoneOn.Enabled = true;
					mnuToolsPhoneOff.Enabled = false;
					mnuToolsPhoneOffOn.Enabled = false;
					mnuToolsPhoneOffFor.Enabled = false;
					mnuToolsExit.Enabled = inDisableExit != 1;
					mnuPhoneOffOn.Text = "Phone On";
					pictureBox1.Visible = true;
					pictureBox2.Visible = false;
				}
				catch
				{
					;
				}
			}
		}
		private void myDisplayPhoneStatusThread()
		{
			boThreadRunning = true;
			myDisableControls();
			System.Threading.Thread phoneThread = new System.Threading.Thread(new System.Threading.ThreadStart(myDisplayPhoneStatus));
			phoneThread.Start();
		}
		/// <summary>
		/// Rebuilds TAPI, reads the equipment state of the new cellular line and shows it through
		/// the same control updaters the TAPI messages use.
		/// </summary>
		private void myDisplayPhoneStatus()
		{
			myInitialiseTAPI();
			// With no cellular line the status is left as it is.
			if (myLine == null)
			{
				return;
			}
			LINEEQUIPSTATE lpEquipState;
			LINERADIOSUPPORT lpRadioSupport;
			NativeTapi.lineGetEquipmentState(myLine.hLine, out lpEquipState, out lpRadioSupport);
			// Any state other than FULL, reduced states included, is shown as off.
			if (lpEquipState.ToString() == "FULL")
			{
				if (boLicensed == true)
				{
					this.Invoke(new System.EventHandler(myControlsPhoneOn));
				}
			}
			else
			{
				if (boLicensed == true)
				{
					this.Invoke(new System.EventHandler(myControlsPhoneOff));
				}
			}
		}
		/// <summary>
		/// Shows the current Bluetooth mode and enables the two menu items that would change it;
		/// unlike myUpdateBluetoothStatus it changes nothing, label included, unless licensed. If
		/// the native call throws, for example because BthUtil.dll cannot be loaded, all three
		/// items are enabled.
		/// </summary>
		private void myDisplayBluetoothStatus()
		{
			RadioMode currentRadioMode = RadioMode.PowerOff;
			try
			{
				BthGetMode(ref currentRadioMode);				
				if (currentRadioMode == RadioMode.Connectable)
				{
					if (boLicensed == true)
					{
						lblBluetooth.Text = "Bluetooth: On (Connectable)";
						mnuToolsBluetoothOn.Enabled = false;
						mnuToolsBluetoothOff.Enabled = true;
						mnuToolsBluetoothDiscoverable.Enabled = true;
					}
				}
				else if (currentRadioMode == RadioMode.Discoverable)
				{
					if (boLicensed == true)
					{
						lblBluetooth.Text = "Bluetooth: Discoverable";
						mnuToolsBluetoothOn.Enabled = true;
						mnuToolsBluetoothOff.Enabled = true;
						mnuToolsBluetoothDiscoverable.Enabled = false;
					}
				}
				else if (currentRadioMode == RadioMode.PowerOff)
				{
					if (boLicensed == true)
					{
						lblBluetooth.Text = "Bluetooth: Off";
						mnuToolsBluetoothOn.Enabled = true;
						mnuToolsBluetoothOff.Enabled = false;
						mnuToolsBluetoothDiscoverable.Enabled = true;
					}
				}
				else
				{
					// Any value outside the three named modes blanks the label and disables all
					// three items.
					if (boLicensed == true)
					{
						lblBluetooth.Text = "";
						mnuToolsBluetoothOn.Enabled = false;
						mnuToolsBluetoothOff.Enabled = false;
						mnuToolsBluetoothDiscoverable.Enabled = false;
					}
				}				
			}
			catch
			{
				mnuToolsBluetoothOn.Enabled = true;
				mnuToolsBluetoothOff.Enabled = true;
				mnuToolsBluetoothDiscoverable.Enabled = true;
			}
		}
		/// <summary>
		/// Called each tick and on activation. With Bluetooth scheduling on, it reads the mode,
		/// always updates the label and changes the menu items only when licensed; with scheduling
		/// off it blanks the label and enables all three items.
		/// </summary>
		private void myUpdateBluetoothStatus()
		{
			if (inBluetoothSchedule == 1)
			{
				RadioMode currentRadioMode = RadioMode.PowerOff;
				try
				{
					BthGetMode(ref currentRadioMode);
					if (currentRadioMode == RadioMode.Connectable)
					{
						lblBluetooth.Text = "Bluetooth: On (Connectable)";
						if (boLicensed == true)
						{
							mnuToolsBluetoothOn.Enabled = false;
							mnuToolsBluetoothOff.Enabled = true;
							mnuToolsBluetoothDiscoverable.Enabled = true;
						}
					}
					else if (currentRadioMode == RadioMode.Discoverable)
					{
						lblBluetooth.Text = "Bluetooth: Discoverable";
						if (boLicensed == true)
						{
							mnuToolsBluetoothOn.Enabled = true;
							mnuToolsBluetoothOff.Enabled = true;
							mnuToolsBluetoothDiscoverable.Enabled = false;
						}
					}
					else if (currentRadioMode == RadioMode.PowerOff)
					{
						lblBluetooth.Text = "Bluetooth: Off";
						if (boLicensed == true)
						{
							mnuToolsBluetoothOn.Enabled = true;
							mnuToolsBluetoothOff.Enabled = false;
							mnuToolsBluetoothDiscoverable.Enabled = true;
						}
					}
					else
					{
						lblBluetooth.Text = "";
						if (boLicensed == true)
						{
							mnuToolsBluetoothOn.Enabled = false;
							mnuToolsBluetoothOff.Enabled = false;
							mnuToolsBluetoothDiscoverable.Enabled = false;
						}
					}
				}
				catch
				{
					mnuToolsBluetoothOn.Enabled = true;
					mnuToolsBluetoothOff.Enabled = true;
					mnuToolsBluetoothDiscoverable.Enabled = true;
				}
			}
			else
			{
				lblBluetooth.Text = "";
				mnuToolsBluetoothOn.Enabled = true;
				mnuToolsBluetoothOff.Enabled = true;
				mnuToolsBluetoothDiscoverable.Enabled = true;
			}
		}
		/// <summary>
		/// Starts a process with default attributes and returns true when the native call returns
		/// non-zero; a null pi is replaced locally, so the caller then gets no handles back.
		/// </summary>
		public static bool CreateProcess(string ExeName, string CmdLine, ProcessInfo pi)
		{
			if (pi == null)
				pi = new ProcessInfo();
			// Zeroed 128-byte buffer passed where the native call takes its startup information.
			byte[] si = new byte[128];
			return (CreateProcess(ExeName,CmdLine,IntPtr.Zero,IntPtr.Zero,0,0,IntPtr.Zero,IntPtr.Zero,si,pi) != 0);
		}
		private void myNotifyIcon_Click(object sender, System.EventArgs e)
		{
			try
			{
				IntPtr hwnd = FindWindow(null, myAppName);
				Visible =true;
				SetForegroundWindow(hwnd);
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Queries escape support, then sends SETPOWERMANAGEMENT with the three ints {buffer size
		/// in bytes, 1, power state}; with 4-byte ints the size is 12. Run through Invoke when a
		/// voice call disconnects.
		/// </summary>
		private void myScreenOn(object sender, System.EventArgs e)
		{
			try
			{
				System.IntPtr DC = GetDC(System.IntPtr.Zero);
				int escape = SETPOWERMANAGEMENT;
				if (ExtEscape(DC, QUERYESCSUPPORT, System.Runtime.InteropServices.Marshal.SizeOf(escape.GetType()), ref escape, 0,System.IntPtr.Zero) != System.IntPtr.Zero)
				{
					int[] settings = new int[3];
					settings[0] = 3 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
					settings[1] = 1;// New mode is PowerMode
					settings[2] = (int)VIDEO_POWER_STATE.VideoPowerOn;
					ExtEscape(DC, SETPOWERMANAGEMENT, settings[0],settings, 0, System.IntPtr.Zero);
				}
				// The screen context is released whether or not the escape was supported.
				ReleaseDC(System.IntPtr.Zero, DC);
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Same sequence as myScreenOn with VideoPowerOff, run through Invoke when a voice call
		/// connects so the display is dark during the call.
		/// </summary>
		private void myScreenOff(object sender, System.EventArgs e)
		{
			try
			{
				System.IntPtr DC = GetDC(System.IntPtr.Zero);
				int escape = SETPOWERMANAGEMENT;
				if (ExtEscape(DC, QUERYESCSUPPORT, System.Runtime.InteropServices.Marshal.SizeOf(escape.GetType()), ref escape, 0,System.IntPtr.Zero) != System.IntPtr.Zero)
				{
					int[] settings = new int[3];
					settings[0] = 3 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
					settings[1] = 1;                                        // New mode is PowerMode
					settings[2] = (int)VIDEO_POWER_STATE.VideoPowerOff;
					ExtEscape(DC, SETPOWERMANAGEMENT, settings[0],settings, 0, System.IntPtr.Zero);
				}
				ReleaseDC(System.IntPtr.Zero, DC);
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Plays phoneon.wav from the executable's folder when DisableAudio reads 0; a missing file
		/// or a playback error is ignored. Called when the radio reports full power.
		/// </summary>
		private void mySoundOn()
		{
			UInt32 KeyH;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				int inDisableAudio;
				inDisableAudio = myRegistry.ReadDWord(KeyH, "DisableAudio");				
				if (inDisableAudio == 0)
				{
					try
					{
						// GetDirectoryName of CodeBase gives the install folder; the file name is
						// fixed.
						string stWave = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\phoneon.wav";
						Sound sound = new Sound(stWave);
						sound.Play();
					}
					catch
					{
						;
					}
				}
				myRegistry.CloseKey(KeyH);
			}
		}
		/// <summary>
		/// Counterpart of mySoundOn for phoneoff.wav, called when the radio reports minimum power;
		/// here the try also covers the DisableAudio read.
		/// </summary>
		private void mySoundOff()
		{
			UInt32 KeyH;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				try
				{
					int inDisableAudio;
					inDisableAudio = myRegistry.ReadDWord(KeyH, "DisableAudio");				
					if (inDisableAudio == 0)
					{
						string stWave = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\phoneoff.wav";
						Sound sound = new Sound(stWave);
						sound.Play();
					}
				}
				catch
				{
					;
				}
				myRegistry.CloseKey(KeyH);
			}
		}		
		/// <summary>
		/// Greys out every phone and Bluetooth switch item while a worker runs or after the trial
		/// ends; myControlsPhoneOn/Off and the Bluetooth status methods re-enable them, and the
		/// soft key is left as it is.
		/// </summary>
		private void myDisableControls()
		{
			mnuToolsPhoneOn.Enabled = false;
			mnuToolsPhoneOff.Enabled = false;
			mnuToolsPhoneOffOn.Enabled = false;
			mnuToolsPhoneOffFor.Enabled = false;
			mnuToolsBluetoothOn.Enabled = false;
			mnuToolsBluetoothOff.Enabled = false;
			mnuToolsBluetoothDiscoverable.Enabled = false;
		}		
		/// <summary>
		/// Chooses the next switch time from today's and tomorrow's schedule and any pending
		/// off-until time, registers it with CeRunAppAtTime and shows it in lblSchedule and
		/// lblReason. Times are compared as minutes since midnight, and missing on or off times
		/// default to 07:30 and 22:30.
		/// </summary>
		private void mySetWakeUp()
		{
			UInt32 KeyH;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			string stR = "";
			int inDayOff = 0;
			if (KeyH != 0)
			{
				// DayOfWeek runs from Sunday 0 to Saturday 6; each case loads that day's times
				// into the inOn/inOff fields and the next day's into the inNext locals, so Saturday
				// wraps round to Sunday.
				UInt32 intDayOfWeek = Convert.ToUInt16(DateTime.Now.DayOfWeek);
				int inNextOnHour = 0;
				int inNextOnMin = 0;
				int inNextOffHour = 0;
				int inNextOffMin = 0;
				int inCurrentHour = DateTime.Now.Hour;
				int inCurrentMin = DateTime.Now.Minute;
				switch (intDayOfWeek)
				{
					case 0: //Sun
						inDayOff = myRegistry.ReadDWord(KeyH, "NoSunSch");
						stR = myRegistry.ReadString(KeyH, "SunSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						// Times are stored as "HH:MM": characters 0-1 give the hour and 3-4 the
						// minute, so a value without a leading zero such as "7:30" makes
						// Convert.ToInt16 throw.
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "SunSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoMonSch");
						stR = myRegistry.ReadString(KeyH, "MonSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "MonSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
					case 1: //Mon
						inDayOff = myRegistry.ReadDWord(KeyH, "NoMonSch");
						stR = myRegistry.ReadString(KeyH, "MonSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "MonSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoTueSch");
						stR = myRegistry.ReadString(KeyH, "TueSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "TueSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
					case 2: //Tue
						inDayOff = myRegistry.ReadDWord(KeyH, "NoTueSch");
						stR = myRegistry.ReadString(KeyH, "TueSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "TueSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoWedSch");
						stR = myRegistry.ReadString(KeyH, "WedSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "WedSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
					case 3: //Wed
						inDayOff = myRegistry.ReadDWord(KeyH, "NoWedSch");
						stR = myRegistry.ReadString(KeyH, "WedSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "WedSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoThuSch");
						stR = myRegistry.ReadString(KeyH, "ThuSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "ThuSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
					case 4: //Thu
						inDayOff = myRegistry.ReadDWord(KeyH, "NoThuSch");
						stR = myRegistry.ReadString(KeyH, "ThuSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "ThuSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoFriSch");
						stR = myRegistry.ReadString(KeyH, "FriSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "FriSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
					case 5: //Fri
						inDayOff = myRegistry.ReadDWord(KeyH, "NoFriSch");
						stR = myRegistry.ReadString(KeyH, "FriSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "FriSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoSatSch");
						stR = myRegistry.ReadString(KeyH, "SatSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "SatSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
					case 6: //Sat
						inDayOff = myRegistry.ReadDWord(KeyH, "NoSatSch");
						stR = myRegistry.ReadString(KeyH, "SatSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "SatSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inOffMin = Convert.ToInt16(stR.Substring(3, 2));
						inDayOff = myRegistry.ReadDWord(KeyH, "NoSunSch");
						stR = myRegistry.ReadString(KeyH, "SunSchOn");
						if (stR.Length == 0)
						{
							stR = "07:30";
						}
						inNextOnHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOnMin = Convert.ToInt16(stR.Substring(3, 2));
						stR = myRegistry.ReadString(KeyH, "SunSchOff");
						if (stR.Length == 0)
						{
							stR = "22:30";
						}
						inNextOffHour = Convert.ToInt16(stR.Substring(0, 2));
						inNextOffMin = Convert.ToInt16(stR.Substring(3, 2));
						break;
				}
				// stOn and stOff are today's on and off times; nextOn and nextOff further down are
				// tomorrow's.
				SystemTime stOn;
				stOn = new SystemTime();
				stOn.wYear = Convert.ToUInt16(DateTime.Now.Year);
				stOn.wMonth = Convert.ToUInt16(DateTime.Now.Month);
				stOn.wDayOfWeek = Convert.ToUInt16(DateTime.Now.DayOfWeek);
				stOn.wDay = Convert.ToUInt16(DateTime.Now.Day);
				stOn.wHour = Convert.ToUInt16(inOnHour);
				stOn.wMinute = Convert.ToUInt16(inOnMin);
				stOn.wSecond = 0;
				stOn.wMilliseconds = 0;

				int inTimeOn;
				// Minutes since midnight: 07:30 gives 450 and 22:30 gives 1350.
				inTimeOn = (inOnHour * 60) + inOnMin;
				SystemTime stOff;
				stOff = new SystemTime();
				stOff.wYear = Convert.ToUInt16(DateTime.Now.Year);
				stOff.wMonth = Convert.ToUInt16(DateTime.Now.Month);
				stOff.wDayOfWeek = Convert.ToUInt16(DateTime.Now.DayOfWeek);
				stOff.wDay = Convert.ToUInt16(DateTime.Now.Day);
				stOff.wHour = Convert.ToUInt16(inOffHour);
				stOff.wMinute = Convert.ToUInt16(inOffMin);
				stOff.wSecond = 0;
				stOff.wMilliseconds = 0;

				DateTime objNextDay;
				// AddDays rolls the month and year over, so on the last day of a month tomorrow's
				// times fall on the first of the next.
				objNextDay = DateTime.Now.AddDays(1);

				int inTimeOff;
				inTimeOff = (inOffHour * 60) + inOffMin;
				SystemTime nextOn;
				nextOn = new SystemTime();
				nextOn.wYear = Convert.ToUInt16(objNextDay.Year);
				nextOn.wMonth = Convert.ToUInt16(objNextDay.Month);
				nextOn.wDayOfWeek = Convert.ToUInt16(objNextDay.DayOfWeek);
				nextOn.wDay = Convert.ToUInt16(objNextDay.Day);
				nextOn.wHour = Convert.ToUInt16(inNextOnHour);
				nextOn.wMinute = Convert.ToUInt16(inNextOnMin);
				nextOn.wSecond = 0;
				nextOn.wMilliseconds = 0;

				int inNextTimeOn;
				inNextTimeOn = (inNextOnHour * 60) + inNextOnMin;
				
				SystemTime nextOff;
				nextOff = new SystemTime();
				nextOff.wYear = Convert.ToUInt16(objNextDay.Year);
				nextOff.wMonth = Convert.ToUInt16(objNextDay.Month);
				nextOff.wDayOfWeek = Convert.ToUInt16(objNextDay.DayOfWeek);
				nextOff.wDay = Convert.ToUInt16(objNextDay.Day);
				nextOff.wHour = Convert.ToUInt16(inNextOffHour);
				nextOff.wMinute = Convert.ToUInt16(inNextOffMin);
				nextOff.wSecond = 0;
				nextOff.wMilliseconds = 0;

				int inNextTimeOff;
				inNextTimeOff = (inNextOffHour * 60) + inNextOffMin;

				int inCurrentTime;
				inCurrentTime = (DateTime.Now.Hour * 60) + DateTime.Now.Minute;
				
				// Phone Off until date/ time
				int inPhoneOff = 0;
				string stUntilTime = "";
				SystemTime stUntil;
				stUntil = new SystemTime();

				// A set PhoneOff flag overrides the schedule; its "HH:MM" time is placed on the date
				// that follows it, or on today's date when none does.
				inPhoneOff = myRegistry.ReadDWord(KeyH, "PhoneOff");
				stUntilTime = myRegistry.ReadString(KeyH, "PhoneOffUntil");
				
				// Overide all other times for a 'phone off' until time/ date
				if (Convert.ToBoolean(inPhoneOff) == true)
				{					
					int inUntilHour;
					int inUntilMin;
					inUntilHour = Convert.ToInt16(stUntilTime.Substring(0, 2));
					inUntilMin = Convert.ToInt16(stUntilTime.Substring(3, 2));
					DateTime dtUntilDay = stUntilTime.Length > 5 ? DateTime.Parse(stUntilTime.Substring(6)) : DateTime.Now;

					stUntil.wYear = Convert.ToUInt16(dtUntilDay.Year);
					stUntil.wMonth = Convert.ToUInt16(dtUntilDay.Month);
					stUntil.wDayOfWeek = Convert.ToUInt16(dtUntilDay.DayOfWeek);
					stUntil.wDay = Convert.ToUInt16(dtUntilDay.Day);
					stUntil.wHour = Convert.ToUInt16(inUntilHour);
					stUntil.wMinute = Convert.ToUInt16(inUntilMin);
					stUntil.wSecond = 0;
					stUntil.wMilliseconds = 0;
				}
				#region myCode
				SystemTime stWake;
				stWake = new SystemTime();
				DateTime dtNext = new DateTime();
				string stWakeTime = "";
				string stWakeReason = "";
				// The first branch that fits decides the wake-up. If none fits, for example
				// tomorrow's on and off are equal and both of today's times have passed, stWake
				// stays all-zero and both labels become empty.
				if (Convert.ToBoolean(inPhoneOff) == true)
				{
					stWake = stUntil;                   
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);					
					stWakeTime = "Schedule: On at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Phone temporarily turned off";
				}
				else if (inCurrentTime >= inTimeOn & inCurrentTime >= inTimeOff & inNextTimeOn < inNextTimeOff)
				{
					// Both of today's times have passed and tomorrow's on comes before its off,
					// e.g. now 23:00 (1380) with 07:30/22:30 every day: wake tomorrow at 07:30 to
					// switch on.
					stWake = nextOn;
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);
					stWakeTime = "Schedule: On tomorrow at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Scheduled";
				}
				else if (inCurrentTime >= inTimeOn & inCurrentTime >= inTimeOff & inNextTimeOn > inNextTimeOff)
				{
					// Both of today's times have passed and tomorrow runs overnight (on after
					// off), so tomorrow's off comes first.
					stWake = nextOff;
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);
					stWakeTime = "Schedule: Off tomorrow at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Scheduled";
				}
				else if (inCurrentTime >= inTimeOn & inCurrentTime < inTimeOff)
				{
					// Between today's on and off, e.g. 12:00 (720) with 07:30/22:30: wake today at
					// 22:30 to switch off.
					stWake = stOff;
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);
					stWakeTime = "Schedule: Off at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Scheduled";
				}
				else if (inCurrentTime < inTimeOn & inCurrentTime >= inTimeOff)
				{
					// Between today's off and on in an overnight schedule, e.g. off 06:00, on
					// 22:00, now 12:00: wake at 22:00 to switch on.
					stWake = stOn;
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);
					stWakeTime = "Schedule: On at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Scheduled";
				}
				else if (inCurrentTime < inTimeOn & inCurrentTime < inTimeOff & inTimeOn < inTimeOff)
				{
					// Before both times with on first, e.g. 06:00 with 07:30/22:30: wake today at
					// 07:30.
					stWake = stOn;
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);
					stWakeTime = "Schedule: On at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Scheduled";
				}
				else if (inCurrentTime < inTimeOn & inCurrentTime < inTimeOff & inTimeOn > inTimeOff)
				{
					// Before both times with off first, e.g. 05:00 with on 22:00 and off 06:00:
					// wake today at 06:00 to switch off.
					stWake = stOff;
					dtNext = new DateTime(stWake.wYear, stWake.wMonth, stWake.wDay, stWake.wHour, stWake.wMinute, stWake.wSecond);
					stWakeTime = "Schedule: Off at " + dtNext.ToShortTimeString();
					stWakeReason = "Reason: Scheduled";
				}
				#endregion
				// Runs on every call, including every tick, so the launch time always follows the
				// latest registry values.
				CeRunAppAtTime(stAppPath, ref stWake);
				lblSchedule.Text = stWakeTime;
				lblReason.Text = stWakeReason;
				myRegistry.CloseKey(KeyH);
			}
		}
		/// <summary>
		/// Loads startup settings: shows a pending off-until time in the label, or clears the
		/// off-until values when none is set, then reads the Bluetooth scheduling and no-minimise
		/// options used by frmMain_Load.
		/// </summary>
		private void myLoadRegistry()
		{
			UInt32 KeyH;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			string stTemp = "";
			int inPhoneOff = 0;
			if (KeyH != 0)
			{
				inPhoneOff = myRegistry.ReadDWord(KeyH, "PhoneOff");
				if (inPhoneOff == 1)
				{
					stTemp = myRegistry.ReadString(KeyH, "PhoneOffUntil");
					lblSchedule.Text = "Schedule: On at " + stTemp;
				}
				else
				{
					myPhoneOffUntilCancel();
				}
				inBluetoothSchedule = myRegistry.ReadDWord(KeyH, "BluetoothSchedule");				
				inNoMinimize = myRegistry.ReadDWord(KeyH, "NoMinimize");
				myRegistry.CloseKey(KeyH);
			}
		}
		/// <summary>
		/// Runs on a worker from myPhoneOnThread. If the radio is not at full power it sets FULL,
		/// unlocks the SIM with the stored PIN and asks for automatic network registration. With
		/// Bluetooth scheduling on, Bluetooth is then set to the configured mode. Finally the
		/// wake-up is re-registered, TAPI rebuilt and the controls updated through Invoke, and
		/// clearing boThreadRunning last lets the handlers act again.
		/// </summary>
		private void myPhoneOn()
		{
			UInt32 KeyH = 0;
			
			// Turn the phone on; without a cellular line (none found, or TAPI being rebuilt) the
			// state stays FULL and the radio is left alone.
			LINEEQUIPSTATE lpEquipState = LINEEQUIPSTATE.FULL;
			LINERADIOSUPPORT lpRadioSupport;
			try
			{
				NativeTapi.lineGetEquipmentState(myLine.hLine, out lpEquipState, out lpRadioSupport);
			}
			catch
			{
				;
			}
			if (lpEquipState.ToString() != "FULL")
			{
				// Get PIN
				string stPin = "";
				KeyH = myRegistry.OpenKey("HKLM", stAppKey);
				if (KeyH != 0)
				{
					string stRegPin = myRegistry.ReadString(KeyH, "PIN");	
					// The PIN is stored hashed under "PIN"; an empty result skips the SIM unlock
					// below.
					stPin = myRegistration.UnHash(stRegPin).Trim();
					myRegistry.CloseKey(KeyH);
				}
				// Phone on
				try
				{
					NativeTapi.lineSetEquipmentState(myLine.hLine, LINEEQUIPSTATE.FULL);
				}
				catch
				{
					;
				}
				// Unlock SIM
				if (stPin.Length != 0)
				{
					try
					{
						IntPtr hSim;
						// Submits the PIN with an empty new PIN and releases the SIM handle
						// straight away.
						SimInitialize(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out hSim);
						SimUnlockPhone(hSim,stPin,"");
						SimDeinitialize(hSim);
					}
					catch
					{
						;
					}
				}
				// SIM refresh
				try
				{
					// Automatic registration with no operator name leaves the choice of network to
					// the radio after power-up.
					NativeTapi.lineRegister(myLine.hLine, LINEREGMODE.AUTOMATIC, "", LINEOPFORMAT.NONE);
				}
				catch
				{
					;
				}
			}
			// Power up Bluetooth
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				int inBluetooth = myRegistry.ReadDWord(KeyH, "BluetoothSchedule");
				if (Convert.ToBoolean(inBluetooth) == true)
				{
					int inBluetoothMode = myRegistry.ReadDWord(KeyH, "BluetoothMode");
					// BluetoothMode 2 selects discoverable; any other value, unset included, gives
					// connectable.
					if (inBluetoothMode == 2)
					{
						BthSetMode(RadioMode.Discoverable);
					}
					else
					{
						BthSetMode(RadioMode.Connectable);
					}
				}
				myRegistry.CloseKey(KeyH);
			}
			// Reset wake up event; it shows the next switch in the labels, so it runs on the form's
			// thread.
			this.Invoke(new System.Threading.ThreadStart(mySetWakeUp));
			// Update Labels/ Menus
			myInitialiseTAPI();
			if (boLicensed == true)
			{
				this.Invoke(new System.EventHandler(myControlsPhoneOn));
			}
			if (boMinAfter == true)
			{
				this.Invoke(new System.EventHandler(myMinimizer));
			}
			// Both flags are reset only after the control update, so the next tick sees the
			// finished state.
			boMinAfter = false;
			boThreadRunning = false;
		}
		/// <summary>
		/// Worker counterpart of myPhoneOn: clears any deferred off request, sets the radio to
		/// MINIMUM unless it is already there, powers Bluetooth off when Bluetooth scheduling is
		/// on, then re-registers the wake-up, rebuilds TAPI and updates the controls.
		/// </summary>
		private void myPhoneOff()
		{
			boTurnPhoneOff = false;
			// As in myPhoneOn, without a cellular line the radio is left alone.
			LINEEQUIPSTATE lpEquipState = LINEEQUIPSTATE.MINIMUM;
			LINERADIOSUPPORT lpRadioSupport;
			try
			{
				NativeTapi.lineGetEquipmentState(myLine.hLine, out lpEquipState, out lpRadioSupport);
			}
			catch
			{
				;
			}
			if (lpEquipState.ToString() != "MINIMUM")
			{
				// Phone off
				try
				{
					NativeTapi.lineSetEquipmentState(myLine.hLine, LINEEQUIPSTATE.MINIMUM);
				}
				catch
				{
					;
				}
			}
			// Power down Bluetooth
			UInt32 KeyH;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				int inBluetooth = myRegistry.ReadDWord(KeyH, "BluetoothSchedule");
				if (Convert.ToBoolean(inBluetooth) == true)
				{
					BthSetMode(RadioMode.PowerOff);
				}
				myRegistry.CloseKey(KeyH);
			}
			// Reset wake up event; it shows the next switch in the labels, so it runs on the form's
			// thread.
			this.Invoke(new System.Threading.ThreadStart(mySetWakeUp));
			// Update Labels/ Menus
			myInitialiseTAPI();
			if (boLicensed == true)
			{
				this.Invoke(new System.EventHandler(myControlsPhoneOff));
			}
			if (boMinAfter == true)
			{
				this.Invoke(new System.EventHandler(myMinimizer));
			}
			boMinAfter = false;
			boThreadRunning = false;
		}
		/// <summary>
		/// Both halves run on the same worker; the three-second pause separates power-down from
		/// power-up, and myPhoneOn then re-registers the wake-up and updates the controls again.
		/// </summary>
		private void myPhoneOffOn()
		{
			// Turn the phone off and on
			myPhoneOff();
			System.Threading.Thread.Sleep(3000);
			myPhoneOn();
		}
		/// <summary>
		/// Marks the app busy and greys the switch items on the calling thread before the worker
		/// starts, so no second switch can begin meanwhile; the same holds for the two methods
		/// below.
		/// </summary>
		private void myPhoneOnThread()
		{
			boThreadRunning = true;
			myDisableControls();
			System.Threading.Thread phoneThread = new System.Threading.Thread(new System.Threading.ThreadStart(myPhoneOn));
			phoneThread.Start();
		}
		private void myPhoneOffThread()
		{
			boThreadRunning = true;
			myDisableControls();
			System.Threading.Thread phoneThread = new System.Threading.Thread(new System.Threading.ThreadStart(myPhoneOff));
			phoneThread.Start();
		}
		private void myPhoneOffOnThread()
		{
			boThreadRunning = true;
			myDisableControls();
			System.Threading.Thread phoneThread = new System.Threading.Thread(new System.Threading.ThreadStart(myPhoneOffOn));
			phoneThread.Start();
		}
		/// <summary>
		/// Ends any off-until period: PhoneOff is written as a string built from char code 0 and
		/// given type REG_DWORD, and PhoneOffUntil is emptied. The label reads "Updating..." until
		/// mySetWakeUp rewrites it.
		/// </summary>
		private void myPhoneOffUntilCancel()
		{
			// Reset 'phone off until'
			UInt32 KeyH = 0;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				myRegistry.WriteString(KeyH, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(Convert.ToInt32(false))));
				myRegistry.WriteString(KeyH, "PhoneOffUntil", "REG_SZ", "");
				myRegistry.CloseKey(KeyH);
				lblSchedule.Text = "Schedule: Updating...";
			}
		}
		/// <summary>
		/// Starts the off switch, then stores PhoneOff as 1 and the return time as zero-padded
		/// "HH:MM" followed by its date, which Timer_Tick and mySetWakeUp read back. Example: 5
		/// minutes from 09:58 on 1 May 2026 gives "10:03 2026-05-01".
		/// </summary>
		private void myPhoneOffXMins(int inMins)
		{
			UInt32 KeyH = 0;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				myPhoneOffThread();
				myRegistry.WriteString(KeyH, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(Convert.ToInt32(true))));
				DateTime datOffUntil = DateTime.Now;
				datOffUntil = datOffUntil.AddMinutes(inMins);
				string stUntilHour = datOffUntil.Hour.ToString();
				// Pads single-digit values, e.g. hour 9 becomes "09", so the fixed Substring
				// positions used by the readers still work.
				if (stUntilHour.Length < 2)
				{
					stUntilHour = "0" + stUntilHour;
				}
				datOffUntil = DateTime.Now;
				datOffUntil = datOffUntil.AddMinutes(inMins);
				string stUntilMin = datOffUntil.Minute.ToString();
				if (stUntilMin.Length < 2)
				{
					stUntilMin = "0" + stUntilMin;
				}
				string stUntilTime = stUntilHour + ":" + stUntilMin;
				// The until date follows the time, so that a period past midnight ends on its day.
				myRegistry.WriteString(KeyH, "PhoneOffUntil", "REG_SZ", stUntilTime + datOffUntil.ToString(" yyyy-MM-dd"));
				myRegistry.CloseKey(KeyH);
				lblSchedule.Text = "Schedule: On at " + stUntilTime;
			}
            // Recomputes the wake-up so the off-until time becomes the next launch time.
            mySetWakeUp();
		}
		private void myBluetoothOn()
		{
			if (!boThreadRunning && boLicensed == true)
			{
				UInt32 KeyH;
				KeyH = myRegistry.OpenKey("HKLM", stAppKey);
				int inBluetoothMode = 0;
				if (KeyH != 0)
				{
					inBluetoothMode = myRegistry.ReadDWord(KeyH, "BluetoothMode");
					if (inBluetoothMode == 2)
					{
						try
						{
							lblBluetooth.Text = "Bluetooth: On (Discoverable)";
							BthSetMode(RadioMode.Discoverable);
						}
						catch
						{
							lblBluetooth.Text = "";
						}
					}
					else
					{
						try
						{
							lblBluetooth.Text = "Bluetooth: On (Connectable)";
							BthSetMode(RadioMode.Connectable);
						}
						catch
						{
							lblBluetooth.Text = "";
						}
					}
					myRegistry.CloseKey(KeyH);
				}
			}
		}
		/// <summary>
		/// The label is set before the mode change; only an exception blanks it, and the next tick
		/// rewrites it through myUpdateBluetoothStatus.
		/// </summary>
		private void myBluetoothConnectable()
		{
			if (!boThreadRunning && boLicensed == true)
			{
				try
				{
					lblBluetooth.Text = "Bluetooth: On (Connectable)";
					BthSetMode(RadioMode.Connectable);
				}
				catch
				{
					lblBluetooth.Text = "";
				}
			}
		}
		/// <summary>
		/// Same pattern as myBluetoothConnectable for discoverable mode.
		/// </summary>
		private void myBluetoothDiscoverable()
		{
			if (!boThreadRunning && boLicensed == true)
			{
				try
				{
					lblBluetooth.Text = "Bluetooth: On (Discoverable)";
					BthSetMode(RadioMode.Discoverable);
				}
				catch
				{
					lblBluetooth.Text = "";
				}
			}
		}
		/// <summary>
		/// Same pattern for powering Bluetooth off.
		/// </summary>
		private void myBluetoothOff()
		{
			if (!boThreadRunning && boLicensed == true)
			{
				try
				{
					lblBluetooth.Text = "Bluetooth: Off";
					BthSetMode(RadioMode.PowerOff);
				}
				catch
				{
					lblBluetooth.Text = "";
				}
			}
		}
		
		// Modify the shortcut file in startup folder
		private void myEnableMinimize()
		{
			// Rewrites the startup shortcut so the app starts minimised. The file is a single
			// "<length>#<target>" line, and the target gains a trailing " m"; e.g. the target
			// "\Program Files\a.exe" in quotes plus " m" is 24 characters, giving a line starting
			// "24#". Any error, such as a missing shortcut, is ignored.
			try
			{
				string fnShortcut = "\\Storage\\Windows\\StartUp\\mPhoneSchedule.lnk";
				StreamReader myStreamReader = new StreamReader(fnShortcut);
				string stShortcut = myStreamReader.ReadLine();
				myStreamReader.Close();
				// Rewritten only when the line does not already end in "m", so repeated loads
				// leave the file alone.
				if (!(stShortcut.EndsWith("m")))
				{
					stShortcut = "\"" + Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\" m";
					stShortcut = Convert.ToString(stShortcut.Length) + "#" + stShortcut;
					File.Delete (fnShortcut);
					StreamWriter myStreamWriter = new StreamWriter(fnShortcut, false);
					myStreamWriter.Write(stShortcut);
					myStreamWriter.Close();
				}
			}
			catch
			{
				;
			}
		}
		private void myDisableMinimize()
		{
			// Inverse of myEnableMinimize: when the line ends in "m" it is rewritten with the
			// quoted target alone and the new length prefix.
			try
			{
				string fnShortcut = "\\Storage\\Windows\\StartUp\\mPhoneSchedule.lnk";
				StreamReader myStreamReader = new StreamReader(fnShortcut);
				string stShortcut = myStreamReader.ReadLine();
				myStreamReader.Close();
				if (stShortcut.EndsWith("m"))
				{
					stShortcut = "\"" + Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\"";
					stShortcut = Convert.ToString(stShortcut.Length) + "#" + stShortcut;
					File.Delete (fnShortcut);
					StreamWriter myStreamWriter = new StreamWriter(fnShortcut, false);
					myStreamWriter.Write(stShortcut);
					myStreamWriter.Close();
				}
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// After confirmation the listed options and all schedule values are written empty, so
		/// mySetWakeUp and Timer_Tick fall back to 07:30 and 22:30. The wake-up is recomputed
		/// whether or not the reset was confirmed.
		/// </summary>
		private void mnuToolsDefault_Click(object sender, System.EventArgs e)
		{
			string stMsg = "Reset all settings to default values?";
			string stTitle = myAppName;
			DialogResult drResult = MessageBox.Show(stMsg, stTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (drResult == DialogResult.Yes)
			{
				UInt32 KeyH;
				// Revert to Defaults
				KeyH = myRegistry.OpenKey("HKLM", stAppKey);
				if (KeyH != 0)
				{
					// Options
					myRegistry.WriteString(KeyH, "AllowClose", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "NoMinimize", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "DisableAudio", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "BluetoothMode", "REG_DWORD", "");
					// Schedule
					myRegistry.WriteString(KeyH, "NoMonSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "MonSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "MonSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "NoTueSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "TueSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "TueSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "NoWedSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "WedSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "WedSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "NoThuSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "ThuSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "ThuSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "NoFriSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "FriSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "FriSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "NoSatSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "SatSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "SatSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "NoSunSch", "REG_DWORD", "");
					myRegistry.WriteString(KeyH, "SunSchOn", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "SunSchOff", "REG_SZ", "");
					myRegistry.WriteString(KeyH, "DoNotUseMonForAll", "REG_DWORD", "");
					myRegistry.CloseKey(KeyH);
				}
			}
			mySetWakeUp();
		}
		#endregion
		#region myEventHandlers
		/// <summary>
		/// When idle and licensed, each tick refreshes the Bluetooth status, loads today's
		/// schedule, ends an expired off-until period, starts a scheduled on or off when the
		/// current hour and minute equal a set time, and re-registers the wake-up. Matching is per
		/// minute, so later ticks in that minute act again once boThreadRunning is clear; myPhoneOn
		/// and myPhoneOff then find the radio already in the target state and skip the change.
		/// </summary>
		private void Timer_Tick(object sender, System.EventArgs e)
		{
			// Lets queued window messages run before the tick does its registry work.
			Application.DoEvents();
			if (!boThreadRunning && boLicensed == true)
			{
				// Update Bluetooth status.
				myUpdateBluetoothStatus();
				// Parse schedule.
				bool boUseThisDay = false;
				Int32 intCurrentDay;
				intCurrentDay = Convert.ToUInt16(DateTime.Now.DayOfWeek);
				int inHour = DateTime.Now.Hour;
				int inMin = DateTime.Now.Minute;
				UInt32 KeyH;
				KeyH = myRegistry.OpenKey("HKLM", stAppKey);
				string stR = "";
				int inDayOff = 0;
				if (KeyH != 0)
				{
					switch (intCurrentDay)
					{
						case 0: //Sun
							// A NoXxxSch value of 1 stops that day's scheduled switches; the
							// off-until check below still runs.
							inDayOff = myRegistry.ReadDWord(KeyH, "NoSunSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "SunSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "SunSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
						case 1: //Mon
							inDayOff = myRegistry.ReadDWord(KeyH, "NoMonSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "MonSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "MonSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
						case 2: //Tue
							inDayOff = myRegistry.ReadDWord(KeyH, "NoTueSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "TueSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "TueSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
						case 3: //Wed
							inDayOff = myRegistry.ReadDWord(KeyH, "NoWedSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "WedSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "WedSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
						case 4: //Thu
							inDayOff = myRegistry.ReadDWord(KeyH, "NoThuSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "ThuSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "ThuSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
						case 5: //Fri
							inDayOff = myRegistry.ReadDWord(KeyH, "NoFriSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "FriSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "FriSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
						case 6: //Sat
							inDayOff = myRegistry.ReadDWord(KeyH, "NoSatSch");
							if (inDayOff == 1)
							{
								boUseThisDay = false;
							}
							else
							{
								boUseThisDay = true;
							}
							stR = myRegistry.ReadString(KeyH, "SatSchOn");
							if (stR.Length == 0)
							{
								stR = "07:30";
							}
							inOnHour = Convert.ToInt16(stR.Substring(0, 2));
							inOnMin = Convert.ToInt16(stR.Substring(3, 2));
							stR = myRegistry.ReadString(KeyH, "SatSchOff");
							if (stR.Length == 0)
							{
								stR = "22:30";
							}
							inOffHour = Convert.ToInt16(stR.Substring(0, 2));
							inOffMin = Convert.ToInt16(stR.Substring(3, 2));
							break;
					}

					int intCurrentTime = (DateTime.Now.Hour * 60) + DateTime.Now.Minute;
					int intOffTime;
					int inPhoneOff = 0;
					string stUntilTime = "";
					inPhoneOff = myRegistry.ReadDWord(KeyH, "PhoneOff");
					stUntilTime = myRegistry.ReadString(KeyH, "PhoneOffUntil");
					if (inPhoneOff == 1)
					{
						try
						{
							int inUntilHour;
							int inUntilMin;
							inUntilHour = Convert.ToInt16(stUntilTime.Substring(0, 2));
							inUntilMin = Convert.ToInt16(stUntilTime.Substring(3, 2));
							intOffTime = (inUntilHour * 60) + inUntilMin;
							// A date after the time moves the minute by the days from today to it.
							if (stUntilTime.Length > 5)
							{
								intOffTime += (DateTime.Parse(stUntilTime.Substring(6)) - DateTime.Today).Days * 24 * 60;
							}
							// The off-until period ends once its minute is at or before the
							// current one; e.g. "10:03" (603) ends on the first tick from 10:03,
							// and "00:10" of tomorrow (1450) not before midnight. The phone is
							// switched on, minimised afterwards, and both off-until values are
							// cleared.
							if (intOffTime <= intCurrentTime)
							{
								// Turn phone on and back on schedule.
								lblSchedule.Text = "Schedule: Updating...";
								boMinAfter = true;
								myPhoneOnThread();
								myRegistry.WriteString(KeyH, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
								myRegistry.WriteString(KeyH, "PhoneOffUntil", "REG_SZ", "");
							}
						}
						catch
						{
							;
						}
					}
					if (boUseThisDay == true)
					{
						// When the on and off times are equal, the on switch starts first and sets
						// boThreadRunning, so the off check below does nothing.
						if (inOnHour == inHour & inOnMin == inMin && !boThreadRunning)
						{
							boMinAfter = true;
							myPhoneOnThread();
						}
						if (inOffHour == inHour & inOffMin == inMin)
						{
							boMinAfter = true;
							// During a connected call the off switch is handed to the disconnect
							// message instead of cutting the call.
							if (boPhoneIsConnected == true)
							{
								boTurnPhoneOff = true;
							}
							else if (!boThreadRunning && boLicensed == true)
							{
								myPhoneOffThread();
							}
						}
					}
					// Re-registered on every tick, so edits made in the schedule form take effect
					// within a second.
					mySetWakeUp();
					myRegistry.CloseKey(KeyH);
				}
			}
			// An exit requested by "x" waits until no switch is running, so a switch requested by
			// "n" or "f" finishes first.
			if (!boThreadRunning & boExit == true)
			{
				if (myLine != null)
				{
					try
					{
						myLine.Dispose();
						myLine = null;
					}
					catch
					{
						;
					}
				}
				if (myTapi != null)
				{
					try
					{
						myTapi.Shutdown();
						myTapi = null;
					}
					catch
					{
						;
					}
				}
				CeRunAppAtTimeCancel(stAppPath, null);
				Application.Exit();
			}
		}
		/// <summary>
		/// Closing is cancelled unless the program itself is exiting; the app exits only when
		/// AllowClose is 1 and no switch is running, after releasing TAPI and cancelling the
		/// wake-up. Otherwise closing leaves it running with its timer active.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Application.Exit raises Closing too: the program's own exit goes through.
			if (boExit == true)
			{
				return;
			}
			e.Cancel = true;
			UInt32 KeyH;
			KeyH = myRegistry.OpenKey("HKLM", stAppKey);
			if (KeyH != 0)
			{
				int inAllowClose;
				inAllowClose = myRegistry.ReadDWord(KeyH, "AllowClose");
				myRegistry.CloseKey(KeyH);
				if (!boThreadRunning & inAllowClose == 1)
				{
					if (myLine != null)
					{
						try
						{
							myLine.Dispose();
							myLine = null;
						}
						catch
						{
							;
						}
					}
					if (myTapi != null)
					{
						try
						{
							myTapi.Shutdown();
							myTapi = null;
						}
						catch
						{
							;
						}
					}
					CeRunAppAtTimeCancel(stAppPath, null);
					boExit = true;
					Application.Exit();
				}
			}
		}
		/// <summary>
		/// Manual switches cancel any off-until period first so its expiry does not switch the
		/// phone back on; the Off and Cycle handlers below do the same.
		/// </summary>
		private void mnuToolsPhoneOn_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffUntilCancel();
				myPhoneOnThread();
			}
		}
		private void mnuToolsPhoneOff_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffUntilCancel();
				myPhoneOffThread();
			}
		}
		private void mnuToolsPhoneOffOn_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffUntilCancel();
				myPhoneOffOnThread();
			}
		}
		/// <summary>
		/// Each "Off For" item passes its minutes to myPhoneOffXMins; the submenu is enabled only
		/// while the phone is shown as on.
		/// </summary>
		private void mnuToolsPhoneOff5Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(5);
			}
		}
		private void mnuToolsPhoneOff10Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(10);
			}
		}

		private void mnuToolsPhoneOff15Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(15);
			}
		}
		private void mnuToolsPhoneOff30Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(30);
			}
		}
		private void mnuToolsPhoneOff45Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(45);
			}
		}
		private void mnuToolsPhoneOff60Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(60);
			}
		}
		private void mnuToolsPhoneOff120Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(120);
			}
		}
		private void mnuToolsPhoneOff180Mins_Click(object sender, System.EventArgs e)
		{
			if (!boThreadRunning && boLicensed == true)
			{
				myPhoneOffXMins(180);
			}
		}
		/// <summary>
		/// "On (Connectable)" always selects connectable mode, whatever the BluetoothMode option
		/// says.
		/// </summary>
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
		private void mnuToolsSchedule_Click(object sender, System.EventArgs e)
		{
			// Shown modelessly; the next tick rereads the registry, so saved schedule changes need
			// no further signal.
			Form frmScheduleForm = new frmSchedule();
			frmScheduleForm.Show();
		}
		private void mnuToolsOptions_Click(object sender, System.EventArgs e)
		{
			Form frmOptionsForm = new frmOptions();
			frmOptionsForm.Show();
		}
		
		/// <summary>
		/// The soft key's current text decides the action: "Phone On" switches on and any other
		/// text switches off, and myControlsPhoneOn/Off keep the text in step with the radio.
		/// </summary>
		private void mnuPhoneOffOn_Click(object sender, System.EventArgs e)
		{
			if (mnuPhoneOffOn.Text == "Phone On")
			{
				if (!boThreadRunning && boLicensed == true)
				{
					myPhoneOffUntilCancel();
					myPhoneOnThread();
				}
			}
			else
			{
				if (!boThreadRunning && boLicensed == true)
				{
					myPhoneOffUntilCancel();
					myPhoneOffThread();
				}
			}
		}

		/// <summary>
		/// Keeps the header panel full width and right-aligns the two 240-pixel images; e.g. a
		/// 320-pixel-wide client area puts them at x = 80.
		/// </summary>
		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			panel.Width = this.ClientRectangle.Width;
			pictureBox1.Left = this.ClientRectangle.Width - 240;
			pictureBox2.Left = this.ClientRectangle.Width - 240;
		}
		#endregion
	}
}
