using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a script asks for scalar data of a name that the analysis does not hold.
	/// </summary>
	public class ScalarDataNotFoundException : NlsException
	{
		/// <param name="name">The name of the scalar data asked for.</param>
		public ScalarDataNotFoundException(string name)
			: base(string.Format("Scalar data '{0}' not found.", name))
		{
		}
	}
}
