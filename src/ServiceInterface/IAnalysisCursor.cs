using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A cursor of a graph: the free cursor or a cursor of an analysis line.
	/// </summary>
	public interface IAnalysisCursor
	{
		/// <summary>
		/// Asks to make this cursor the active one (if it is enabled).
		/// </summary>
		void Activate();

		void GetStatus(out bool outEnabled, out bool outActive);

		/// <summary>
		/// Gets the normalized point and the X value and the Y values on two Y axes
		/// (an invalid value for an axis index out of range).
		/// </summary>
		void GetProperties(int leftYAxisIndex, int rightYAxisIndex,
			out double outNormalX, out double outNormalY,
			out IQualifiedDouble xValue,
			out IQualifiedDouble leftYValue,
			out IQualifiedDouble rightYValue);

		void GetNormalPoint(out double argNormalX, out double argNormalY);

		void SetNormalPoint(double argNormalX, double argNormalY);

		/// <summary>
		/// Moves the cursor to the real point (x on the X axis, y on the given Y axis).
		/// </summary>
		void SetPoint(double xValue, double yValue, IAxisSetup yAxis);

		IQualifiedDouble GetXValue();

		/// <summary>
		/// Gets the Y value on the active Y axis.
		/// </summary>
		IQualifiedDouble GetYValue();

		IQualifiedDouble GetYValue(int yAxisIndex);

		/// <summary>
		/// Moves the cursor to the marker.
		/// </summary>
		void GoToMarker();
	}
}
