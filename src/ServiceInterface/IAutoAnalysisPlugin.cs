namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The Auto Analysis plug-in.
	/// </summary>
	public interface IAutoAnalysisPlugin
	{
		/// <summary>
		/// Gets the auto analysis setup bound to the plug-in.
		/// </summary>
		IAutoAnalysisSetup Setup { get; }
	}
}
