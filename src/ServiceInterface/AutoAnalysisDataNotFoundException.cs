using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when auto analysis finds no data for a condition.
	/// </summary>
	public class AutoAnalysisDataNotFoundException : NlsException
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public AutoAnalysisDataNotFoundException()
			: base("Auto analysis data not found.")
		{
		}
	}
}
