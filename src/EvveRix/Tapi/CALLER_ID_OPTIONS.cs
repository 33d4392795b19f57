/*
 * Caller-ID choice for a call: provider default, blocked, or presented.
 */
namespace EvveRix.Tapi
{
    public enum CALLER_ID_OPTIONS
    {
	DEFAULT= 0x00000000,
	BLOCK = 0x00000001,
	PRESENT= 0x00000002
    }
}
