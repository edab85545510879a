using System.Collections.Generic;
using System.Drawing;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The window placement and tool strip layout of the analysis display.
	/// </summary>
	public interface IDisplayPreferenceSetup
	{
		PointF Location { get; set; }

		SizeF Size { get; set; }

		List<List<ToolStripSetting>> ToolStripRows { get; set; }

		void SetToolStripRows(List<List<ToolStripSetting>> rows);

		/// <summary>
		/// Gets whether the setup still holds its default values.
		/// </summary>
		bool IsDefaultSetup { get; }

		void Reset();
	}
}
