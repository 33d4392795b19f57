/*
 * A collection of calendar items. Restrict gives the items that match a filter such as
 * [Start] >= "date" and [AllDayEvent] = false and ([BusyStatus] = 0 or [BusyStatus] = 2);
 * Sort orders the collection by a field ("[Start]", "[End]"); Item counts from 1.
 */
using System;
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

namespace PocketOutlook
{
	public class ItemCollection
	{
		[DllImport("PocketOutlook.dll", EntryPoint = "Items_GetCount")]
		private static extern Int32 GetCount(IntPtr pIItems, out int count);

		[DllImport("PocketOutlook.dll", EntryPoint = "Items_Restrict")]
		private static extern Int32 Restrict(IntPtr pIItems, string restriction, out IntPtr ppIItems);

		[DllImport("PocketOutlook.dll", EntryPoint = "Items_Sort")]
		private static extern Int32 Sort(IntPtr pIItems, string property, int descending);

		[DllImport("PocketOutlook.dll", EntryPoint = "Items_Item")]
		private static extern Int32 Item(IntPtr pIItems, int index, out IntPtr ppIItem);

		private Application m_application;
		private IntPtr m_pIItems;

		internal ItemCollection(Application application, IntPtr pIItems)
		{
			m_application = application;
			m_pIItems = pIItems;
		}

		~ItemCollection()
		{
			PocketOutlook.ReleaseCOMPtr(m_pIItems);
		}

		public int Count
		{
			get
			{
				int count;
				PocketOutlook.CheckHRESULT(GetCount(m_pIItems, out count));
				return count;
			}
		}

		public ItemCollection Restrict(string restriction)
		{
			IntPtr pIItems;
			PocketOutlook.CheckHRESULT(Restrict(m_pIItems, restriction, out pIItems));
			return new ItemCollection(m_application, pIItems);
		}

		public void Sort(string property, bool descending)
		{
			PocketOutlook.CheckHRESULT(Sort(m_pIItems, property, descending ? 1 : 0));
		}

		public OutlookItem Item(int index)
		{
			IntPtr pIItem;
			PocketOutlook.CheckHRESULT(Item(m_pIItems, index, out pIItem));
			return new Appointment(m_application, ref pIItem);
		}
	}
}
