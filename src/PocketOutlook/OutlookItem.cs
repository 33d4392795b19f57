/*
 * Abstract base for calendar items that holds the owning Application and a raw native item
 * pointer; Save, Delete and Copy simply forward to the subclass hooks.
 */
using System;
using IntPtr = System.IntPtr;

namespace PocketOutlook
{
	public abstract class OutlookItem
	{
		/// <summary>
		/// Appointments are the only item kind defined, with the value 1.
		/// </summary>
		public enum ItemType { AppointmentItem = 1};

		private Application m_application;
		/// <summary>
		/// Stored exactly as passed in; nothing in this class releases it.
		/// </summary>
		private IntPtr m_pIItem;		// raw item pointer
	
		protected abstract void doSave ();
		protected abstract void doDelete ();
		protected abstract OutlookItem doCopy ();

		/// <summary>
		/// pIItem is passed by ref but only read, so the caller's variable is left unchanged.
		/// </summary>
		protected OutlookItem(Application application, ref IntPtr pIItem)
		{
			m_application = application;
			m_pIItem = pIItem;
		}

		public Application Application
		{
			get
			{
				return m_application;
			}
		}

		protected IntPtr RawItemPtr
		{
			get
			{
				return m_pIItem;
			}
		}

		public void Save()
		{
			doSave();
		}

		public void Delete()
		{
			doDelete();
		}

		public OutlookItem Copy()
		{
			return doCopy();
		}
	}
}
