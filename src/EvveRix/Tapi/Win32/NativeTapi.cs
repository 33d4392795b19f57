/*
 * The TAPI line functions of coredll and the extended TAPI (radio) functions of cellcore, with the
 * extended TAPI enums they take.
 */
using System;
using System.Runtime.InteropServices;

namespace EvveRix.Tapi.Win32
{
	/// <summary>
	/// LINEMESSAGE.ToString casts an equipment-state message's param2 to this enum.
	/// </summary>
	public enum LINEEQUIPSTATE
	{
		MINIMUM = 0x00000001,
		RXONLY = 0x00000002,
		TXONLY = 0x00000003,
		NOTXRX = 0x00000004,
		FULL = 0x00000005
	}

	/// <summary>
	/// Returned with the equipment state by lineGetEquipmentState.
	/// </summary>
	public enum LINERADIOSUPPORT
	{
		OFF = 0x00000001,
		ON = 0x00000002,
		UNKNOWN = 0x00000003
	}

	/// <summary>
	/// The registration mode given to lineRegister.
	/// </summary>
	public enum LINEREGMODE
	{
		AUTOMATIC = 0x00000001,
		MANUAL = 0x00000002,
		MANAUTO = 0x00000003
	}

	/// <summary>
	/// Tells lineRegister how lpszOperator is written; NONE is 0 and the others are single bits.
	/// </summary>
	public enum LINEOPFORMAT
	{
		NONE = 0x00000000,
		ALPHASHORT = 0x00000001,
		ALPHALONG = 0x00000002,
		NUMERIC = 0x00000004
	}

	public class NativeTapi
	{
		/// <summary>
		/// The starting version Tapi offers lineInitializeEx; the call can lower it.
		/// </summary>
		public const int TAPI_CURRENT_VERSION = 0x00020000;
		/// <summary>
		/// Has lineInitializeEx report messages through an event, which lineGetMessage then waits
		/// on.
		/// </summary>
		public const int LINEINITIALIZEEXOPTION_USEEVENT = 0x00000002;

		/// <summary>
		/// Sequential layout keeps the native field order; hEvent is IntPtr so its width follows
		/// the process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct LINEINITIALIZEEXPARAMS
		{
			public int dwTotalSize;
			public int dwNeededSize;
			public int dwUsedSize;
			public int dwOptions;
			public IntPtr hEvent;
			public int dwCompletionKey;
		}

		/// <summary>
		/// No CharSet is given, so the module-wide Unicode default applies and lpszFriendlyAppName
		/// goes as UTF-16.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern int lineInitializeEx(out IntPtr lphLineApp, IntPtr hInstance, IntPtr lpfnCallback,
			string lpszFriendlyAppName, out int lpdwNumDevs, ref int lpdwAPIVersion, ref LINEINITIALIZEEXPARAMS lpLineInitializeExParams);

		[DllImport("coredll.dll")]
		public static extern int lineShutdown(IntPtr hLineApp);

		[DllImport("coredll.dll")]
		public static extern int lineGetDevCaps(IntPtr hLineApp, int dwDeviceID, int dwAPIVersion, int dwExtVersion, IntPtr lpLineDevCaps);

		[DllImport("coredll.dll")]
		public static extern int lineOpen(IntPtr hLineApp, int dwDeviceID, out IntPtr lphLine, int dwAPIVersion, int dwExtVersion,
			IntPtr dwCallbackInstance, LINECALLPRIVILEGE dwPrivileges, LINEMEDIAMODE dwMediaModes, IntPtr lpCallParams);

		[DllImport("coredll.dll")]
		public static extern int lineClose(IntPtr hLine);

		/// <summary>
		/// dwTimeout is in milliseconds; Tapi treats a return of 0 as a message taken.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern int lineGetMessage(IntPtr hLineApp, out LINEMESSAGE lpMessage, int dwTimeout);

		/// <summary>
		/// Both out values are written as 32-bit enum values.
		/// </summary>
		[DllImport("cellcore.dll")]
		public static extern int lineGetEquipmentState(IntPtr hLine, out LINEEQUIPSTATE lpdwEquipmentState, out LINERADIOSUPPORT lpdwRadioSupport);

		[DllImport("cellcore.dll")]
		public static extern int lineSetEquipmentState(IntPtr hLine, LINEEQUIPSTATE dwEquipmentState);

		/// <summary>
		/// lpszOperator is passed as UTF-16 under the module's Unicode default.
		/// </summary>
		[DllImport("cellcore.dll")]
		public static extern int lineRegister(IntPtr hLine, LINEREGMODE dwRegisterMode, string lpszOperator, LINEOPFORMAT dwOperatorFormat);
	}
}
