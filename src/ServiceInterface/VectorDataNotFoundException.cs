using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a script asks for vector data of a name that the analysis does not hold.
	/// </summary>
	public class VectorDataNotFoundException : NlsException
	{
		/// <param name="name">The name of the vector data asked for.</param>
		public VectorDataNotFoundException(string name)
			: base(string.Format("Vector data '{0}' not found.", name))
		{
		}
	}
}
