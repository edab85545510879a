namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The plot preferences of the eight Y axes.
	/// </summary>
	public interface IPlotPreferenceSetup
	{
		IPlotPreference[] Y { get; }
	}
}
