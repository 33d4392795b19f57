/*
 * A folder of the calendar application; Items are the items it holds.
 */
using System;
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

namespace PocketOutlook
{
	public class Folder
	{
		[DllImport("PocketOutlook.dll", EntryPoint = "Folder_GetItems")]
		private static extern Int32 GetItems(IntPtr pIFolder, out IntPtr ppIItems);

		/// <summary>
		/// Kept so every ItemCollection made from this folder shares the same Application.
		/// </summary>
		private Application m_application;
		private IntPtr m_pIFolder;

		internal Folder(Application application, IntPtr pIFolder)
		{
			m_application = application;
			m_pIFolder = pIFolder;
		}

		/// <summary>
		/// There is no Dispose, so the folder pointer is released only when the collector finalizes
		/// this object.
		/// </summary>
		~Folder()
		{
			PocketOutlook.ReleaseCOMPtr(m_pIFolder);
		}

		/// <summary>
		/// Each read calls GetItems again and wraps a new pointer in a new ItemCollection.
		/// </summary>
		public ItemCollection Items
		{
			get
			{
				IntPtr pIItems;
				PocketOutlook.CheckHRESULT(GetItems(m_pIFolder, out pIItems));
				return new ItemCollection(m_application, pIItems);
			}
		}
	}
}
