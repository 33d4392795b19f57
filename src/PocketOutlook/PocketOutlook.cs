/*
 * Declares entry points into the native calendar library for testing HRESULTs, releasing COM
 * pointers and freeing BSTRs, and adds CheckHRESULT to turn a failing result into an exception.
 */
using System;
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

namespace PocketOutlook
{
    class PocketOutlook
    {
        [DllImport("PocketOutlook.dll", EntryPoint = "PocketOutlook_IsFailure")]
        public static extern UInt32 Failed(Int32 hResult);

        [DllImport("PocketOutlook.dll", EntryPoint = "PocketOutlook_ReleaseCOMPtr")]
        public static extern UInt32 ReleaseCOMPtr(IntPtr p);

        [DllImport("PocketOutlook.dll", EntryPoint = "BSTR_SysFreeString")]
        public static extern void SysFreeString(IntPtr p);


        /// <summary>
        /// The Exception it throws carries neither a message nor the HRESULT, so callers only learn
        /// that the call failed.
        /// </summary>
        public static void CheckHRESULT (Int32 hResult)
	    {
		    if (0 != Failed(hResult))
		    {
			    throw new Exception();
		    }
	    }
    }
}
