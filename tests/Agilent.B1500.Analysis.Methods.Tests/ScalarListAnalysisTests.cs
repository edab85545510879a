/*
 * Tests the scalar and list analysis setups of a suite built from two steps of X and Y plus a
 * scalar data set. Scalar items are expressions evaluated at the step and index of the graph's
 * marker, and both the scalar items and the list columns are cut down to names the suite has data
 * for.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class ScalarListAnalysisTests
	{
		// Two steps of X and Y with the scalar result Vth = 0.7.
		private static AnalysisSuite CreateSuite()
		{
			AnalysisSuite suite = TestSuites.Create(new string[] { "X", "Y" }, new double[][][] {
				new double[][] { new double[] { 0, 1, 2 }, new double[] { 0, 1, 2 } },
				new double[][] { new double[] { 1, 3, 5 }, new double[] { 10, 30, 50 } } });
			NamedScalarSet scalars = new NamedScalarSet();
			// DataFunctionTests.Result supplies a function that always returns 0.7.
			scalars.Add(new DatumDescriptor("Vth"), new Function("Vth", new DataFunctionTests.Result(new NumericType(0.7))));
			suite.SetScalarDataSet(scalars);
			return suite;
		}

		[Fact]
		public void ScalarItemEvaluatesItsExpressionAtTheMarker()
		{
			AnalysisSuite suite = CreateSuite();
			IScalarAnalysisSetup scalar = suite.Setup.Scalar;
			suite.Setup.Scalar.Add(new DatumDescriptor("Y*2+Vth"));
			scalar.CollectData();
			IAnalysisMarker marker = suite.Setup.Vector.Graph.Operation.Marker;
			marker.Enabled = true;
			marker.CurrentStep = 1;
			marker.CurrentIndex = 2;
			// At step 1, index 2, Y is 50, so Y*2+Vth is 100.7. At step 0, index 1, Y is 3, giving
			// 6.7.
			Assert.Equal(100.7, scalar[0].GetData().Value, 9);
			marker.CurrentStep = 0;
			marker.CurrentIndex = 1;
			Assert.Equal(6.7, scalar[0].GetData().Value, 9);
		}

		[Fact]
		public void ClonedSuiteLeavesTheOriginalItemsOnTheirOwnMarker()
		{
			AnalysisSuite suite = CreateSuite();
			suite.Setup.Scalar.Add(new DatumDescriptor("Y*2+Vth"));
			((IScalarAnalysisSetup)suite.Setup.Scalar).CollectData();
			// The clone is fed its own one-step data. The original's item must still follow the
			// original marker and data, giving 100.7 at step 1, index 2.
			AnalysisSuite clone = (AnalysisSuite)suite.Clone();
			TestSuites.Feed(clone, new string[] { "X", "Y" }, new double[][][] {
				new double[][] { new double[] { 0, 1, 2 } }, new double[][] { new double[] { 0, 1, 2 } } });
			IAnalysisMarker marker = suite.Setup.Vector.Graph.Operation.Marker;
			marker.Enabled = true;
			marker.CurrentStep = 1;
			marker.CurrentIndex = 2;
			Assert.Equal(100.7, ((IScalarAnalysisSetup)suite.Setup.Scalar)[0].GetData().Value, 9);
		}

		[Fact]
		public void ScalarItemsAndListColumnsAreKeptToTheAvailableData()
		{
			AnalysisSuite suite = CreateSuite();
			IDatumDescriptor[] wanted = { new DatumDescriptor("Vth"), new DatumDescriptor("Q"), new DatumDescriptor("X") };
			IScalarAnalysisSetup scalar = suite.Setup.Scalar;
			// Q names no datum, so it is dropped while Vth and X keep their order. X at index 2 of
			// step 0 reads 2.
			scalar.SetValues(wanted);
			scalar.CollectData();
			IAnalysisMarker marker = suite.Setup.Vector.Graph.Operation.Marker;
			marker.Enabled = true;
			marker.CurrentIndex = 2;
			Assert.Equal(new string[] { "Vth", "X" }, Array.ConvertAll(scalar.Descriptors, d => d.Name));
			Assert.Equal(0.7, scalar[0].GetData().Value);
			Assert.Equal(2, scalar[1].GetData().Value);

			IListAnalysisSetup list = suite.Setup.Vector.List;
			// The list takes only vector data, so the scalar Vth is dropped and Y and X remain.
			list.SetValues(new IDatumDescriptor[] { new DatumDescriptor("Y"), new DatumDescriptor("Vth"), new DatumDescriptor("X") });
			Assert.Equal(new string[] { "Y", "X" }, Array.ConvertAll(list.Descriptors, d => d.Name));
		}

		[Fact]
		public void ScalarDataNamedLikeAVectorIsRefused()
		{
			AnalysisSuite suite = CreateSuite();
			NamedScalarSet scalars = new NamedScalarSet();
			scalars.Add(new DatumDescriptor("Y"), new Function("Y", new DataFunctionTests.Result(new NumericType(0.7))));
			// A scalar named Y clashes with the vector Y and is refused with an exception whose
			// message names Y.
			DuplicateDatumNameException e = Assert.Throws<DuplicateDatumNameException>(() => suite.SetScalarDataSet(scalars));
			Assert.Contains("Y", e.Message);
		}
	}
}
