/*
 * Extra call-feature bits, where TRANSFERNORM (0x40) is listed after TRANSFERCONF (0x80), so the
 * listing does not follow value order.
 */
using System;

namespace EvveRix.Tapi
{
    [Flags]
    public enum LINECALLFEATURE2
	{
		LINECALLFEATURE2_NOHOLDCONFERENCE	=0x00000001,
		LINECALLFEATURE2_ONESTEPTRANSFER	    =0x00000002,
		LINECALLFEATURE2_TRANSFERCONF	        =0x00000080,
		LINECALLFEATURE2_TRANSFERNORM	        =0x00000040
	}
}
