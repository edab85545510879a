using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the display does not end its operation on an analysis suite in time.
	/// </summary>
	public class AnalysisOperationTimeoutException : NlsException
	{
		/// <param name="timeoutSeconds">The time waited, in seconds.</param>
		public AnalysisOperationTimeoutException(int timeoutSeconds)
			: base(string.Format("The analysis operation did not end within {0} seconds.", timeoutSeconds))
		{
		}
	}
}
