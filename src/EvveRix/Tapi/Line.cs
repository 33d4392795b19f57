/*
 * An open TAPI line (Tapi.CreateLine); hLine is the handle the radio functions take. Dispose closes it.
 */
using System;
using EvveRix.Tapi.Win32;

namespace EvveRix.Tapi
{
	public class Line : IDisposable
	{
		public IntPtr hLine;

		internal Line(IntPtr hLine)
		{
			this.hLine = hLine;
		}

		public void Dispose()
		{
			if (hLine != IntPtr.Zero)
			{
				NativeTapi.lineClose(hLine);
				hLine = IntPtr.Zero;
			}
		}
	}
}
