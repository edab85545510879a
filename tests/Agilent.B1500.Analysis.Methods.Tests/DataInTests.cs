/*
 * Tests how measured data reaches an analysis suite and is read back. Columns are described by
 * name, and the suite's NamedDataStream returns one step of rows per Read and null when the data
 * is used up. Reset starts reading over from the first step.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class DataInTests
	{
		private static AnalysisSuite CreateTwoSteps()
		{
			// Two steps of three points each, so the graph's partition size is 3.
			return TestSuites.Create(new string[] { "X", "Y" }, new double[][][] {
				new double[][] { new double[] { 0, 1, 2 }, new double[] { 0, 1, 2 } },
				new double[][] { new double[] { 1, 3, 5 }, new double[] { 10, 30, 50 } } });
		}

		[Fact]
		public void MeasuredStepsReachTheSuiteAndReadBackOneStepAtATime()
		{
			AnalysisSuite suite = CreateTwoSteps();
			NamedScalarSet scalars = new NamedScalarSet();
			scalars.Add(new DatumDescriptor("Vth"), new Function("Vth", null));
			suite.SetScalarDataSet(scalars);

			IDatumDescriptorSet data = suite.QueryData();
			// Scalar names come after the vector columns in the queried descriptors.
			Assert.Equal(new string[] { "X", "Y", "Vth" }, new string[] { data[0].Name, data[1].Name, data[2].Name });
			Assert.Equal(3, suite.Setup.Vector.Graph.PartitionSize);
			NamedDataStream stream = suite.Setup.Vector.Stream;
			IQualifiedDouble[][] step = stream.Read();
			// Each row holds one value per column; index 1 is Y.
			Assert.Equal(new double[] { 1, 3, 5 }, Array.ConvertAll(step, row => row[1].Value));
			Assert.True(stream.Partitioning);
			Assert.Equal(new double[] { 10, 30, 50 }, Array.ConvertAll(stream.Read(), row => row[1].Value));
			// Both steps have been read, so Read now returns null.
			Assert.Null(stream.Read());
		}

		[Fact]
		public void ReadStopsAtTheEndOfAPartialLastStep()
		{
			DatumDescriptorSet descriptors = new DatumDescriptorSet();
			descriptors.Add(new DatumDescriptor("X"));
			NamedDataStream stream = new NamedDataStream(descriptors, 3);
			for (int i = 0; i < 5; i++)
			{
				((DataSink)stream.DataSink).Add(new IQualifiedDouble[] { new QualifiedDouble(i) });
			}
			Assert.Equal(3, stream.Read().Length);
			// Five points in steps of three: the second read returns the 2 left over, and
			// Partitioning is then false.
			Assert.Equal(2, stream.Read().Length);
			Assert.False(stream.Partitioning);
			stream.Reset();
			Assert.Equal(3, stream.Read().Length);
		}
	}
}
