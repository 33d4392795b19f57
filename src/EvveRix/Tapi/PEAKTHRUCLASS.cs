/*
 * GPRS peak throughput classes, where classes 1 to 9 (8 to 2048 kbit/s) map to values 2 to 10
 * after UNKNOWN and SUBSCRIBED.
 */
namespace EvveRix.Tapi
{
	public enum PEAKTHRUCLASS
	{
		CLASS_UNKNOWN		= 0x00000000,
		CLASS_SUBSCRIBED	= 0x00000001,
		CLASS_1				= 0x00000002,
		CLASS_2				= 0x00000003,
		CLASS_3				= 0x00000004,
		CLASS_4				= 0x00000005,
		CLASS_5				= 0x00000006,
		CLASS_6				= 0x00000007,
		CLASS_7				= 0x00000008,
		CLASS_8				= 0x00000009,
		CLASS_9				= 0x0000000A
	}
}
