// Stand-in for the maker's Agilent.B1500.DataModels assembly: the stored setting of one tool strip of a display.
using System;

namespace Agilent.B1500.DataModels
{
	/// <remarks>
	/// Only stored in rows by DisplayPreferenceSetup (XML-serialized); the host fills it.
	/// </remarks>
	[Serializable]
	public class ToolStripSetting
	{
		public ToolStripSetting()
		{
		}
	}
}
