namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The fonts of a graph.
	/// </summary>
	public interface IGraphTextPreferenceSetup
	{
		IFontPreferenceSetup AxisTitle { get; }

		IFontPreferenceSetup ScaleText { get; }

		IFontPreferenceSetup Legend { get; }
	}
}
