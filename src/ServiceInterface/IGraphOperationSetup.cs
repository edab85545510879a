namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The marker, cursors and analysis lines of a graph.
	/// </summary>
	public interface IGraphOperationSetup
	{
		IAnalysisMarker Marker { get; }

		IAnalysisCursor PureCursor { get; }

		IAnalysisLine[] Lines { get; }

		IAnalysisCursor ActiveCursor { get; }

		bool CursorEnabled { get; set; }

		/// <summary>
		/// Puts the cursors and lines back on their real values after the axes changed.
		/// </summary>
		void ApplyGraphSetup();
	}
}
