namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The auto analysis settings of one analysis line.
	/// </summary>
	public interface IAutoAnalysisLine
	{
		/// <summary>
		/// Gets the first point of the line.
		/// </summary>
		IAutoAnalysisLinePoint Point1 { get; }

		/// <summary>
		/// Gets the second point of the line.
		/// </summary>
		IAutoAnalysisLinePoint Point2 { get; }
	}
}
