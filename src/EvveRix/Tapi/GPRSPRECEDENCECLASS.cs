/*
 * Sequential GPRS precedence codes, where HIGH, NORMAL and LOW follow UNKNOWN and SUBSCRIBED.
 */
namespace EvveRix.Tapi
{
    public enum GPRSPRECEDENCECLASS
    {
	UNKNOWN       = 0x00000000,
	SUBSCRIBED    = 0x00000001,
	HIGH          = 0x00000002,
	NORMAL        = 0x00000003,
	LOW           = 0x00000004
    }    
}
