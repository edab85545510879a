// Stand-in for the maker's Agilent.B1500.Scripting.Program.ServiceInterface assembly: a plug-in's exported settings.
using System;

namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	/// <summary>
	/// A named package holding the settings a plug-in exports.
	/// </summary>
	[Serializable]
	public class PluginData
	{
		private readonly object data;

		public PluginData(string name, object data)
		{
			this.data = data;
		}

		public object GetData()
		{
			return this.data;
		}
	}
}
