/*
 * GPRS reliability codes, where classes 1 to 5 map to values 2 to 6 after UNKNOWN and SUBSCRIBED.
 */
namespace EvveRix.Tapi
{
    public enum GPRSRELIABILITYCLASS
	{
		CLASS_UNKNOWN		= 0x00000000,
		CLASS_SUBSCRIBED	= 0x00000001,
		CLASS_1				= 0x00000002,
		CLASS_2				= 0x00000003,
		CLASS_3				= 0x00000004,
		CLASS_4				= 0x00000005,
		CLASS_5				= 0x00000006
	}
}
