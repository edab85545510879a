using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Constants of the analysis.
	/// </summary>
	public static class AnalysisConstant
	{
		/// <summary>
		/// The drawing area of a graph in normalized coordinates.
		/// </summary>
		public static readonly RectangleF GRAPH_BOUNDS = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);
	}
}
