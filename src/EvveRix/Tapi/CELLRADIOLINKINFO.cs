/*
 * Radio-link parameters stored as plain integers, including version, acknowledgement timer,
 * retransmit attempts and resequence timer.
 */
namespace EvveRix.Tapi
{
	public struct CELLRADIOLINKINFO
	{
		public int dwVersion;
		public int dwIws;
		public int dwMws;
		public int dwAckTimer;
		public int dwRetransmitAttempts;
		public int dwResequenceTimer;
	}
}
