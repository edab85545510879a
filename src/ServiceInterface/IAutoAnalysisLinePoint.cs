namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A point of an auto analysis line, given by XY coordinates or by a data condition.
	/// </summary>
	public interface IAutoAnalysisLinePoint
	{
		/// <summary>
		/// Gets the point given by XY coordinates.
		/// </summary>
		IAutoAnalysisPointByXY XY { get; }

		/// <summary>
		/// Gets the point given by a data condition.
		/// </summary>
		IAutoAnalysisPointByData Data { get; }
	}
}
