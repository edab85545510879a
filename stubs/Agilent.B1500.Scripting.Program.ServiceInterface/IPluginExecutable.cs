// Stand-in for the maker's Agilent.B1500.Scripting.Program.ServiceInterface assembly: a plug-in the program runs.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	/// <summary>
	/// Supplies the script object pool of the running program.
	/// </summary>
	public delegate IdentifiableScriptObjectPool GetExternalScriptObjectPoolCallBack();

	public interface IPluginExecutable : IPlugin
	{
		void Abort();

		void SetGetExternalScriptObjectPoolCallBack(GetExternalScriptObjectPoolCallBack callback);
	}
}
