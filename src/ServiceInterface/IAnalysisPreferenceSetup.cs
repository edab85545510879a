namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Which panes of the analysis are shown.
	/// </summary>
	public interface IAnalysisPreferenceSetup
	{
		bool GraphVisible { get; set; }

		bool ListVisible { get; set; }

		bool ScalarVisible { get; set; }

		void Reset();
	}
}
