/*
 * The fixed part of TAPI's LINEDEVCAPS up to the line name, whose text sits in the variable part
 * at dwLineNameOffset. Tapi.GetDevCaps fills it.
 */
using EvveRix.Win32TapiDevices.TapiLow;

namespace EvveRix.Tapi
{
	public class LINEDEVCAPS : TapiStruct
	{
		public int dwTotalSize;
		public int dwNeededSize;
		public int dwUsedSize;
		public int dwProviderInfoSize;
		public int dwProviderInfoOffset;
		public int dwSwitchInfoSize;
		public int dwSwitchInfoOffset;
		public int dwPermanentLineID;
		public int dwLineNameSize;
		public int dwLineNameOffset;

		public LINEDEVCAPS(int size)
			: base(size)
		{
			this.dwTotalSize = size;
		}

		public string LineName
		{
			get { return GetString(dwLineNameOffset, dwLineNameSize); }
		}
	}
}
