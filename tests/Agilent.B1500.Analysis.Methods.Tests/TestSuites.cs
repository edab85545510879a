using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	/// <summary>
	/// Feeds measured data into a suite the way the host does: a NamedDataStream filled through its
	/// DataSink (one partition per Var2 step) and a NamedVectorSet, then the graph's axes on the data.
	/// </summary>
	internal static class TestSuites
	{
		/// <summary>
		/// A suite from the manager (stored preferences applied) with columns names[0] (X) and names[1..] (Y);
		/// columns[c][step][point], the last step may be shorter. The graph is enabled, Y1 active and autoscaled.
		/// </summary>
		internal static AnalysisSuite Create(string[] names, double[][][] columns)
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuite suite = AnalysisSuiteManager.CreateAnalysisSuite();
			Feed(suite, names, columns);
			return suite;
		}

		/// <summary>
		/// One step of y = f(x) for each x.
		/// </summary>
		internal static AnalysisSuite Create(double[] x, Func<double, double> f)
		{
			double[] y = Array.ConvertAll(x, v => f(v));
			return Create(new string[] { "X", "Y" }, new double[][][] { new double[][] { x }, new double[][] { y } });
		}

		internal static void Feed(AnalysisSuite suite, string[] names, double[][][] columns)
		{
			DatumDescriptorSet descriptors = new DatumDescriptorSet();
			foreach (string name in names)
			{
				// The natural range is the same for every column; the autoscale at the end sets
				// the axes from the data.
				QualifiedDoubleRange natural = new QualifiedDoubleRange(new QualifiedDouble(-1), new QualifiedDouble(1));
				descriptors.Add(new DatumDescriptor(name, string.Empty, PhysicalUnit.None, natural));
			}
			int steps = columns[0].Length;
			// The first step sets the partition length, and only the last step may be shorter.
			int points = columns[0][0].Length;
			NamedDataStream stream = new NamedDataStream(descriptors, points);
			DataSink sink = (DataSink)stream.DataSink;
			NamedVectorSet vectors = new NamedVectorSet();
			for (int c = 0; c < names.Length; c++)
			{
				IQualifiedDouble[][] vector = new IQualifiedDouble[steps][];
				for (int s = 0; s < steps; s++)
				{
					vector[s] = Array.ConvertAll(columns[c][s], v => (IQualifiedDouble)new QualifiedDouble(v));
				}
				vectors.Add(descriptors[c], new VectorDataType(vector));
			}
			for (int s = 0; s < steps; s++)
			{
				// Each step's own length is used, so a short last step adds fewer rows.
				for (int p = 0; p < columns[0][s].Length; p++)
				{
					IQualifiedDouble[] row = new IQualifiedDouble[names.Length];
					for (int c = 0; c < names.Length; c++)
					{
						row[c] = new QualifiedDouble(columns[c][s][p]);
					}
					sink.Add(row);
				}
			}
			stream.Seal();

			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			graph.XAxis.Descriptor = (DatumDescriptor)descriptors[0];
			// Drops the Y axes from the stored preferences, then adds one axis per Y column.
			graph.YAxes.Clear();
			for (int c = 1; c < names.Length; c++)
			{
				graph.YAxes.Add(new AxisSetup((DatumDescriptor)descriptors[c]));
			}
			// The stream and vectors are in place before the graph is enabled and autoscaled,
			// since autoscale reads them.
			suite.SetDataStream(stream);
			suite.SetVectorDataSet(vectors);
			graph.Enabled = true;
			graph.ActiveYAxisIndex = 0;
			graph.ProcessAutoScale();
		}
	}
}
