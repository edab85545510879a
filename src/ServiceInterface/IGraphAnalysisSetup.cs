namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The graph of a vector analysis setup.
	/// </summary>
	public interface IGraphAnalysisSetup
	{
		bool Enabled { get; }

		IAxisSetup XAxis { get; }

		IAxisSetupCollection YAxes { get; }

		IGraphOperationSetup Operation { get; }

		IGraphAnnotationSetup Annotations { get; }

		IGraphPointerSetup Pointers { get; }

		int ActiveYAxisIndex { get; set; }

		IAxisSetup ActiveYAxis { get; }

		IAxisSetup LeftYAxis { get; }

		IAxisSetup RightYAxis { get; }

		void GetAxisIndex(out int outActiveYAxisIndex, out int outLeftYAxisIndex, out int outRightYAxisIndex);

		string[] GetNotes();

		/// <summary>
		/// Throws when one of the axes cannot be drawn.
		/// </summary>
		void VerifyAxesSetup(IAxisSetup xAxis, IAxisSetup[] yAxes);

		/// <summary>
		/// Gives editable copies of the axes; grouped Y axes move together.
		/// </summary>
		void CloneAxesSetup(out IAxisSetup xAxis, out IAxisSetup[] yAxes);

		/// <summary>
		/// Writes the edited axes back.
		/// </summary>
		void UpdateAxesSetup(IAxisSetup newXAxis, IAxisSetup[] newYAxes);
	}
}
