using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The stored user preferences of the analysis, and the list display settings applied in this session.
	/// </summary>
	public interface IAnalysisPreferenceSuite
	{
		IGraphPreferenceSetup GraphPreference { get; set; }

		IAnalysisPreferenceSetup AnalysisPreference { get; set; }

		IDisplayPreferenceSetup DisplayPreference { get; set; }

		IListPreferenceSetup ListPreference { get; }

		bool ListDisplayDataStatusVisible { get; set; }

		NumberDisplayFormat ListDisplayNumberDisplayFormat { get; set; }

		ListDisplayUnitDisplayStyle ListDisplayUnitDisplayStyle { get; set; }

		ListDisplayPosition ListDisplayPosition { get; set; }

		Size ListDisplaySizeAtBottom { get; set; }

		Size ListDisplaySizeAtRight { get; set; }

		/// <summary>
		/// Stores the list display settings applied in this session as the list preference.
		/// </summary>
		void SaveAppliedListPreference();
	}
}
