/*
 * Exercises the axis-editing flow: clone the graph's axes, change the copies, check them with
 * VerifyAxesSetup and write them back with UpdateAxesSetup. The copies share state through group
 * names, so a range set on one grouped axis spreads to the others, and ConformRange widens a log
 * range to whole decades. Invalid ranges are rejected by both verify and update, and the graph is
 * left unchanged.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class AxisSetupTests
	{
		private static readonly double[] Points = { 1, 2, 3, 4, 5 };

		/// <summary>
		/// One X column of five points and two Y columns, 2x and 10x, giving two Y axes to group
		/// and compare.
		/// </summary>
		private static AnalysisSuite CreateTwoYAxes()
		{
			return TestSuites.Create(new string[] { "X", "Y1", "Y2" }, new double[][][] {
				new double[][] { Points }, new double[][] { new double[] { 2, 4, 6, 8, 10 } },
				new double[][] { new double[] { 10, 20, 30, 40, 50 } } });
		}

		/// <summary>
		/// Returns only the cloned Y axes; the cloned X axis is dropped.
		/// </summary>
		private static IAxisSetup[] CloneYAxes()
		{
			IAxisSetup x;
			IAxisSetup[] ys;
			((IGraphAnalysisSetup)CreateTwoYAxes().Setup.Vector.Graph).CloneAxesSetup(out x, out ys);
			return ys;
		}

		private static IQualifiedDoubleRange Range(double min, double max)
		{
			return new QualifiedDoubleRange(new QualifiedDouble(min), new QualifiedDouble(max));
		}

		[Fact]
		public void DialogGroupsTwoAxesAndWritesALogRangeBack()
		{
			AnalysisSuite suite = CreateTwoYAxes();
			IGraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			IAxisSetup x;
			IAxisSetup[] ys;
			graph.CloneAxesSetup(out x, out ys);
			ys[0].GroupName = "Group 1";
			ys[1].GroupName = "Group 1";
			ys[0].ScaleType = ScaleTypeSet.CommonLog;
			ys[0].Range = Range(2, 300);
			// Conforming 2..300 on a log scale widens it to the enclosing decades 1..1000. Because
			// both axes share a group, the second axis already shows the new maximum before
			// anything is written back.
			ys[0].ConformRange();
			Assert.Equal(1000, ys[1].Range.MaxValue.Value, 9);
			// Verify runs before update; on bad input it throws instead of writing.
			graph.VerifyAxesSetup(x, ys);
			graph.UpdateAxesSetup(x, ys);

			for (int i = 0; i < 2; i++)
			{
				Assert.True(graph.YAxes[i].ScaleType.IsLog());
				Assert.Equal(1, graph.YAxes[i].Range.MinValue.Value, 9);
				Assert.Equal(1000, graph.YAxes[i].Range.MaxValue.Value, 9);
				Assert.Equal("Group 1", graph.YAxes[i].GroupName);
			}
		}

		[Fact]
		public void VerifyRejectsAnEmptyRangeAndALogRangeAcrossZero()
		{
			IGraphAnalysisSetup graph = CreateTwoYAxes().Setup.Vector.Graph;
			IAxisSetup x;
			IAxisSetup[] ys;
			graph.CloneAxesSetup(out x, out ys);
			// A range whose minimum equals its maximum is empty and is rejected.
			x.Range = Range(3, 3);
			Assert.Throws<InvalidAxisValueRangeException>(() => graph.VerifyAxesSetup(x, ys));
			x.Range = Range(0, 3);
			ys[1].ScaleType = ScaleTypeSet.CommonLog;
			ys[1].Range = Range(-1, 10);
			Assert.Throws<InvalidAxisValueRangeException>(() => graph.VerifyAxesSetup(x, ys));
			// The failed update leaves the graph's second Y axis on its linear scale.
			Assert.Throws<InvalidAxisValueRangeException>(() => graph.UpdateAxesSetup(x, ys));
			Assert.False(graph.YAxes[1].ScaleType.IsLog());
		}

		[Fact]
		public void LogRangeTouchingZeroIsConformedToDecadesOnItsSide()
		{
			IAxisSetup[] ys = CloneYAxes();
			ys[0].ScaleType = ScaleTypeSet.CommonLog;
			ys[0].Range = Range(0, 50);
			ys[0].ConformRange();
			// Zero has no logarithm, so the lower bound moves to 1e-15 and 50 rounds up to 100;
			// the minimum is scaled by 1e15 so it can be compared to 9 decimal places.
			Assert.Equal(1, ys[0].Range.MinValue.Value * 1e15, 9);
			Assert.Equal(100, ys[0].Range.MaxValue.Value, 9);
			ys[1].ScaleType = ScaleTypeSet.CommonLog;
			ys[1].Range = Range(-0.5, 0);
			ys[1].ConformRange();
			// A log range ending at zero on the negative side conforms to -1 below and stays below
			// zero above.
			Assert.Equal(-1, ys[1].Range.MinValue.Value, 9);
			Assert.True(ys[1].Range.MaxValue.Value < 0);
		}

		[Fact]
		public void JoiningAGroupTakesTheGroupScaleAndLeavingItStopsTheSync()
		{
			IAxisSetup[] ys = CloneYAxes();
			ys[0].GroupName = "Group 2";
			ys[0].Range = Range(-5, 5);
			ys[1].GroupName = "Group 2";
			// Joining the group pulls the group's -5..5 range onto this axis.
			Assert.Equal(-5, ys[1].Range.MinValue.Value);
			ys[1].GroupName = null;
			ys[1].Range = Range(0, 7);
			// A null group name is stored as empty, and changes to this axis no longer reach its
			// former partner.
			Assert.Equal(-5, ys[0].Range.MinValue.Value);
			Assert.Equal(string.Empty, ys[1].GroupName);
		}

		[Fact]
		public void AxisCreatedFromAGroupedOneStartsOutsideAnyGroup()
		{
			IAxisSetup[] ys = CloneYAxes();
			ys[0].GroupName = "Group 3";
			IAxisSetup created = ys[0].CreateSetup();
			// The created axis carries no group, so changing the original leaves its range alone.
			created.Range = Range(0, 1e-9);
			ys[0].Range = Range(1e-12, 1e-4);
			Assert.Equal(string.Empty, created.GroupName);
			Assert.Equal(1e-9, created.Range.MaxValue.Value);
		}
	}
}
