using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a pointer is placed on a data point whose value is not valid.
	/// </summary>
	public class InvalidValuePointingException : NlsException
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public InvalidValuePointingException()
			: base("Cannot point to an invalid value.")
		{
		}
	}
}
