namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// How a point of an auto analysis line is given.
	/// </summary>
	public enum AutoAnalysisPointType
	{
		/// <summary>
		/// By XY coordinates.
		/// </summary>
		XY,

		/// <summary>
		/// By a data condition.
		/// </summary>
		Data
	}
}
