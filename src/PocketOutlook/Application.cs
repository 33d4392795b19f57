/*
 * The calendar application object: the root the folders are reached from. Logon must come before
 * GetDefaultFolder, Logoff after the last use.
 */
using System;
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

namespace PocketOutlook
{
	public class Application
	{
		[DllImport("PocketOutlook.dll", EntryPoint = "Application_Create")]
		private static extern Int32 Create(out IntPtr ppIApplication);

		[DllImport("PocketOutlook.dll", EntryPoint = "Application_Logon")]
		private static extern Int32 Logon(IntPtr pIApplication);

		[DllImport("PocketOutlook.dll", EntryPoint = "Application_Logoff")]
		private static extern Int32 Logoff(IntPtr pIApplication);

		[DllImport("PocketOutlook.dll", EntryPoint = "Application_GetDefaultFolder")]
		private static extern Int32 GetDefaultFolder(IntPtr pIApplication, int folder, out IntPtr ppIFolder);

		private IntPtr m_pIApplication;

		public Application()
		{
			PocketOutlook.CheckHRESULT(Create(out m_pIApplication));
		}

		~Application()
		{
			PocketOutlook.ReleaseCOMPtr(m_pIApplication);
		}

		public void Logon()
		{
			PocketOutlook.CheckHRESULT(Logon(m_pIApplication));
		}

		public void Logoff()
		{
			PocketOutlook.CheckHRESULT(Logoff(m_pIApplication));
		}

		/// <summary>One of the default folders; 9 is the calendar.</summary>
		public Folder GetDefaultFolder(int folder)
		{
			IntPtr pIFolder;
			PocketOutlook.CheckHRESULT(GetDefaultFolder(m_pIApplication, folder, out pIFolder));
			return new Folder(this, pIFolder);
		}
	}
}
