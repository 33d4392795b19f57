/*
 * Wraps the Windows CE registry functions of coredll.dll for opening, creating and closing keys
 * and for reading and writing values. Callers get a key handle from OpenKey or CreateKey using a
 * root abbreviation, pass it to the read and write methods, and then release it with CloseKey.
 * Only WriteString returns a native status code. The other methods discard it, so a failure shows
 * only through the returned handle or data.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace EvveRix.Registry
{
    public class Registry
    {
        /// <summary>
        /// These are the predefined root key handles that OpenKey and CreateKey select using the
        /// strings HKCR, HKCU, HKLM and HKU.
        /// </summary>
        public const uint HKEY_CLASSES_ROOT = 0x80000000;
        public const uint HKEY_CURRENT_USER = 0x80000001;
        public const uint HKEY_LOCAL_MACHINE = 0x80000002;
        public const uint HKEY_USERS = 0x80000003;

        /// <summary>
        /// These are the value type codes that WriteString selects by their names.
        /// </summary>
        public const uint REG_SZ = 1;
        public const uint REG_EXPAND_SZ = 2;
        public const uint REG_BINARY = 3;
        public const uint REG_DWORD = 4;
        public const uint REG_MULTI_SZ = 7;

        // External function to access Windows API functions
        [DllImport("coredll.dll")]
        public static extern int RegOpenKeyEx(uint hKey, string lpSubKey, uint ulOptions,
						uint samDesired, ref uint phkResult);
        
        /// <summary>
        /// Passing 0 as lpSecurityAttributes and lpdwDisposition sends null pointers, so neither
        /// security attributes nor the disposition are used.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int RegCreateKeyEx(uint hKey, string lpSubKey, int Reserved,
                        string lpClass, int dwOptions, int samDesired,
                        int lpSecurityAttributes, ref uint phkResult, int lpdwDisposition);

        [DllImport("coredll.dll")]
        public static extern int RegCloseKey(uint hKey);

        [DllImport("coredll.dll")]
        public static extern int RegQueryValueEx(uint hKey, string lpValueName, 
						int lpReserved, ref uint lpType, char[] lpData, ref int lpcbData);

        [DllImport("coredll.dll")]
        public static extern int RegSetValueEx(uint hKey, string lpValueName, 
								int Reserved, uint dwType, string lpData, int cbData);
		
		
		public Registry()
        {
        }

        public uint OpenKey(string stKey, string stSubKey)
        {
        	uint openKey = 0; 
        	uint retKey = 0; 
        	
            // Any other root string leaves openKey at 0, which is passed to the native call
            // unchanged.
            switch( stKey )
            {
                case "HKCR":
                    openKey = HKEY_CLASSES_ROOT;
                    break;
                case "HKCU":
                    openKey = HKEY_CURRENT_USER;
                    break;
                case "HKLM":
                    openKey = HKEY_LOCAL_MACHINE;
                    break;
                case "HKU":
                    openKey = HKEY_USERS;
                    break;
            }

            // The status code is discarded. retKey starts at 0, and callers get that value back
            // when the call does not write a handle.
            RegOpenKeyEx(openKey, stSubKey, 0, 0, ref retKey);
            return retKey;
        }
        
        public uint CreateKey(string stKey, string stSubKey)
        {
        	uint openKey = 0; 
        	uint retKey = 0;
        	
            switch( stKey )
            {
                case "HKCR":
                    openKey = HKEY_CLASSES_ROOT;
                    break;
                case "HKCU":
                    openKey = HKEY_CURRENT_USER;
                    break;
                case "HKLM":
                    openKey = HKEY_LOCAL_MACHINE;
                    break;
                case "HKU":
                    openKey = HKEY_USERS;
                    break;
            }

            RegCreateKeyEx(openKey, stSubKey, 0, null, 0, 0, 0, ref retKey, 0);
            return retKey;
        }		

        /// <summary>
        /// Each handle obtained from OpenKey or CreateKey is released here once reads and writes
        /// are done.
        /// </summary>
        public void CloseKey(uint hKey)
        {
            RegCloseKey(hKey);
        }
        
        public string ReadString(uint hKey, string stValueName)
        {
        	int size; uint lpType; 
        	string stRetVal = ""; 
        	// The new array is zeroed, and size allows only 255 chars (510 bytes), so the last
        	// char stays as a terminating null.
        	char[] buf = new char[256]; 
        	
        	// lpcbData counts bytes; the last char is kept for the terminating null.
        	size = 2 * (buf.Length - 1);
        	lpType = REG_SZ;
        	RegQueryValueEx(hKey, stValueName, 0, ref lpType, buf, ref size);
        	
        	int i = 0;
        	// Copies characters up to the first null. An empty or unread buffer leaves buf[0]
        	// null, which ends the loop at once with an empty result.
        	do
        	{
        	    if(buf[i] != '\0')
				{
				    stRetVal += buf[i];
					i++;
				}
			} while( buf[i] != '\0');

        	return stRetVal;
        }
        
        public int WriteString(uint hKey, string stValueName, string stType, string stValue)
        {
            uint openType = 0; 
            int retVal;
			
			// An unknown type name leaves openType at 0.
			switch( stType )
            {
                case "REG_SZ":
                    openType = REG_SZ;
                    break;
				case "REG_EXPAND_SZ":
					openType = REG_EXPAND_SZ;
                    break;
                case "REG_BINARY":
                    openType = REG_BINARY;
                    break;
                case "REG_DWORD":
                    openType = REG_DWORD;
                    break;
                case "REG_MULTI_SZ":
                    openType = REG_MULTI_SZ;
                    break;
            }
            
            // cbData counts bytes: two per character plus two for the terminating null, e.g. 10
            // for a four-character string. The native status is returned.
            retVal = RegSetValueEx(hKey, stValueName, 0, openType, stValue, 2 * (stValue.Length + 1));
            return retVal;
        }
        
        public int ReadDWord(uint hKey, string stValueName)
        {
        	int size; uint lpType; int retVal;
        	// Two chars give the four bytes a DWORD needs, but only buf[0] is converted, so the
        	// result holds just the first two bytes of the value.
        	char[] buf = new char[2]; 

        	size = 2 * buf.Length;
        	lpType = REG_DWORD;
           
			RegQueryValueEx(hKey, stValueName, 0, ref lpType, buf, ref size);
        	
			retVal = Convert.ToInt32(buf[0]);
			return retVal;
        }
    }
}
