namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The vector section of an analysis setup: data stream, graph and list.
	/// </summary>
	public interface IVectorAnalysisSetup
	{
		INamedDataStream GetStream();

		IGraphAnalysisSetup Graph { get; }

		IGraphPreferenceSetup GraphPreference { get; }

		IListAnalysisSetup List { get; }
	}
}
