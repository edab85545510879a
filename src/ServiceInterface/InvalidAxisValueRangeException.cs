using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the range of an axis cannot be drawn on its scale.
	/// </summary>
	public class InvalidAxisValueRangeException : NlsException
	{
		public InvalidAxisValueRangeException(string axisName, double value1, double value2)
			: base(string.Format("The range {1} to {2} of the axis \"{0}\" is not valid.", axisName, value1, value2))
		{
		}
	}
}
