/*
 * Checks how a suite's graph axes carry over to the next suite through InheritAxesSetup, which
 * takes the previous suite and a flag that prohibits inheriting. It also checks that a graph can
 * preserve its axes and later return to them. Each suite is built fresh from the same eleven X
 * points, mostly with y = 2x + 1.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class AxisInheritanceTests
	{
		private static readonly double[] Points = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		private static AnalysisSuite CreateResult()
		{
			return TestSuites.Create(Points, x => 2 * x + 1);
		}

		[Fact]
		public void NextResultInheritsTheAxesZoomedOnThePreviousOne()
		{
			AnalysisSuite first = CreateResult();
			((IAnalysisSuite)first).InheritAxesSetup(null, false);
			// ZoomIn reports whether it changed the scale; the zoomed X range it leaves is what
			// the next suite must take over.
			Assert.True(first.Setup.Vector.Graph.ZoomIn());
			QualifiedDoubleRange zoomed = first.Setup.Vector.Graph.XAxis.Range;

			AnalysisSuite next = CreateResult();
			((IAnalysisSuite)next).InheritAxesSetup(first, false);
			Assert.Equal(zoomed.MinValue.Value, next.Setup.Vector.Graph.XAxis.Range.MinValue.Value);
			Assert.Equal(zoomed.MaxValue.Value, next.Setup.Vector.Graph.XAxis.Range.MaxValue.Value);
		}

		[Fact]
		public void NothingIsInheritedWhenProhibitedOrWhenTheAxesDiffer()
		{
			AnalysisSuite first = CreateResult();
			((IAnalysisSuite)first).InheritAxesSetup(null, false);
			first.Setup.Vector.Graph.ZoomIn();

			AnalysisSuite prohibited = CreateResult();
			// The unzoomed maximum is read before inheriting; both the prohibited suite and the
			// differing suite must keep it.
			double max = prohibited.Setup.Vector.Graph.XAxis.Range.MaxValue.Value;
			((IAnalysisSuite)prohibited).InheritAxesSetup(first, true);
			Assert.Equal(max, prohibited.Setup.Vector.Graph.XAxis.Range.MaxValue.Value);

			// Built from y = -x instead of 2x + 1, so its axes do not match the zoomed suite and
			// nothing is taken over.
			AnalysisSuite other = TestSuites.Create(Points, x => -x);
			((IAnalysisSuite)other).InheritAxesSetup(first, false);
			Assert.Equal(max, other.Setup.Vector.Graph.XAxis.Range.MaxValue.Value);
		}

		[Fact]
		public void RestoreReturnsToThePreservedAxesAndForgetsTheUndoHistory()
		{
			GraphAnalysisSetup graph = CreateResult().Setup.Vector.Graph;
			// Preserving happens before the zoom, so the restore target is the unzoomed range.
			graph.PreserveAxesSet();
			double max = graph.XAxis.Range.MaxValue.Value;
			Assert.True(graph.ZoomIn());
			// Restoring brings back the preserved maximum and also clears the scaling history, so
			// nothing is left to undo.
			graph.RestoreAxesSet();
			Assert.Equal(max, graph.XAxis.Range.MaxValue.Value);
			Assert.False(graph.CanUndoScaling);
		}
	}
}
