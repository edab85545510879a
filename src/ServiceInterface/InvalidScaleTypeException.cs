using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when an axis has a scale that is not in the ScaleTypeSet.
	/// </summary>
	public class InvalidScaleTypeException : NlsException
	{
		public InvalidScaleTypeException(string axisName, string scaleName)
			: base(string.Format("The scale \"{1}\" of the axis \"{0}\" is not valid.", axisName, scaleName))
		{
		}
	}
}
