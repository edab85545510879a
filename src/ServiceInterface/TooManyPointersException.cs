using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a pointer is added to a graph that holds the maximum number of pointers.
	/// </summary>
	public class TooManyPointersException : NlsException
	{
		/// <summary>
		/// Initializes a new instance for the specified maximum number of pointers.
		/// </summary>
		/// <param name="maxCount">The maximum number of pointers of a graph.</param>
		public TooManyPointersException(int maxCount)
			: base(string.Format("Too many pointers. A graph can hold up to {0} pointers.", maxCount))
		{
		}
	}
}
