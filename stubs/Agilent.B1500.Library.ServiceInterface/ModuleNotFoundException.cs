// Stand-in for the maker's Agilent.B1500.Library.ServiceInterface assembly: no stored instance of a module type.
using Agilent.B1500.Nls;

namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// Thrown when the profile holds no instance of the requested module type.
	/// </summary>
	public class ModuleNotFoundException : NlsException
	{
		public ModuleNotFoundException(string moduleName)
			: base("Module not found: " + moduleName)
		{
		}
	}
}
