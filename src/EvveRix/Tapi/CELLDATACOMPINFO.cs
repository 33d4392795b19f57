/*
 * Data-compression parameters: direction, whether compression is required, dictionary entries and
 * maximum string length.
 */
namespace EvveRix.Tapi
{
	public struct CELLDATACOMPINFO
	{
		public int dwDirection;
		public int dwRequired;
		public int dwMaxDictEntries;
		public int dwMaxStringLength;
	}
}
