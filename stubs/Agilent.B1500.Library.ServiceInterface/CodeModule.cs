// Stand-in for the maker's Agilent.B1500.Library.ServiceInterface assembly: base of a component's code module.
namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// The code part of a component, named in <see cref="FunctionModuleAttribute"/>.
	/// </summary>
	public class CodeModule
	{
		public CodeModule()
		{
		}
	}
}
