/*
 * TAPI privileges a line is opened with for the calls on it, one bit each.
 */
using System;

namespace EvveRix.Tapi
{
    [Flags]
    public enum LINECALLPRIVILEGE
	{
		NONE                   = 0x00000001,
		MONITOR                = 0x00000002,
		OWNER                  = 0x00000004
	}
}
