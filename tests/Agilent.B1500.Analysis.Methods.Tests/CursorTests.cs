/*
 * Tests the analysis cursor, which holds a point both as real data values and as a normal position
 * within the axis ranges. Each test enables the cursor through the operation setup, places it by
 * real or normal coordinates, and reads it back per Y axis. A disabled cursor ignores placement,
 * and GoToMarker moves the cursor onto the marker's data point.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class CursorTests
	{
		private static readonly double[] Points = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		/// <summary>
		/// Y1 = 2x + 1 on a 0..20 axis and Y2 = -x on a -10..0 axis, so one normal height maps to a
		/// different value on each.
		/// </summary>
		private static GraphAnalysisSetup CreateTwoYAxes()
		{
			GraphAnalysisSetup graph = TestSuites.Create(new string[] { "X", "Y1", "Y2" }, new double[][][] {
				new double[][] { Points }, new double[][] { Array.ConvertAll(Points, v => 2 * v + 1) },
				new double[][] { Array.ConvertAll(Points, v => -v) } }).Setup.Vector.Graph;
			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(20));
			graph.YAxes[1].Range = new QualifiedDoubleRange(new QualifiedDouble(-10), new QualifiedDouble(0));
			return graph;
		}

		[Fact]
		public void CursorKeepsItsRealPointAcrossARescale()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
			IGraphOperationSetup operation = graph.Operation;
			operation.CursorEnabled = true;
			IAnalysisCursor cursor = operation.PureCursor;
			cursor.SetPoint(3, 7, graph.YAxes[0]);
			Assert.Equal(3, cursor.GetXValue().Value, 9);
			Assert.Equal(7, cursor.GetYValue().Value, 9);
			double normalX, normalY;
			cursor.GetNormalPoint(out normalX, out normalY);

			graph.XAxis.Range = new QualifiedDoubleRange(new QualifiedDouble(2), new QualifiedDouble(4));
			// After the X range changes to 2..4, applying the setup recomputes normal X from the
			// kept real X: (3 - 2) / (4 - 2) = 0.5. Normal Y stays the same because the Y axis is
			// untouched.
			operation.ApplyGraphSetup();
			Assert.Equal(3, cursor.GetXValue().Value, 9);
			Assert.Equal(7, cursor.GetYValue().Value, 9);
			double movedX, movedY;
			cursor.GetNormalPoint(out movedX, out movedY);
			Assert.Equal(0.5, movedX, 9);
			Assert.Equal(normalY, movedY, 9);
		}

		[Fact]
		public void ReadsTheSameNormalPointOnEachYAxis()
		{
			GraphAnalysisSetup graph = CreateTwoYAxes();
			((IGraphOperationSetup)graph.Operation).CursorEnabled = true;
			IAnalysisCursor cursor = graph.Operation.PureCursor;
			// A normal height of 0.25 reads 0 + 0.25 × 20 = 5 on the first Y axis and -10 + 0.25 ×
			// 10 = -7.5 on the second.
			cursor.SetNormalPoint(0.5, 0.25);
			Assert.Equal(5, cursor.GetYValue(0).Value, 9);
			Assert.Equal(-7.5, cursor.GetYValue(1).Value, 9);
			double normalX, normalY;
			IQualifiedDouble x, left, right;
			// Asks for Y axes 1 and 2 as left and right. Only two Y axes exist, so the right value
			// is NaN, while reading axis 2 directly throws.
			cursor.GetProperties(1, 2, out normalX, out normalY, out x, out left, out right);
			Assert.Equal(5, x.Value, 9);
			Assert.Equal(-7.5, left.Value, 9);
			Assert.True(double.IsNaN(right.Value));
			Assert.Throws<ArgumentOutOfRangeException>(() => cursor.GetYValue(2));
			// A NaN normal X leaves the X position where it was.
			cursor.SetNormalPoint(double.NaN, 0.75);
			Assert.Equal(5, cursor.GetXValue().Value, 9);
		}

		[Fact]
		public void GoesToTheMarkerAndADisabledCursorStaysPut()
		{
			GraphAnalysisSetup graph = CreateTwoYAxes();
			IAnalysisCursor cursor = graph.Operation.PureCursor;
			// This comes before CursorEnabled is set, so the move is ignored and X still reads 5.
			cursor.SetNormalPoint(0.1, 0.1);
			Assert.Equal(5, cursor.GetXValue().Value, 9);
			((IGraphOperationSetup)graph.Operation).CursorEnabled = true;
			IAnalysisMarker marker = graph.Operation.Marker;
			marker.Enabled = true;
			marker.CurrentIndex = 6;
			// The marker sits at index 6, where X is 6 and Y1 is 2 × 6 + 1 = 13.
			cursor.GoToMarker();
			Assert.Equal(6, cursor.GetXValue().Value, 9);
			Assert.Equal(13, cursor.GetYValue(0).Value, 9);
		}
	}
}
