/*
 * A calendar appointment; Start and End come from the native item as OLE automation dates.
 * Saving, deleting and copying appointments are not done by this program.
 */
using System;
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

namespace PocketOutlook
{
	public class Appointment : OutlookItem
	{
		[DllImport("PocketOutlook.dll", EntryPoint = "Appointment_GetStart")]
		private static extern Int32 GetStart(IntPtr pIAppointment, out double start);

		[DllImport("PocketOutlook.dll", EntryPoint = "Appointment_GetEnd")]
		private static extern Int32 GetEnd(IntPtr pIAppointment, out double end);

		internal Appointment(Application application, ref IntPtr pIItem)
			: base(application, ref pIItem)
		{
		}

		~Appointment()
		{
			PocketOutlook.ReleaseCOMPtr(RawItemPtr);
		}

		public DateTime Start
		{
			get
			{
				double start;
				PocketOutlook.CheckHRESULT(GetStart(RawItemPtr, out start));
				return DateTime.FromOADate(start);
			}
		}

		public DateTime End
		{
			get
			{
				double end;
				PocketOutlook.CheckHRESULT(GetEnd(RawItemPtr, out end));
				return DateTime.FromOADate(end);
			}
		}

		protected override void doSave()
		{
			throw new NotSupportedException();
		}

		protected override void doDelete()
		{
			throw new NotSupportedException();
		}

		protected override OutlookItem doCopy()
		{
			throw new NotSupportedException();
		}
	}
}
