/*
 * Managed layout of the TAPI call-handle list block. The constructor passes the requested byte
 * size to TapiStruct and records it in dwTotalSize, so the caller sizes the block first and
 * afterwards reads the handle array through dwCallsOffset and dwCallsSize.
 */
using EvveRix.Win32TapiDevices.TapiLow;

namespace EvveRix.Tapi
{
    public class LINECALLLIST : TapiStruct
    {
	public int dwTotalSize;    // total size in bytes allocated to this structure
	public int dwNeededSize;   // size in bytes for this structure plus all variable-sized fields of this structure assuming that all requested information is to be returned
	public int dwUsedSize;     // size in bytes of this structure plus all fields of this structure populated with returned information

	public int dwCallsNumEntries;      // number of call handles in the list
	public int dwCallsSize;    // size in bytes of the call handle array
	public int dwCallsOffset;  // offset from the beginning of this structure to the beginning of the call handle array

	public LINECALLLIST(int size)
		: base(size)
	{
		this.dwTotalSize = size;
	}
    }
}
