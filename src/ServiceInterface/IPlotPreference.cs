using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// How one Y trace is drawn.
	/// </summary>
	public interface IPlotPreference
	{
		bool Visible { get; set; }

		Color PlotColor { get; set; }

		float Thickness { get; set; }

		PlotStyle PlotStyle { get; set; }
	}
}
