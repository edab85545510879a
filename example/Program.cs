/*
 * Turns a CSV file of sweep data into an analysis suite from the command line. ReadCsv gives the
 * values as columns[column][step][point]. Run copies them into the suite twice: row by row into a
 * sealed data stream, and column by column into vector data. It then puts the first column on the
 * X axis and each other column on a Y axis. With --auto it runs the Auto Analysis plug-in and
 * prints the readouts found in its pool; with --out it writes the suite as XML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Analysis.Methods.Example
{
	/// <summary>
	/// Does the host program's part: measured data from a CSV file into a suite, its graph on the data,
	/// optionally the Auto Analysis plug-in with a setup file (readouts printed), optionally the suite saved as XML.
	/// </summary>
	internal static class Program
	{
		private const string Usage = "usage: Agilent.B1500.Analysis.Methods.Example data.csv [--auto setup.xml] [--out suite.xml]";

		private static int Main(string[] args)
		{
			string csv = null, auto = null, output = null;
			// A flag takes the next argument as its value, and one bare argument is the CSV path.
			// Anything else, such as a second path, an unknown --word, or "a.csv --out" with no
			// value after it, sets csv back to null so the usage check below catches it.
			for (int i = 0; i < args.Length; i++)
			{
				if ((args[i] == "--auto" || args[i] == "--out") && i + 1 < args.Length)
				{
					if (args[i] == "--auto") auto = args[++i]; else output = args[++i];
				}
				else if (csv == null && !args[i].StartsWith("--"))
				{
					csv = args[i];
				}
				else
				{
					csv = null;
					break;
				}
			}
			if (csv == null)
			{
				Console.Error.WriteLine(Usage);
				// Exit codes are 2 for bad usage, 1 for any error caught below and 0 for success.
				return 2;
			}

			try
			{
				string[] names;
				double[][][] columns = ReadCsv(csv, out names);
				try
				{
					Run(Path.GetFileNameWithoutExtension(csv), names, columns, auto, output);
				}
				finally
				{
					// Runs whether Run succeeds or throws, but is not reached when ReadCsv throws.
					AnalysisSuiteManager.Terminate();
				}
				return 0;
			}
			catch (Exception e)
			{
				// XmlSerializer wraps its errors in InvalidOperationException, so the inner
				// message is shown when there is one, and newlines are flattened to keep one line.
				Console.Error.WriteLine("error: " + (e.InnerException ?? e).Message.Replace(Environment.NewLine, " "));
				return 1;
			}
		}

		private static void Run(string name, string[] names, double[][][] columns, string auto, string output)
		{
			// 2. The suite, its data stream (a partition per Var2 step) and its vector data.
			AnalysisSuite suite = AnalysisSuiteManager.CreateAnalysisSuite(name);
			int steps = columns[0].Length;
			int points = columns[0][0].Length;
			DatumDescriptorSet descriptors = new DatumDescriptorSet();
			NamedVectorSet vectors = new NamedVectorSet();
			for (int c = 0; c < names.Length; c++)
			{
				double min = double.PositiveInfinity, max = double.NegativeInfinity;
				IQualifiedDouble[][] vector = new IQualifiedDouble[steps][];
				for (int s = 0; s < steps; s++)
				{
					vector[s] = new IQualifiedDouble[points];
					for (int p = 0; p < points; p++)
					{
						min = Math.Min(min, columns[c][s][p]);
						max = Math.Max(max, columns[c][s][p]);
						vector[s][p] = new QualifiedDouble(columns[c][s][p]);
					}
				}
				// A column with one value throughout would give an empty range, so it is widened
				// by 1 each way; a constant 5 gets the range 4..6.
				if (min == max)
				{
					min -= 1;
					max += 1;
				}
				DatumDescriptor descriptor = new DatumDescriptor(names[c], string.Empty, PhysicalUnit.None,
					new QualifiedDoubleRange(new QualifiedDouble(min), new QualifiedDouble(max)));
				descriptors.Add(descriptor);
				vectors.Add(descriptor, new VectorDataType(vector));
			}
			// The partition size is the point count, so each Var2 step fills one partition. Rows
			// go in step order with values in header order, matching the descriptors and the
			// vector data.
			NamedDataStream stream = new NamedDataStream(descriptors, points);
			DataSink sink = (DataSink)stream.DataSink;
			for (int s = 0; s < steps; s++)
			{
				for (int p = 0; p < points; p++)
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

			// 3. X axis on the first column, a Y axis for each other column, then the data.
			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			graph.XAxis.Descriptor = (DatumDescriptor)descriptors[0];
			// Only the CSV columns become Y axes: a header V,I1,I2 gives I1 at index 0 and I2 at
			// index 1, and index 0 is then made active.
			graph.YAxes.Clear();
			for (int c = 1; c < names.Length; c++)
			{
				graph.YAxes.Add(new AxisSetup((DatumDescriptor)descriptors[c]));
			}
			suite.SetDataStream(stream);
			suite.SetVectorDataSet(vectors);
			graph.Enabled = true;
			graph.ActiveYAxisIndex = 0;
			graph.ProcessAutoScale();

			// 4. The Auto Analysis plug-in with the given setup; the readouts it puts into the pool.
			if (auto != null)
			{
				AutoAnalysisSetup setup;
				using (StreamReader reader = new StreamReader(auto))
				{
					setup = (AutoAnalysisSetup)new XmlSerializer(typeof(AutoAnalysisSetup)).Deserialize(reader);
				}
				AutoAnalysisPlugin plugin = (AutoAnalysisPlugin)new AutoAnalysisPluginProvider().CreatePlugin();
				plugin.SetupBinding = new AutoAnalysisSetup.Binding(setup);
				IdentifiableScriptObjectPool pool = new IdentifiableScriptObjectPool();
				// The plug-in writes its results into the pool during Run, and the pool is read
				// only after Postprocess.
				plugin.Preprocess(suite);
				plugin.Run(pool, false);
				plugin.Postprocess(suite);
				foreach (Function readout in ReadoutFunctionProvider.CreateAllFunctionSet(suite))
				{
					// Readouts missing from the pool, or not held there as a Constant, print
					// nothing.
					Constant value = pool.QueryObject(readout.Label) as Constant;
					if (value != null)
					{
						IQualifiedDouble scalar = value.Value as IQualifiedDouble;
						// G6 in the invariant culture keeps six significant digits with a period
						// separator, so 0.000123456789 prints as 0.000123457.
						Console.WriteLine(readout.Label + " = " + (scalar != null ? scalar.Value.ToString("G6", CultureInfo.InvariantCulture) : value.Value.ToString()));
					}
				}
			}

			// 5. The suite as XML.
			if (output != null)
			{
				using (StreamWriter writer = new StreamWriter(output))
				{
					new XmlSerializer(typeof(AnalysisSuite)).Serialize(writer, suite);
				}
			}
		}

		/// <summary>
		/// Reads a header of datum names (the first is X) and rows of numbers; a blank line starts the next Var2 step.
		/// Gives columns[column][step][point].
		/// </summary>
		private static double[][][] ReadCsv(string path, out string[] names)
		{
			string[] lines = File.ReadAllLines(path);
			if (lines.Length == 0 || lines[0].Trim().Length == 0)
			{
				throw new FormatException(path + ": no header line");
			}
			names = Array.ConvertAll(lines[0].Split(','), n => n.Trim());
			if (names.Length < 2 || Array.Exists(names, n => n.Length == 0))
			{
				throw new FormatException(path + ":1: the header needs two or more datum names");
			}
			List<List<double[]>> steps = new List<List<double[]>>();
			List<double[]> step = null;
			for (int i = 1; i < lines.Length; i++)
			{
				// A blank line only ends the current step, so repeated, leading or trailing blank
				// lines add no empty steps.
				if (lines[i].Trim().Length == 0)
				{
					step = null;
					continue;
				}
				string[] cells = lines[i].Split(',');
				if (cells.Length != names.Length)
				{
					throw new FormatException(path + ":" + (i + 1) + ": " + cells.Length + " values, the header has " + names.Length);
				}
				double[] row = new double[cells.Length];
				for (int c = 0; c < cells.Length; c++)
				{
					if (!double.TryParse(cells[c].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out row[c]))
					{
						throw new FormatException(path + ":" + (i + 1) + ": not a number: '" + cells[c].Trim() + "'");
					}
				}
				if (step == null)
				{
					// A finished step is compared with step 1 when the next step starts. For
					// example, 3 rows in step 1 and then 2 in step 2 is reported as step 2 at the
					// first row of step 3.
					if (steps.Count > 0 && steps[steps.Count - 1].Count != steps[0].Count)
					{
						throw new FormatException(path + ":" + (i + 1) + ": step " + steps.Count + " has " + steps[steps.Count - 1].Count + " rows, step 1 has " + steps[0].Count);
					}
					step = new List<double[]>();
					steps.Add(step);
				}
				step.Add(row);
			}
			if (steps.Count == 0)
			{
				throw new FormatException(path + ": no data rows");
			}
			// The last step has no following step to trigger that check, so it is checked here.
			if (steps[steps.Count - 1].Count != steps[0].Count)
			{
				throw new FormatException(path + ": step " + steps.Count + " has " + steps[steps.Count - 1].Count + " rows, step 1 has " + steps[0].Count);
			}
			double[][][] columns = new double[names.Length][][];
			for (int c = 0; c < names.Length; c++)
			{
				columns[c] = new double[steps.Count][];
				for (int s = 0; s < steps.Count; s++)
				{
					columns[c][s] = steps[s].ConvertAll(r => r[c]).ToArray();
				}
			}
			return columns;
		}
	}
}
