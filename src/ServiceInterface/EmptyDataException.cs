using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a value of the graph is read while there is no data.
	/// </summary>
	public class EmptyDataException : NlsException
	{
		public EmptyDataException()
			: base("There is no data.")
		{
		}
	}
}
