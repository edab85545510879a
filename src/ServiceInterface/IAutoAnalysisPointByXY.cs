namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A point on the graph given by XY coordinates.
	/// </summary>
	public interface IAutoAnalysisPointByXY
	{
	}
}
