/*
 * Flags for what happens to an active call when another is answered: nothing, drop, or hold.
 */
using System;

namespace EvveRix.Tapi
{
    [Flags]
    public enum LINEANSWERMODE
	{
		NONE                = 0x00000001,
		DROP                = 0x00000002,
		HOLD                = 0x00000004
	}
}
