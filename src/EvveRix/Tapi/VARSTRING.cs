/*
 * Managed layout of the TAPI variable-length string block. The constructor hands the chosen byte
 * size to TapiStruct and stores it in dwTotalSize, and the returned text is located through
 * dwStringFormat, dwStringSize and dwStringOffset. When dwNeededSize comes back larger than
 * dwTotalSize, a bigger instance must be built and the call repeated.
 */
using EvveRix.Win32TapiDevices.TapiLow;


namespace EvveRix.Tapi
{
	public class VARSTRING : TapiStruct
	{
		public int dwTotalSize;//total number of bytes that have been allocated for the memory block containing this data structure. This value is set by the application.
		public int dwNeededSize;//Number of bytes required by this VARSTRING to contain all the returned information. If dwNeededSize is larger than dwTotalSize upon the function's going-async or completion, not all data was returned. The application should allocate more memory for the structure and call the function again.
		public int dwUsedSize;//number of bytes used by the TAPI provider in filling this VARSTRING structure.
		public int dwStringFormat;//format of the string in the VARSTRING structure, one of the VARSTRINGFORMAT constants.
		public int dwStringSize;//size, in bytes, of the variable-sized string portion of the VARSTRING structure.
		public int dwStringOffset;//offset, in bytes from the beginning of the data structure, of the beginning of the variable-sized string portion of the VARSTRING structure.

		public VARSTRING(int size)
			: base(size)
		{
			// TAPI reads dwTotalSize to learn how much room it may fill, so it has to equal the
			// allocated size before the structure is passed to a line function.
			this.dwTotalSize = size;
		}
	}
}
