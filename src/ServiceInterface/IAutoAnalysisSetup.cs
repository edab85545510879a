namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The settings of auto analysis: two analysis lines and the marker.
	/// </summary>
	public interface IAutoAnalysisSetup
	{
		/// <summary>
		/// Gets the settings of analysis line 1.
		/// </summary>
		IAutoAnalysisLine Line1 { get; }

		/// <summary>
		/// Gets the settings of analysis line 2.
		/// </summary>
		IAutoAnalysisLine Line2 { get; }

		/// <summary>
		/// Gets the settings of the marker.
		/// </summary>
		IAutoAnalysisMarker Marker { get; }
	}
}
