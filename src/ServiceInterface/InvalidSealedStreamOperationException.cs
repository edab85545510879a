using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when data are written to a sealed data stream.
	/// </summary>
	public class InvalidSealedStreamOperationException : NlsException
	{
		public InvalidSealedStreamOperationException()
			: base("The data stream is sealed; no data can be written to it.")
		{
		}
	}
}
