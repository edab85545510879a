// Stand-in for the maker's Agilent.B1500.Scripting.Program.ServiceInterface assembly: the factory of a plug-in kind.
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	public interface IPluginProvider
	{
		string Name { get; }

		string Keyword { get; }

		RasterImageBearer Icon { get; }

		/// <summary>
		/// Tells whether the given plug-in is of the kind this provider creates.
		/// </summary>
		bool IsPluginProvider(IPlugin plugin);

		IPlugin CreatePlugin();
	}
}
