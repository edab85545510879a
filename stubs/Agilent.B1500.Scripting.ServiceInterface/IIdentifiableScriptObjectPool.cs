// Stand-in for the maker's Agilent.B1500.Scripting.ServiceInterface assembly: a pool of named script objects.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	public interface IIdentifiableScriptObjectPool
	{
		/// <summary>
		/// Gets the object of the given name, looking through the parent pools; null when there is none.
		/// </summary>
		IdentifiableScriptObject QueryObject(string name);
	}
}
