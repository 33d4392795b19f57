/*
 * Profile for GPRS quality of service, grouping the precedence, delay, reliability,
 * peak-throughput and mean-throughput classes.
 */
namespace EvveRix.Tapi
{
	public struct CELLGPRSQOSSETTINGS
	{
		public GPRSPRECEDENCECLASS dwPrecedenceClass;
		public GPRSDELAYCLASS dwDelayClass;
		public GPRSRELIABILITYCLASS dwReliabilityClass;
		public PEAKTHRUCLASS dwPeakThruClass;
		public MEANTHRUCLASS dwMeanThruClass;
	}
}
