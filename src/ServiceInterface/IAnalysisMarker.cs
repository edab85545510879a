namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The data point marker of a graph.
	/// </summary>
	public interface IAnalysisMarker
	{
		bool Enabled { get; set; }

		bool Interpolation { get; set; }

		/// <summary>
		/// Gets or sets the index within the current step.
		/// </summary>
		double CurrentIndex { get; set; }

		int CurrentMaxIndex { get; }

		int CurrentStep { get; set; }

		/// <summary>
		/// Gets or sets the index over all steps.
		/// </summary>
		double AbsoluteIndex { get; set; }

		/// <summary>
		/// Moves the marker to the data point nearest to the value on the axis.
		/// </summary>
		void SetValue(IAxisSetup axis, double value);

		/// <summary>
		/// Moves the marker to the data point nearest to the (x, y) point.
		/// </summary>
		void SetValue(IAxisSetup axisX, double valueX, IAxisSetup axisY, double valueY);

		void GoToMinValue();

		void GoToMaxValue();
	}
}
