namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// How the points of a trace are drawn.
	/// </summary>
	public enum PlotStyle
	{
		Line
	}
}
