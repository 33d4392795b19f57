/*
 * Call-barring flags for outgoing, incoming, roaming and all-call cases, each a distinct bit from
 * 0x1 to 0x100.
 */
using System;

namespace EvveRix.Tapi
{
    [Flags]
    public enum LINEBARRMODE{
	OUT= 0x00000001,
	OUT_INT= 0x00000002,
	OUT_INTEXTOHOME= 0x00000004,
	IN= 0x00000008,
	IN_ROAM= 0x00000010,
	IN_NOTINSIM= 0x00000020,
	ALL= 0x00000040,
	ALL_OUT= 0x00000080,
	ALL_IN= 0x00000100
    }
}
