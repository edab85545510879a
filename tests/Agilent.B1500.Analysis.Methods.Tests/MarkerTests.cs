/*
 * Tests the analysis marker as it moves over the graph's data. It can move by index within a step,
 * by step, by absolute index across all steps, by value on an axis, and to the minimum or maximum
 * of the current step. The marker ignores moves until it is enabled, and indexes round unless
 * interpolation is on. Min and max searches run under a time limit so that a search that never
 * ends fails the test instead of hanging it.
 */
using System;
using System.Threading.Tasks;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class MarkerTests
	{
		private static readonly double[] Points = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		private static AnalysisSuite CreateTwoSteps()
		{
			// Two steps of four points: Y is 5 9 1 4 in step 0 and 40 10 30 20 in step 1.
			return TestSuites.Create(new string[] { "X", "Y" }, new double[][][] {
				new double[][] { new double[] { 0, 1, 2, 3 }, new double[] { 0, 1, 2, 3 } },
				new double[][] { new double[] { 5, 9, 1, 4 }, new double[] { 40, 10, 30, 20 } } });
		}

		private static void Within(Action action)
		{
			// Runs the action on a worker task and fails if it has not finished within five
			// seconds.
			Assert.True(Task.Run(action).Wait(TimeSpan.FromSeconds(5)), "did not finish");
		}

		[Fact]
		public void MarkerMovesAlongTheDataAndFindsMinAndMax()
		{
			AnalysisSuite suite = TestSuites.Create(Points, x => (x - 4) * (x - 4));
			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			IAnalysisMarker marker = graph.Operation.Marker;
			marker.Enabled = true;
			marker.CurrentIndex = 7;
			Assert.Equal(7, graph.Operation.Marker.GetXValue().Value);
			// With y = (x - 4)², index 7 gives 3² = 9. The minimum is at index 4, and the maximum
			// is at index 10, where 36 beats the 16 at index 0.
			Assert.Equal(9, graph.Operation.Marker.GetYValues()[0].Value);
			Within(() => marker.GoToMinValue());
			Assert.Equal(4, marker.CurrentIndex);
			Within(() => marker.GoToMaxValue());
			Assert.Equal(10, marker.CurrentIndex);
			// 2.2 on the X axis lands on the nearest data index, 2.
			marker.SetValue(graph.XAxis, 2.2);
			Assert.Equal(2, marker.CurrentIndex);
		}

		[Fact]
		public void StepAndAbsoluteIndexSplitByPartitionAndWrap()
		{
			IAnalysisMarker marker = CreateTwoSteps().Setup.Vector.Graph.Operation.Marker;
			marker.Enabled = true;
			marker.CurrentIndex = 2;
			marker.CurrentStep = 1;
			// Step 1, index 2 is absolute index 1 × 4 + 2 = 6.
			Assert.Equal(6, marker.AbsoluteIndex);
			// Steps wrap: step 2 of two becomes 0, and step -1 becomes 1.
			marker.CurrentStep = 2;
			Assert.Equal(0, marker.CurrentStep);
			marker.CurrentStep = -1;
			Assert.Equal(1, marker.CurrentStep);
			// Absolute index 5 splits into step 1, index 1.
			marker.AbsoluteIndex = 5;
			Assert.Equal(1, marker.CurrentStep);
			Assert.Equal(1, marker.CurrentIndex);
			// Absolute index 8 is past the last point, 7, so the marker stays at 5.
			marker.AbsoluteIndex = 8;
			Assert.Equal(5, marker.AbsoluteIndex);
			// Index 9 is held at the step's last index, 3.
			marker.CurrentIndex = 9;
			Assert.Equal(3, marker.CurrentIndex);
			// In step 1 the largest Y is 40, at index 0.
			Within(() => marker.GoToMaxValue());
			Assert.Equal(0, marker.CurrentIndex);
		}

		[Fact]
		public void InterpolationKeepsFractionalIndexOtherwiseItRounds()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
			IAnalysisMarker marker = graph.Operation.Marker;
			marker.Enabled = true;
			// Without interpolation 2.6 rounds to 3. With interpolation on, 2.5 is kept and reads
			// X 2.5 and Y 2 × 2.5 + 1 = 6.
			marker.CurrentIndex = 2.6;
			Assert.Equal(3, marker.CurrentIndex);
			marker.Interpolation = true;
			marker.CurrentIndex = 2.5;
			Assert.Equal(2.5, graph.Operation.Marker.GetXValue().Value, 9);
			Assert.Equal(6, graph.Operation.Marker.GetYValues()[0].Value, 9);
			marker.Interpolation = false;
			// Turning interpolation off brings 2.5 back to a whole index, 2.
			Assert.Equal(2, marker.CurrentIndex);
		}

		[Fact]
		public void DisabledMarkerIgnoresMovesAndMinMaxEndsAfterShorterData()
		{
			AnalysisSuite suite = TestSuites.Create(Points, x => x);
			IAnalysisMarker marker = suite.Setup.Vector.Graph.Operation.Marker;
			// The marker is still disabled, so this move is ignored and the index stays 0.
			marker.CurrentIndex = 5;
			Assert.Equal(0, marker.CurrentIndex);
			marker.Enabled = true;
			marker.CurrentIndex = 8;
			// The new data has only four points while the marker sat at index 8, and the marker is
			// enabled again before searching. The minimum of 5 2 7 1 is at index 3 and the maximum
			// at index 2.
			TestSuites.Feed(suite, new string[] { "X", "Y" }, new double[][][] {
				new double[][] { new double[] { 0, 1, 2, 3 } }, new double[][] { new double[] { 5, 2, 7, 1 } } });
			marker.Enabled = true;
			Within(() => marker.GoToMinValue());
			Assert.Equal(3, marker.CurrentIndex);
			Within(() => marker.GoToMaxValue());
			Assert.Equal(2, marker.CurrentIndex);
		}
	}
}
