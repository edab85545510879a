namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// An analysis line of a graph.
	/// </summary>
	public interface IAnalysisLine
	{
		IAnalysisCursor Cursor1 { get; }

		IAnalysisCursor Cursor2 { get; }

		bool Enabled { get; set; }

		bool Fix { get; set; }

		LineType Type { get; set; }

		/// <summary>
		/// Asks to make this line the active one.
		/// </summary>
		void Activate();

		void GetStatus(out bool outEnabled, out bool outActive, out bool outFix, out LineType outType);

		/// <summary>
		/// Gets the two normalized end points of the line across the graph.
		/// </summary>
		void GetNormalPoints(out double x1, out double y1, out double x2, out double y2);

		/// <summary>
		/// Gets the X intercept and the gradients and Y intercepts on two Y axes (NaN for an axis index out of range).
		/// </summary>
		void GetProperties(
			int leftYAxisIndex, int rightYAxisIndex,
			out double bottomIntercept,
			out double leftGradient, out double leftIntercept,
			out double rightGradient, out double rightIntercept);

		double GetGradient();

		void SetGradient(double argGradient);

		void IncrementGradient(int count);
	}
}
