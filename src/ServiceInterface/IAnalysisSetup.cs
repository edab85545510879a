namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// One analysis setup: the vector section, the scalar section and the pane preference.
	/// </summary>
	public interface IAnalysisSetup
	{
		IVectorAnalysisSetup Vector { get; }

		IScalarAnalysisSetup Scalar { get; }

		IAnalysisPreferenceSetup Preference { get; }
	}
}
