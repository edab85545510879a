/*
 * Checks the readout functions that ReadoutFunctionProvider builds for a suite. Each readout is
 * found by its label, evaluated with no arguments, and its numeric value compared with the lines,
 * marker, cursor and intersection placed on the suite's vector graph. Data comes from TestSuites,
 * with x running 0..10 unless a test supplies its own. Axis ranges are changed on a cloned axis
 * setup that is handed back through UpdateAxesSetup.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class ReadoutTests
	{
		private static NumericType Read(IAnalysisSuite suite, string label)
		{
			// Array.Find returns null for an unknown label, so a mistyped label fails with a
			// NullReferenceException rather than an assertion.
			Function function = Array.Find(ReadoutFunctionProvider.CreateAllFunctionSet(suite), f => f.Label == label);
			return (NumericType)function.DoTypedEvaluation(new ScriptDataType[0]);
		}

		// A Normal line through two points, its cursors placed as the host drags them.
		private static void PlaceLine(IGraphAnalysisSetup graph, int line, double x1, double y1, double x2, double y2)
		{
			IAnalysisLine l = graph.Operation.Lines[line];
			l.Enabled = true;
			// Both cursors are placed against the first Y axis, so the line's gradient and
			// intercepts are in that axis's units.
			l.Cursor1.SetPoint(x1, y1, graph.YAxes[0]);
			l.Cursor2.SetPoint(x2, y2, graph.YAxes[0]);
		}

		private static void SetRanges(IGraphAnalysisSetup graph, ScaleDescriptorBase xScale, double xMin, double xMax, params double[] yMax)
		{
			IAxisSetup xAxis;
			IAxisSetup[] yAxes;
			// The axes are cloned, edited and written back as a whole. yMax needs one entry for
			// each Y axis, and every Y range starts at 0.
			graph.CloneAxesSetup(out xAxis, out yAxes);
			xAxis.ScaleType = xScale;
			xAxis.Range = new QualifiedDoubleRange(new QualifiedDouble(xMin), new QualifiedDouble(xMax));
			for (int i = 0; i < yAxes.Length; i++)
			{
				yAxes[i].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(yMax[i]));
			}
			graph.UpdateAxesSetup(xAxis, yAxes);
		}

		/// <summary>
		/// Returns 0, 1, ..., count-1.
		/// </summary>
		private static double[] Range(int count)
		{
			double[] x = new double[count];
			for (int i = 0; i < count; i++)
			{
				x[i] = i;
			}
			return x;
		}

		[Fact]
		public void ReadoutsGiveTheLinesMarkerAndCursorOfTheGraph()
		{
			AnalysisSuite suite = TestSuites.Create(Range(11), x => 2 * x + 1);
			IGraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			PlaceLine(graph, 0, 1, 3, 3, 7);
			PlaceLine(graph, 1, 1, 9, 3, 5);
			graph.Operation.Marker.Enabled = true;
			graph.Operation.Marker.CurrentIndex = 4;

			Assert.Equal(2, Read(suite, "@L1G").Value, 9);
			Assert.Equal(1, Read(suite, "@L1Y").Value, 9);
			Assert.Equal(-0.5, Read(suite, "@L1X").Value, 9);
			Assert.Equal(-2, Read(suite, "@L2G1").Value, 9);
			Assert.Equal(11, Read(suite, "@L2Y1").Value, 9);
			Assert.Equal(5.5, Read(suite, "@L2X").Value, 9);
			Assert.Equal(2.5, Read(suite, "@IX").Value, 9);
			Assert.Equal(6, Read(suite, "@IY").Value, 9);
			// With CurrentIndex 4, @MI reads 5, @MX reads 4 and @MY1 reads 2*4+1 = 9.
			Assert.Equal(5, Read(suite, "@MI").Value);
			Assert.Equal(4, Read(suite, "@MX").Value);
			Assert.Equal(9, Read(suite, "@MY1").Value);
			Assert.Equal(1, Read(suite, "@CX").Value, 9);
			Assert.Equal(9, Read(suite, "@CY").Value, 9);
		}

		[Fact]
		public void ReadoutsOfASuiteWithoutDataAreNaNOrInvalid()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuite suite = AnalysisSuiteManager.CreateAnalysisSuite();
			foreach (Function function in ReadoutFunctionProvider.CreateAllFunctionSet(suite))
			{
				// With no data, every readout value is NaN; the marker X and the third-axis cursor
				// Y also report themselves as invalid.
				Assert.True(double.IsNaN(((NumericType)function.DoTypedEvaluation(new ScriptDataType[0])).Value), function.Label);
			}
			Assert.False(Read(suite, "@MX").Validity.Valid);
			Assert.False(Read(suite, "@CY3").Validity.Valid);
		}

		[Fact]
		public void IntersectionOnALogXAxisIsWhereTheLinesCross()
		{
			AnalysisSuite suite = TestSuites.Create(new double[] { 1, 10, 100, 1000 }, x => x);
			IGraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			// X uses a common log scale from 1 to 1000. Both lines end at (100, 5), so the
			// intersection must come back as that point, with X accurate to six digits.
			SetRanges(graph, ScaleTypeSet.CommonLog, 1, 1000, 10);
			PlaceLine(graph, 0, 1, 1, 100, 5);
			PlaceLine(graph, 1, 1, 9, 100, 5);

			Assert.Equal(100, Read(suite, "@IX").Value, 6);
			Assert.Equal(5, Read(suite, "@IY").Value, 9);
		}

		[Fact]
		public void ReadoutsOnTheNthAxisUseItsScaleAndKeepTheActiveAndRightAxes()
		{
			double[] x = Range(11);
			AnalysisSuite suite = TestSuites.Create(new string[] { "X", "Y", "Z", "W" }, new double[][][] {
				new double[][] { x },
				new double[][] { Array.ConvertAll(x, v => 2 * v + 1) },
				new double[][] { Array.ConvertAll(x, v => 20 * v + 10) },
				new double[][] { Array.ConvertAll(x, v => 200 * v + 100) } });
			IGraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			SetRanges(graph, ScaleTypeSet.Linear, 0, 10, 25, 250, 2500);
			PlaceLine(graph, 0, 1, 3, 3, 7);
			graph.Operation.Marker.Enabled = true;
			graph.Operation.Marker.CurrentIndex = 2;

			// The line is placed on axis 0 (range 0..25). Read on axis 1 (0..250), the same cursor
			// positions scale by 10 to (1,30) and (3,70), giving gradient 20 and intercept 10. On
			// axis 2 (0..2500) the gradient is 200. @MY2 at index 2 is 20*2+10 = 50.
			Assert.Equal(20, Read(suite, "@L1G2").Value, 9);
			Assert.Equal(10, Read(suite, "@L1Y2").Value, 9);
			Assert.Equal(50, Read(suite, "@MY2").Value);
			Assert.Equal(200, Read(suite, "@L1G3").Value, 9);
			// Reading other axes leaves the active axis at 0 and the right axis at 1, and @L1G
			// still reads 2.
			Assert.Equal(0, graph.ActiveYAxisIndex);
			Assert.Equal(1, suite.Setup.Vector.Graph.RightYAxisIndex);
			Assert.Equal(2, Read(suite, "@L1G").Value, 9);
		}

		[Fact]
		public void ReadoutsFailOnAnUndefinedAxisOrADisabledGraph()
		{
			AnalysisSuite suite = TestSuites.Create(Range(3), x => x);
			// With only one Y axis, @MY2 names an undefined axis; with the graph disabled, even
			// @CX fails. Both failures arrive as ReadoutFunctionFailureException with the cause as
			// the inner exception.
			ReadoutFunctionFailureException e = Assert.Throws<ReadoutFunctionFailureException>(() => Read(suite, "@MY2"));
			Assert.IsType<UndefinedYAxisException>(e.InnerException);
			suite.Setup.Vector.Graph.Enabled = false;
			e = Assert.Throws<ReadoutFunctionFailureException>(() => Read(suite, "@CX"));
			Assert.IsType<DisabledGraphOutputException>(e.InnerException);
		}
	}
}
