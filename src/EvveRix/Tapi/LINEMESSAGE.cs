/*
 * One message as lineGetMessage returns it. ToString names it as the line message handlers match
 * it: "LINE_APPNEWCALL", "LINE_CALLINFO:MEDIAMODE", "LINE_CALLSTATE:CONNECTED",
 * "LINE_CALLSTATE:DISCONNECTED:NORMAL" (with the disconnect mode), and for the radio
 * "devspec:LINE_EQUIPSTATECHANGE:FULL" or ":MINIMUM" (the new equipment state).
 */
using System;
using System.Runtime.InteropServices;
using EvveRix.Tapi.Win32;

namespace EvveRix.Tapi
{
	/// <summary>
	/// Sequential layout keeps the fields in the order lineGetMessage writes them; the IntPtr
	/// fields take the process's pointer width, so the order and types must not change.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct LINEMESSAGE
	{
		public int hDevice;
		public int dwMessageID;
		public IntPtr dwCallbackInstance;
		public IntPtr dwParam1;
		public IntPtr dwParam2;
		public IntPtr dwParam3;

		public const int LINE_CALLINFO = 1, LINE_CALLSTATE = 2, LINE_DEVSPECIFIC = 4, LINE_APPNEWCALL = 23;
		public const int LINECALLINFOSTATE_MEDIAMODE = 0x00000010;
		public const int LINECALLSTATE_CONNECTED = 0x00000100, LINECALLSTATE_DISCONNECTED = 0x00004000;
		public const int LINEDISCONNECTMODE_NORMAL = 0x00000001;
		public const int LINE_EQUIPSTATECHANGE = 0x00000100;

		public override string ToString()
		{
			// Both parameters are read as 32-bit values so they can be compared with the constants
			// below and printed as eight hex digits.
			int param1 = dwParam1.ToInt32(), param2 = dwParam2.ToInt32();
			switch (dwMessageID)
			{
				case LINE_APPNEWCALL:
					return "LINE_APPNEWCALL";
				case LINE_CALLINFO:
					// For example, param1 0x10 gives "LINE_CALLINFO:MEDIAMODE", while 0x20 gives
					// "LINE_CALLINFO:00000020".
					return "LINE_CALLINFO:" + (param1 == LINECALLINFOSTATE_MEDIAMODE ? "MEDIAMODE" : param1.ToString("X8"));
				case LINE_CALLSTATE:
					if (param1 == LINECALLSTATE_CONNECTED)
						return "LINE_CALLSTATE:CONNECTED";
					if (param1 == LINECALLSTATE_DISCONNECTED)
						return "LINE_CALLSTATE:DISCONNECTED:" + (param2 == LINEDISCONNECTMODE_NORMAL ? "NORMAL" : param2.ToString("X8"));
					return "LINE_CALLSTATE:" + param1.ToString("X8");
				case LINE_DEVSPECIFIC:
					if (param1 == LINE_EQUIPSTATECHANGE)
						return "devspec:LINE_EQUIPSTATECHANGE:" + (LINEEQUIPSTATE)param2;
					return "devspec:" + param1.ToString("X8");
			}
			// Any other message id is printed in decimal, for example "LINE_MESSAGE:3".
			return "LINE_MESSAGE:" + dwMessageID;
		}
	}
}
