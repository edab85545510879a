namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The stored selection mode of analysis suites.
	/// </summary>
	public interface IAnalysisSuiteControl
	{
		/// <summary>
		/// Gets or sets whether suites are allocated dynamically.
		/// </summary>
		bool DynamicAllocation { get; set; }
	}
}
