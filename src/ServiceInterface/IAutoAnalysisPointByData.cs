namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A point on the graph where a data condition holds.
	/// </summary>
	public interface IAutoAnalysisPointByData
	{
	}
}
