using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a value of the graph is read while the graph is disabled.
	/// </summary>
	public class DisabledGraphOutputException : NlsException
	{
		public DisabledGraphOutputException()
			: base("The graph is disabled.")
		{
		}
	}
}
