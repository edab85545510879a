namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Version constants of the analysis methods.
	/// </summary>
	public static class AnalysisMethodsVersion
	{
		/// <summary>
		/// XML namespace of the persisted analysis setups.
		/// </summary>
		public const string XmlNamespace = "Agilent.B1500.Analysis.Methods";
	}
}
