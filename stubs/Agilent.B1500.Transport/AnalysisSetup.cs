// Stand-in for the maker's Agilent.B1500.Transport assembly: the package of an analysis setup.
namespace Agilent.B1500.Transport
{
	/// <summary>
	/// The transport package of an analysis setup (filled by AnalysisSuite.Pack, read by Unpack).
	/// </summary>
	public class AnalysisSetup : GenericSetup
	{
		public AnalysisSetup()
			: base("Analysis")
		{
		}
	}
}
