/*
 * Cellular bearer settings: a connection speed code plus service and connection-element integers.
 */
namespace EvveRix.Tapi
{
	public struct CELLBEARERINFO
	{
		public CELLDEVCONFIG_SPEED dwSpeed;
		public int dwService;
		public int dwConnectionElement;
	}
}
