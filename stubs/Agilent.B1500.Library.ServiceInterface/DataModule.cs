// Stand-in for the maker's Agilent.B1500.Library.ServiceInterface assembly: base of a component's data module.
namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// The data part of a component, named in <see cref="FunctionModuleAttribute"/>.
	/// </summary>
	public class DataModule
	{
		public DataModule()
		{
		}
	}
}
