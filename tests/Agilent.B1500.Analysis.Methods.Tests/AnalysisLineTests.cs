/*
 * Tests the analysis lines of a graph setup, each on data that fixes the expected numbers. Most
 * tests build a suite through TestSuites, take its graph, turn on its first line with a chosen
 * LineType, place cursors, a gradient or the marker, and check the gradient and intercepts it
 * reports. Other tests cover Fix, reading a line on a second Y axis, a log Y axis, a tangent past
 * the data, and independence of a cloned suite.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class AnalysisLineTests
	{
		/// <summary>
		/// Eleven x values, 0 to 10, so marker indices up to 10 are valid.
		/// </summary>
		private static readonly double[] Points = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		private static GraphAnalysisSetup CreateStraightLine()
		{
			// y = 2x + 1 gives gradient 2, y-intercept 1 and x-intercept -0.5, the numbers most
			// tests expect.
			return TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
		}

		private static IAnalysisLine EnableLine(GraphAnalysisSetup graph, LineType type)
		{
			IAnalysisLine line = ((IGraphOperationSetup)graph.Operation).Lines[0];
			line.Enabled = true;
			line.Type = type;
			return line;
		}

		private static void AssertLine(IAnalysisLine line, double gradient, double xIntercept, double yIntercept)
		{
			double bottom, leftGradient, leftIntercept, rightGradient, rightIntercept;
			// GetProperties is called with the arguments 0 and -1; the asserts expect its bottom
			// output to match the x-intercept and the right gradient to be NaN.
			line.GetProperties(0, -1, out bottom, out leftGradient, out leftIntercept, out rightGradient, out rightIntercept);
			Assert.Equal(gradient, line.GetGradient(), 9);
			Assert.Equal(gradient, leftGradient, 9);
			Assert.Equal(yIntercept, leftIntercept, 9);
			Assert.Equal(xIntercept, bottom, 9);
			Assert.True(double.IsNaN(rightGradient));
		}

		[Fact]
		public void EachLineTypeGivesTheGradientAndInterceptsOfAStraightLine()
		{
			GraphAnalysisSetup graph = CreateStraightLine();
			IAnalysisLine line = EnableLine(graph, LineType.Normal);
			// Cursors (2, 5) and (8, 17) give gradient (17 - 5) / (8 - 2) = 2 and y-intercept 5 -
			// 2 * 2 = 1.
			line.Cursor1.SetPoint(2, 5, graph.YAxes[0]);
			line.Cursor2.SetPoint(8, 17, graph.YAxes[0]);
			AssertLine(line, 2, -0.5, 1);

			line.Type = LineType.Grad;
			// A Grad line takes the gradient as given and one cursor: through (3, 7) with gradient
			// 2 the y-intercept is 7 - 6 = 1.
			line.SetGradient(2);
			line.Cursor1.SetPoint(3, 7, graph.YAxes[0]);
			AssertLine(line, 2, -0.5, 1);

			IAnalysisMarker marker = graph.Operation.Marker;
			// On a straight line the tangent at any marker index has the line's own gradient, here
			// at x = 5.
			line.Type = LineType.TangentLine;
			marker.CurrentIndex = 5;
			AssertLine(line, 2, -0.5, 1);

			line.Type = LineType.Regression;
			// The cursors (1, 0) and (9, 20) are off the data, yet the expected values are those
			// of the data line, so the regression fits the data and not the cursor y values; exact
			// data gives correlation 1.
			line.Cursor1.SetPoint(1, 0, graph.YAxes[0]);
			line.Cursor2.SetPoint(9, 20, graph.YAxes[0]);
			AssertLine(line, 2, -0.5, 1);
			Assert.Equal(1, graph.Operation.Lines[0].GetCorrelation(), 9);
		}

		[Fact]
		public void FixedLineIgnoresCursorAndMarkerMoves()
		{
			// On y = x * x the tangent gradient is 2x: 6 at index 3 and 10 at index 5.
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => x * x).Setup.Vector.Graph;
			IAnalysisLine line = EnableLine(graph, LineType.TangentLine);
			IAnalysisMarker marker = graph.Operation.Marker;
			marker.CurrentIndex = 3;
			Assert.Equal(6, line.GetGradient(), 9);
			// With Fix set the gradient stays at 6 after the marker moves to 5; clearing Fix
			// recomputes it to 10.
			line.Fix = true;
			marker.CurrentIndex = 5;
			Assert.Equal(6, line.GetGradient(), 9);
			line.Fix = false;
			Assert.Equal(10, line.GetGradient(), 9);

			line.Type = LineType.Normal;
			line.Fix = true;
			line.Cursor1.SetPoint(0, 0, graph.YAxes[0]);
			bool enabled, active, fix;
			LineType type;
			// After the type change and a cursor move, GetStatus still reports Fix on and type
			// Normal.
			line.GetStatus(out enabled, out active, out fix, out type);
			Assert.True(fix);
			Assert.Equal(LineType.Normal, type);
		}

		[Fact]
		public void GradientAndInterceptAreReadOnAnotherYAxisThroughItsRange()
		{
			// Y1 is 2x + 1 and Y2 equals X; the line is placed on Y1's axis.
			GraphAnalysisSetup graph = TestSuites.Create(new string[] { "X", "Y1", "Y2" }, new double[][][] {
				new double[][] { Points }, new double[][] { Array.ConvertAll(Points, v => 2 * v + 1) },
				new double[][] { Points } }).Setup.Vector.Graph;
			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(20));
			graph.YAxes[1].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(40));
			IAnalysisLine line = EnableLine(graph, LineType.Normal);
			line.Cursor1.SetPoint(2, 5, graph.YAxes[0]);
			line.Cursor2.SetPoint(8, 17, graph.YAxes[0]);
			// Reading on axis 1 maps through the ranges 0..20 and 0..40, a factor of 2: gradient 2
			// becomes 4 and y-intercept 1 becomes 2.
			Assert.Equal(4, graph.Operation.Lines[0].GetGradient(1), 9);
			Assert.Equal(2, graph.Operation.Lines[0].GetYIntercept(1), 9);
			// With two Y axes, index 2 is out of range.
			Assert.Throws<ArgumentOutOfRangeException>(() => graph.Operation.Lines[0].GetGradient(2));
		}

		[Fact]
		public void NormalLineOnALogAxisCountsDecades()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => Math.Pow(10, x)).Setup.Vector.Graph;
			graph.YAxes[0].ScaleType = ScaleTypeSet.CommonLog;
			// On the log axis the cursors sit at decades 2 and 5, so the gradient is (5 - 2) / (5
			// - 2) = 1 decade per x unit; at x = 0 the decade is 0, reported as y-intercept 10^0 =
			// 1 and x-intercept 0.
			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(1), new QualifiedDouble(1e10));
			IAnalysisLine line = EnableLine(graph, LineType.Normal);
			line.Cursor1.SetPoint(2, 100, graph.YAxes[0]);
			line.Cursor2.SetPoint(5, 1e5, graph.YAxes[0]);
			AssertLine(line, 1, 0, 1);
		}

		[Fact]
		public void TangentPastTheLastWholeIndexHasNoGradient()
		{
			GraphAnalysisSetup graph = CreateStraightLine();
			double px, py, gradient, xIntercept, yIntercept;
			// Position 2.5 lies past the last index 2 of the three points, so no gradient is found
			// and NaN is returned.
			AnalysisLineFunctions.ParseTangentLine(graph.XAxis, graph.YAxes[0], new double[] { 0, 1, 2 }, new double[] { 1, 3, 5 }, 2.5,
				out px, out py, out gradient, out xIntercept, out yIntercept);
			Assert.True(double.IsNaN(gradient));
		}

		[Fact]
		public void ClonedSuiteHasItsOwnLinesAndCursors()
		{
			AnalysisSuite suite = TestSuites.Create(Points, x => 2 * x + 1);
			AnalysisSuite clone = (AnalysisSuite)suite.Clone();
			// The clone gets its own data so its graph has points to place the line on.
			TestSuites.Feed(clone, new string[] { "X", "Y" }, new double[][][] {
				new double[][] { Points }, new double[][] { Array.ConvertAll(Points, v => 2 * v + 1) } });
			IAnalysisLine line = EnableLine(clone.Setup.Vector.Graph, LineType.Normal);
			line.Cursor1.SetNormalPoint(0.25, 0.75);
			IAnalysisLine original = ((IGraphOperationSetup)suite.Setup.Vector.Graph.Operation).Lines[0];
			double x, y;
			original.Cursor1.GetNormalPoint(out x, out y);
			// Enabling the clone's line and moving its cursor leave the original's line off and
			// its cursor elsewhere.
			Assert.False(original.Enabled);
			Assert.NotEqual(0.25, x);
		}
	}
}
