/*
 * Tests pointers, labelled marks fixed to one data point of a step on a plane. A pointer is added
 * at the marker's current step and index, reads X and Y with matching validity, and moves by index
 * offset within its step. Labels run P1, P2 and a freed label is reused. Adding a thirty-first
 * pointer or placing one on an invalid point throws, and a cloned pointer or graph changes apart
 * from the original.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class PointerTests
	{
		// Steps of 4 points, the last one partial: X 0 1 2 3 | 0 1, Y 0 10 20 NaN | 40 50.
		private static IGraphAnalysisSetup CreateGraph()
		{
			IGraphAnalysisSetup graph = TestSuites.Create(new string[] { "X", "Y" }, new double[][][] {
				new double[][] { new double[] { 0, 1, 2, 3 }, new double[] { 0, 1 } },
				new double[][] { new double[] { 0, 10, 20, double.NaN }, new double[] { 40, 50 } } }).Setup.Vector.Graph;
			graph.Operation.Marker.Enabled = true;
			return graph;
		}

		private static double[] Read(IPointer pointer)
		{
			IQualifiedDouble x, y;
			pointer.GetData(out x, out y);
			// X and Y must agree in validity, so a point reads as wholly valid or wholly invalid.
			Assert.Equal(x.Validity.Valid, y.Validity.Valid);
			return new double[] { x.Value, y.Value };
		}

		private static IPointer AddAt(IGraphAnalysisSetup graph, int step, int index)
		{
			// The pointer is added where the marker stands, so the marker is moved to the wanted
			// step and index first.
			graph.Operation.Marker.CurrentStep = step;
			graph.Operation.Marker.CurrentIndex = index;
			return graph.Pointers.Add(0);
		}

		[Fact]
		public void PointerReadsAndMovesAlongItsStep()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			IPointer pointer = AddAt(graph, 0, 1);
			Assert.Equal("P1", pointer.Label);
			Assert.Equal(new double[] { 1, 10 }, Read(pointer));
			pointer.MoveOffset(1);
			Assert.Equal(new double[] { 2, 20 }, Read(pointer));
			// Moving 5 back from index 2 stops at the first point, index 0.
			pointer.MoveOffset(-5);
			Assert.Equal(new double[] { 0, 0 }, Read(pointer));

			IPointer second = AddAt(graph, 1, 0);
			Assert.Equal("P2", second.Label);
			Assert.Equal(new double[] { 0, 40 }, Read(second));
			IPointer[] residual;
			// Point(0, ...) lists plane 0's pointers in the order they were added, and residual is
			// expected to stay empty here.
			Assert.Equal(new IPointer[] { pointer, second }, graph.Pointers.Point(0, out residual));
			Assert.Empty(residual);
		}

		[Fact]
		public void ClonedPointersMoveAndChangeApart()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			IPointer pointer = AddAt(graph, 0, 1);
			IPointer copy = (IPointer)((Pointer)pointer).Clone();
			copy.MoveOffset(1);
			// The copy moves from index 1 to 2 while the original stays at 1, and their
			// descriptions are separate.
			Assert.Equal(2, ((Pointer)copy).Index);
			Assert.Equal(1, ((Pointer)pointer).Index);
			copy.Description.RealX = 7;
			Assert.NotEqual(7, pointer.Description.RealX);

			IGraphAnalysisSetup clone = (IGraphAnalysisSetup)((GraphAnalysisSetup)graph).Clone();
			IPointer[] residual;
			// Removing the pointer from the cloned graph leaves the original graph's pointer in
			// place.
			clone.Pointers.Remove(clone.Pointers.Point(0, out residual)[0]);
			Assert.Equal(new IPointer[] { pointer }, graph.Pointers.Point(0, out residual));
		}

		[Fact]
		public void PointerPastTheLastPointOfAPartialStepReadsInvalid()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			IPointer pointer = AddAt(graph, 1, 1);
			// Step 1 holds only two points, so one step on from index 1 is past its end and Y
			// reads NaN.
			Assert.Equal(new double[] { 1, 50 }, Read(pointer));
			pointer.MoveOffset(1);
			Assert.True(double.IsNaN(Read(pointer)[1]));
		}

		[Fact]
		public void ThirtyPointersAtMostAndNoneOnAnInvalidPoint()
		{
			IGraphAnalysisSetup graph = CreateGraph();
			// Index 3 of step 0 has Y = NaN, so no pointer may be placed there.
			Assert.Throws<InvalidValuePointingException>(() => AddAt(graph, 0, 3));
			IPointer first = AddAt(graph, 0, 0);
			for (int i = 1; i < 30; i++)
			{
				graph.Pointers.Add(0);
			}
			// Thirty pointers are now in place, the first plus 29 more, so the next add throws.
			Assert.Throws<TooManyPointersException>(() => graph.Pointers.Add(0));
			graph.Pointers.Remove(first);
			// Removing P1 frees its label for the next pointer.
			Assert.Equal("P1", graph.Pointers.Add(0).Label);

			graph.Pointers.Clear();
			IPointer[] residual;
			Assert.Empty(graph.Pointers.Point(0, out residual));
		}
	}
}
