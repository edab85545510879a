/*
 * Tests the point annotations of a graph, which are attached to Y-axis planes. Annotate returns
 * those on one plane and, as its out value, those on the others, and the tests check that
 * annotations follow reordered or dropped axes, stay apart in a clone, and are capped at twenty
 * per graph.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class AnnotationTests
	{
		// Graph with Y axes Y and Z.
		private static IGraphAnalysisSetup CreateGraph()
		{
			// X, Y and Z with two points each, so the graph has two Y planes, 0 (Y) and 1 (Z).
			AnalysisSuite suite = TestSuites.Create(new string[] { "X", "Y", "Z" }, new double[][][] {
				new double[][] { new double[] { 1, 2 } }, new double[][] { new double[] { 1, 2 } }, new double[][] { new double[] { 3, 4 } } });
			return suite.Setup.Vector.Graph;
		}

		private static string[] Texts(IGraphAnnotationSetup annotations, int yIndex, out string[] residual)
		{
			IPointAnnotation[] others;
			// The return holds the requested plane's annotations and others the rest; both become
			// text arrays for comparison.
			IPointAnnotation[] plane = annotations.Annotate(yIndex, out others);
			residual = Array.ConvertAll(others, a => a.Text);
			return Array.ConvertAll(plane, a => a.Text);
		}

		[Fact]
		public void AnnotationsAreListedPerPlaneAndFollowAxisChanges()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			graph.Annotations.Add(0).Text = "on Y";
			graph.Annotations.Add(1).Text = "on Z";
			string[] residual;
			Assert.Equal(new string[] { "on Y" }, Texts(graph.Annotations, 0, out residual));
			Assert.Equal(new string[] { "on Z" }, residual);

			IAxisSetup xAxis;
			IAxisSetup[] yAxes;
			graph.CloneAxesSetup(out xAxis, out yAxes);
			// Swapping the two Y axes moves each annotation with its axis, so "on Z" is now on
			// plane 0.
			graph.UpdateAxesSetup(xAxis, new IAxisSetup[] { yAxes[1], yAxes[0] });
			Assert.Equal(new string[] { "on Z" }, Texts(graph.Annotations, 0, out residual));
			Assert.Equal(new string[] { "on Y" }, Texts(graph.Annotations, 1, out residual));

			graph.CloneAxesSetup(out xAxis, out yAxes);
			// Keeping only the axis now first (Z) leaves "on Z" on plane 0; the annotation on the
			// dropped Y axis appears in neither list.
			graph.UpdateAxesSetup(xAxis, new IAxisSetup[] { yAxes[0] });
			Assert.Equal(new string[] { "on Z" }, Texts(graph.Annotations, 0, out residual));
			Assert.Empty(residual);
		}

		[Fact]
		public void ClonedGraphHasItsOwnAnnotations()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			graph.Annotations.Add(0).Text = "on Y";
			IGraphAnalysisSetup clone = (IGraphAnalysisSetup)((GraphAnalysisSetup)graph).Clone();
			IPointAnnotation[] others;
			// Renaming the clone's annotation leaves the original's text as it was.
			clone.Annotations.Annotate(0, out others)[0].Text = "changed";
			string[] residual;
			Assert.Equal(new string[] { "on Y" }, Texts(graph.Annotations, 0, out residual));
		}

		[Fact]
		public void TwentyAnnotationsAtMost()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			IPointAnnotation first = graph.Annotations.Add(0);
			// The first annotation plus nineteen more make twenty, spread over planes 0 and 1.
			for (int i = 1; i < 20; i++)
			{
				graph.Annotations.Add(i % 2);
			}
			// A twenty-first is refused; removing one frees room for another.
			Assert.Throws<TooManyAnnotationsException>(() => graph.Annotations.Add(1));
			graph.Annotations.Remove(first);
			graph.Annotations.Add(1);
			// Plane 2 does not exist with two Y axes.
			Assert.Throws<ArgumentOutOfRangeException>(() => graph.Annotations.Add(2));

			graph.Annotations.Clear();
			string[] residual;
			Assert.Empty(Texts(graph.Annotations, 0, out residual));
			Assert.Empty(residual);
		}
	}
}
