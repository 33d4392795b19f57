/*
 * TAPI media modes a line is opened for, one bit each.
 */
using System;

namespace EvveRix.Tapi
{
    [Flags]
    public enum LINEMEDIAMODE
	{
		UNKNOWN                = 0x00000002,
		INTERACTIVEVOICE       = 0x00000004,
		AUTOMATEDVOICE         = 0x00000008,
		DATAMODEM              = 0x00000010
	}
}
