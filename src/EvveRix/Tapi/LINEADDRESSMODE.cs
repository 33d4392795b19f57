/*
 * Flags telling whether an address is named by its ID or by a dialable address.
 */
using System;

namespace EvveRix.Tapi
{
    [Flags]
    public enum LINEADDRESSMODE
	{
		ADDRESSID              = 0x00000001,
		DIALABLEADDR           = 0x00000002
	} 
}
