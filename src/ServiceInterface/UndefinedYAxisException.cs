using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a Y axis that the graph does not have is asked for.
	/// </summary>
	public class UndefinedYAxisException : NlsException
	{
		/// <param name="axisNumber">The 1-based number of the Y axis.</param>
		public UndefinedYAxisException(int axisNumber)
			: base(string.Format("Y axis {0} is not defined.", axisNumber))
		{
		}
	}
}
