using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the count of ticked log decades is set out of its range.
	/// </summary>
	public class LogDecadeCountOutOfRangeException : NlsException
	{
		/// <param name="min">The least count allowed.</param>
		/// <param name="max">The greatest count allowed.</param>
		public LogDecadeCountOutOfRangeException(int min, int max)
			: base(string.Format("The count of ticked log decades must be from {0} to {1}.", min, max))
		{
		}
	}
}
