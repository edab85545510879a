using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when an annotation is added to a graph that holds the maximum number of annotations.
	/// </summary>
	public class TooManyAnnotationsException : NlsException
	{
		/// <summary>
		/// Initializes a new instance for the specified maximum number of annotations.
		/// </summary>
		/// <param name="maxCount">The maximum number of annotations of a graph.</param>
		public TooManyAnnotationsException(int maxCount)
			: base(string.Format("Too many annotations. A graph can hold up to {0} annotations.", maxCount))
		{
		}
	}
}
