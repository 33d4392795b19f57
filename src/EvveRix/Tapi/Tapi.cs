/*
 * A TAPI line application: Initialize registers it (lineInitializeEx, messages by event) and
 * starts a background thread that takes each message with lineGetMessage and raises LineMessage
 * on that thread. Shutdown ends it without waiting for that thread, so a LineMessage handler may
 * call it.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using EvveRix.Tapi.Win32;

namespace EvveRix.Tapi
{
	public class Tapi
	{
		public delegate void MessageHandler(LINEMESSAGE msg);
		public event MessageHandler LineMessage;

		private IntPtr m_hLineApp;
		private int m_numDevices;
		/// <summary>
		/// Passed by ref to lineInitializeEx, which can lower it to the version it agrees to;
		/// GetDevCaps and CreateLine reuse the result.
		/// </summary>
		private int m_apiVersion = NativeTapi.TAPI_CURRENT_VERSION;
		/// <summary>
		/// Volatile so the message thread sees Shutdown's false without a cached copy.
		/// </summary>
		private volatile bool m_running;

		public int NumDevices
		{
			get { return m_numDevices; }
		}

		public void Initialize()
		{
			NativeTapi.LINEINITIALIZEEXPARAMS initParams = new NativeTapi.LINEINITIALIZEEXPARAMS();
			// The native call reads dwTotalSize, so it must hold the marshalled size before the
			// call.
			initParams.dwTotalSize = Marshal.SizeOf(initParams);
			initParams.dwOptions = NativeTapi.LINEINITIALIZEEXOPTION_USEEVENT;
			Check(NativeTapi.lineInitializeEx(out m_hLineApp, IntPtr.Zero, IntPtr.Zero, "EvveRix.Tapi", out m_numDevices, ref m_apiVersion, ref initParams), "lineInitializeEx");
			// Set before the thread starts; otherwise the loop could exit at once.
			m_running = true;
			Thread messages = new Thread(new ThreadStart(MessageLoop));
			messages.IsBackground = true;
			messages.Start();
		}

		public void Shutdown()
		{
			m_running = false;
			NativeTapi.lineShutdown(m_hLineApp);
		}

		public void GetDevCaps(int deviceID, out LINEDEVCAPS caps)
		{
			// The block is 1024 bytes; GetString returns "" for any name outside it.
			caps = new LINEDEVCAPS(1024);
			IntPtr native = caps.ToNative();
			int result = NativeTapi.lineGetDevCaps(m_hLineApp, deviceID, m_apiVersion, 0, native);
			// FromNative runs before Check, so the native copy is freed even when the call fails.
			caps.FromNative(native);
			Check(result, "lineGetDevCaps");
		}

		public Line CreateLine(int deviceID, LINEMEDIAMODE mediaModes, LINECALLPRIVILEGE privileges)
		{
			IntPtr hLine;
			Check(NativeTapi.lineOpen(m_hLineApp, deviceID, out hLine, m_apiVersion, 0, IntPtr.Zero, privileges, mediaModes, IntPtr.Zero), "lineOpen");
			return new Line(hLine);
		}

		private void MessageLoop()
		{
			// lineGetMessage waits at most 200 ms, so a cleared m_running is seen within about
			// that long.
			IntPtr hLineApp = m_hLineApp;
			LINEMESSAGE msg;
			while (m_running)
			{
				// m_running is checked again after the wait, so a message taken after Shutdown is
				// not raised.
				if (NativeTapi.lineGetMessage(hLineApp, out msg, 200) == 0 && m_running && LineMessage != null)
					LineMessage(msg);
			}
		}

		private static void Check(int result, string function)
		{
			// Any nonzero result throws, with the function name and the code in hex.
			if (result != 0)
				throw new InvalidOperationException(function + " failed: 0x" + result.ToString("X8"));
		}
	}
}
