using System;
using System.Threading;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// One analysis suite: the analysis setup with its data, as seen by the display and the readout functions.
	/// </summary>
	public interface IAnalysisSuite
	{
		/// <summary>
		/// Gets the analysis setup of this suite.
		/// </summary>
		IAnalysisSetup Setup { get; }

		/// <summary>
		/// Copies the axes setup of the original suite's graph, or keeps the own axes when
		/// original is null, this suite, or prohibit is true.
		/// </summary>
		void InheritAxesSetup(IAnalysisSuite original, bool prohibit);

		/// <summary>
		/// Tells the suite that a display watches it.
		/// </summary>
		void AttachDisplay();

		/// <summary>
		/// Tells the suite that no display watches it any more.
		/// </summary>
		void DetachDisplay();

		/// <summary>
		/// Set by the suite when an auto analysis has completed.
		/// </summary>
		AutoResetEvent AutoAnalysisCompleted { get; }

		/// <summary>
		/// To be set by the display once it has redrawn after an auto analysis.
		/// </summary>
		AutoResetEvent AutoAnalysisCompletedSyncer { get; }

		/// <summary>
		/// Reports an exception of the display to the suite.
		/// </summary>
		void AssertDisplayException(InvalidOperationException e);

		/// <summary>
		/// Gets the readout function set of this suite.
		/// </summary>
		IReadoutFunctionSet GetFunctionSet();
	}
}
