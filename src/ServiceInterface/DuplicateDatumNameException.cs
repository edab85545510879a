using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the vector and scalar data given for scalar analysis share names.
	/// </summary>
	public class DuplicateDatumNameException : NlsException
	{
		/// <param name="names">The names given more than once.</param>
		public DuplicateDatumNameException(string[] names)
			: base(string.Format("Duplicate datum names: {0}.", string.Join(", ", names ?? new string[0])))
		{
		}
	}
}
