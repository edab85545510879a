// Stand-in for the maker's Agilent.B1500.Scripting.Program.ServiceInterface assembly: a test-program plug-in.
using System;

namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	public interface IPlugin : ICloneable
	{
		/// <summary>
		/// Gets the text that stands for the plug-in in a program listing.
		/// </summary>
		string GetLineString();

		void Run(IdentifiableScriptObjectPool pool);

		PluginData Export();

		void Import(PluginData data);
	}
}
