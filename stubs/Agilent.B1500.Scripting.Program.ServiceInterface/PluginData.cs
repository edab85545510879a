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
		private readonly string name;
		private readonly object data;

		public PluginData(string name, object data)
		{
			this.name = name;
			this.data = data;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public object GetData()
		{
			return this.data;
		}
	}
}
