/*
 * Tests the range arithmetic of RangeD and the scaling operations of GraphAnalysisSetup: zoom with
 * its undo and redo history, auto scale, grid-fixed scaling, zooming to a selected rectangle,
 * reversing, log switching, polarity changes and scale optimization over data bands. Graphs come
 * from TestSuites over the points 0..10. Ranges reads X min, X max, first-Y min and first-Y max in
 * that order, so whole snapshots can be compared with Assert.Equal.
 */
using System;
using System.Drawing;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class ScalingTests
	{
		[Fact]
		public void RangeIntersectAndUnionFollowTheBounds()
		{
			RangeD plus = new RangeD(0, double.MaxValue);
			// Intersecting (0, MaxValue) with (-2, 5) gives (0, 5), and disjoint ranges give an
			// empty one. The union of (-1,2) and (1,4) is (-1,4), and Invert of (1,4) has a
			// minimum of -4.
			RangeD range = RangeD.Intersect(plus, new RangeD(-2, 5));
			Assert.Equal(0, range.Min);
			Assert.Equal(5, range.Max);
			Assert.True(RangeD.Intersect(new RangeD(1, 2), new RangeD(3, 4)).Empty);
			RangeD union = RangeD.Union(new RangeD(-1, 2), new RangeD(1, 4));
			Assert.Equal(-1, union.Min);
			Assert.Equal(4, union.Max);
			Assert.Equal(-4, RangeD.Invert(new RangeD(1, 4)).Min);
		}

		private static readonly double[] Points = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		private static double[] Ranges(GraphAnalysisSetup graph)
		{
			return new double[] { graph.XAxis.Range.MinValue.Value, graph.XAxis.Range.MaxValue.Value,
				graph.YAxes[0].Range.MinValue.Value, graph.YAxes[0].Range.MaxValue.Value };
		}

		/// <summary>
		/// Builds two Y axes in one group, Y1 = x+1 and Y2 = 10x+10. The second axis gets a copy of
		/// the first's range so that grouped operations start from equal ranges.
		/// </summary>
		private static GraphAnalysisSetup CreateGroupOfTwo()
		{
			AnalysisSuite suite = TestSuites.Create(new string[] { "X", "Y1", "Y2" }, new double[][][] {
				new double[][] { Points }, new double[][] { Array.ConvertAll(Points, v => v + 1) },
				new double[][] { Array.ConvertAll(Points, v => 10 * v + 10) } });
			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			graph.YAxes[0].GroupName = "Group 1";
			graph.YAxes[1].GroupName = "Group 1";
			graph.YAxes[1].Range = (QualifiedDoubleRange)graph.YAxes[0].Range.Clone();
			return graph;
		}

		[Fact]
		public void ZoomUndoRedoAndAutoScale()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
			double[] auto = Ranges(graph);
			// The auto-scaled ranges cover the data: x from 0 to 10 and y from 1 to 21 for y =
			// 2x+1.
			Assert.True(auto[0] <= 0 && auto[1] >= 10 && auto[2] <= 1 && auto[3] >= 21);

			Assert.True(graph.ZoomIn());
			double[] zoomed = Ranges(graph);
			Assert.True(zoomed[1] - zoomed[0] < auto[1] - auto[0]);
			Assert.True(zoomed[3] - zoomed[2] < auto[3] - auto[2]);
			// Undo returns exactly to the auto ranges and leaves nothing more to undo. Redo brings
			// the zoom back, and a fresh zoom out clears the redo history.
			Assert.True(graph.UndoScaling());
			Assert.Equal(auto, Ranges(graph));
			Assert.False(graph.CanUndoScaling);
			Assert.True(graph.RedoScaling());
			Assert.Equal(zoomed, Ranges(graph));
			Assert.True(graph.ZoomOut());
			Assert.False(graph.CanRedoScaling);

			// ProcessAutoScale restores the auto ranges after all the zooming.
			graph.ProcessAutoScale();
			Assert.Equal(auto, Ranges(graph));
		}

		[Fact]
		public void GridFixedScalingFitsPicoSpansAndKeepsTheRangeOfOneValue()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => x * 1e-12).Setup.Vector.Graph;
			// With grid numbers fixed, pico data running from 0 to 1e-11 gets exactly 0..1e-11 on
			// the Y axis.
			graph.Preferences.GridNumberFixity = true;
			graph.ProcessAutoScale();
			Assert.Equal(0, graph.YAxes[0].Range.MinValue.Value);
			Assert.Equal(1e-11, graph.YAxes[0].Range.MaxValue.Value, 15);

			// Constant data at 5 has no span: auto scale, and OptimizeScales given a single band
			// value, both leave the Y range as it was.
			GraphAnalysisSetup flat = TestSuites.Create(Points, x => 5).Setup.Vector.Graph;
			flat.Preferences.GridNumberFixity = true;
			double[] before = Ranges(flat);
			flat.ProcessAutoScale();
			Assert.Equal(before[2], flat.YAxes[0].Range.MinValue.Value);
			Assert.Equal(before[3], flat.YAxes[0].Range.MaxValue.Value);
			flat.OptimizeScales(new DataBandSet(Points), new DataBandSet[] { new DataBandSet(new double[] { 5 }) });
			Assert.Equal(before[3], flat.YAxes[0].Range.MaxValue.Value);
		}

		[Fact]
		public void ZoomToRectTakesTheSelectedPartOfBothAxes()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
			double[] auto = Ranges(graph);
			// SelectedRect is given in fractions of the axes, so the zoom keeps 0.25..0.75 of the
			// X range and 0.5..0.75 of the Y range.
			graph.SelectedRect = new RectangleF(0.25f, 0.5f, 0.5f, 0.25f);
			Assert.True(graph.ZoomToRect(false));
			double[] zoomed = Ranges(graph);
			Assert.Equal(auto[0] + 0.25 * (auto[1] - auto[0]), zoomed[0], 6);
			Assert.Equal(auto[0] + 0.75 * (auto[1] - auto[0]), zoomed[1], 6);
			Assert.Equal(auto[2] + 0.5 * (auto[3] - auto[2]), zoomed[2], 6);
			Assert.Equal(auto[2] + 0.75 * (auto[3] - auto[2]), zoomed[3], 6);
		}

		[Fact]
		public void ReverseLogSwitchAndPolarityOnAllYAxesMoveAGroupOnce()
		{
			GraphAnalysisSetup graph = CreateGroupOfTwo();
			double min = graph.YAxes[0].Range.MinValue.Value;
			double max = graph.YAxes[0].Range.MaxValue.Value;
			// Passing true applies the reversal to all Y axes, and both grouped axes swap their
			// min and max.
			Assert.True(graph.ReverseVerticalAxisRange(true));
			for (int i = 0; i < 2; i++)
			{
				Assert.Equal(max, graph.YAxes[i].Range.MinValue.Value);
				Assert.Equal(min, graph.YAxes[i].Range.MaxValue.Value);
			}
			Assert.True(graph.SwitchVerticalAxisScale(true));
			Assert.True(graph.YAxes[0].ScaleType.IsLog());
			Assert.True(graph.YAxes[1].ScaleType.IsLog());
			// One undo takes the second axis back to linear, so the log switch of the whole group
			// counts as a single history step.
			Assert.True(graph.UndoScaling());
			Assert.False(graph.YAxes[1].ScaleType.IsLog());

			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(20));
			graph.YAxes[1].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(20));
			// With both axes at 0..20, one Cycle moves the second axis onto the negative side.
			Assert.True(graph.SwitchVerticalAxisPolarity(true, AxisPolarity.Cycle));
			Assert.True(graph.YAxes[1].Range.MaxValue.Value <= 0);
		}

		[Fact]
		public void LinearLogSwitchKeepsThePositiveSideOnDecades()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(-5), new QualifiedDouble(25));
			// Switched to log, the range -5..25 keeps a positive minimum and takes 100 as its
			// maximum; the X switch likewise keeps a positive minimum.
			Assert.True(graph.SwitchVerticalAxisScale(false));
			Assert.True(graph.YAxes[0].ScaleType.IsLog());
			Assert.True(graph.YAxes[0].Range.MinValue.Value > 0);
			Assert.Equal(100, graph.YAxes[0].Range.MaxValue.Value, 6);
			Assert.True(graph.SwitchHorizontalAxisScale());
			Assert.True(graph.XAxis.ScaleType.IsLog());
			Assert.True(graph.XAxis.Range.MinValue.Value > 0);
		}

		[Fact]
		public void PolarityCycleMovesThroughTheSignsAndExplicitPolarityIsKept()
		{
			GraphAnalysisSetup graph = TestSuites.Create(Points, x => 2 * x + 1).Setup.Vector.Graph;
			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(0), new QualifiedDouble(20));
			// 0..20 counts as Plus. Each Cycle then steps through Minus, PlusMinus and back to
			// Plus.
			Assert.Equal(AxisPolarity.Plus, graph.GetVerticalPolarityByRange());
			Assert.True(graph.SwitchVerticalAxisPolarity(false, AxisPolarity.Cycle));
			Assert.Equal(AxisPolarity.Minus, graph.GetVerticalPolarityByRange());
			Assert.True(graph.SwitchVerticalAxisPolarity(false, AxisPolarity.Cycle));
			Assert.Equal(AxisPolarity.PlusMinus, graph.GetVerticalPolarityByRange());
			Assert.True(graph.SwitchVerticalAxisPolarity(false, AxisPolarity.Cycle));
			Assert.Equal(AxisPolarity.Plus, graph.GetVerticalPolarityByRange());

			Assert.True(graph.SwitchHorizontalAxisPolarity(AxisPolarity.Minus));
			Assert.Equal(AxisPolarity.Minus, graph.GetHorizontalPolarityByRange());
			// An explicit Minus is applied, but Undefined is refused and returns false.
			Assert.False(graph.SwitchHorizontalAxisPolarity(AxisPolarity.Undefined));
		}

		[Fact]
		public void OptimizeScalesGivesGroupedAxesTheUnionOfTheirBands()
		{
			GraphAnalysisSetup graph = CreateGroupOfTwo();
			DataBandSet x = new DataBandSet(Points);
			DataBandSet[] ys = { new DataBandSet(new double[] { 1, 2 }), new DataBandSet(new double[] { 50, 100 }) };
			// Bands of 1..2 and 50..100 on the grouped axes give both axes the same range, which
			// covers 1 to 100; X covers 0..10.
			Assert.True(graph.OptimizeScales(x, ys));
			Assert.Equal(graph.YAxes[0].Range.MinValue.Value, graph.YAxes[1].Range.MinValue.Value);
			Assert.Equal(graph.YAxes[0].Range.MaxValue.Value, graph.YAxes[1].Range.MaxValue.Value);
			Assert.True(graph.YAxes[0].Range.MinValue.Value <= 1 && graph.YAxes[0].Range.MaxValue.Value >= 100);
			Assert.True(graph.XAxis.Range.MinValue.Value <= 0 && graph.XAxis.Range.MaxValue.Value >= 10);
		}
	}
}
