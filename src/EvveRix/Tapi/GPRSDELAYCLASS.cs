/*
 * Sequential GPRS delay class codes, where UNKNOWN is zero and SUBSCRIBED is one.
 */
namespace EvveRix.Tapi
{
	public enum GPRSDELAYCLASS
	{
		UNKNOWN       = 0x00000000,
		SUBSCRIBED    = 0x00000001,
		PREDICTIVE1   = 0x00000002,
		PREDICTIVE2   = 0x00000003,
		PREDICTIVE3   = 0x00000004,
		BESTEFFORT    = 0x00000005
	}
}
