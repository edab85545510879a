/*
 * Checks that an analysis suite's setup survives storage. This covers XML serialisation of the
 * suite, of its graph and of an auto-analysis setup, and Pack/Unpack through a transport package.
 * CreateFilledSuite sets values across the setup, and AssertSameSetup compares those areas between
 * two suites. Further tests cover unpacking an empty or partial package, clearing notes, and
 * reading graph data as flat arrays across steps.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class PersistenceTests
	{
		private static AnalysisSuite CreateFilledSuite()
		{
			// Five points with y = x². Each value set below is compared in AssertSameSetup, so a
			// field lost on the way shows up as a mismatch.
			AnalysisSuite suite = TestSuites.Create(new double[] { 1, 2, 3, 4, 5 }, x => x * x);
			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			suite.Setup.Title = "IdVg";
			graph.YAxes[0].Range = new QualifiedDoubleRange(new QualifiedDouble(-2), new QualifiedDouble(30));
			IGraphOperationSetup operation = graph.Operation;
			operation.Marker.Enabled = true;
			operation.Marker.CurrentIndex = 2;
			operation.Lines[0].Enabled = true;
			operation.Lines[0].Type = LineType.Grad;
			// The line's first cursor is placed by normal coordinates, and those stored normal
			// values are what the comparison checks.
			operation.Lines[0].Cursor1.SetNormalPoint(0.25, 0.75);
			// The annotation and the pointer are both added with index 0 and read back from the
			// first plane, together with that plane's Y name.
			IPointAnnotation annotation = ((IGraphAnnotationSetup)graph.Annotations).Add(0);
			annotation.Text = "peak";
			annotation.RealX = 3;
			annotation.RealY = 9;
			IPointer pointer = ((IGraphPointerSetup)graph.Pointers).Add(0);
			pointer.Label = "P1";
			// The pointer starts at the marker's index 2 and is moved one point on, to 3.
			pointer.MoveOffset(1);
			graph.Preferences.GridVisible = false;
			graph.Preferences.MarkerGuideLineVisible = true;
			graph.Preferences.UnitSymbolAdditional = true;
			graph.Preferences.ActiveSideIndicatorVisible = false;
			graph.Preferences.DeviceIdVisible = true;
			graph.Preferences.SetupNameVisible = true;
			graph.SetNotes(new string[] { "first", "second" });
			graph.SetupInfo.Items.Add("W=1um");
			graph.SetupInfo.Items.Add("L=2um");
			return suite;
		}

		/// <summary>
		/// Compares the areas set by CreateFilledSuite, plus the suite name, the X axis and the
		/// count of Y axes. Only the first Y axis, line, annotation and pointer are inspected.
		/// </summary>
		private static void AssertSameSetup(AnalysisSuite expected, AnalysisSuite actual)
		{
			Assert.Equal(expected.Setup.Title, actual.Setup.Title);
			Assert.Equal(expected.Setup.Name, actual.Setup.Name);
			GraphAnalysisSetup e = expected.Setup.Vector.Graph;
			GraphAnalysisSetup a = actual.Setup.Vector.Graph;
			Assert.Equal(e.Enabled, a.Enabled);
			Assert.Equal(e.XAxis.Descriptor.Name, a.XAxis.Descriptor.Name);
			Assert.Equal(e.XAxis.Range.MaxValue.Value, a.XAxis.Range.MaxValue.Value);
			Assert.Equal(e.YAxes.Count, a.YAxes.Count);
			Assert.Equal(e.YAxes[0].Descriptor.Name, a.YAxes[0].Descriptor.Name);
			Assert.Equal(e.YAxes[0].Range.MinValue.Value, a.YAxes[0].Range.MinValue.Value);
			Assert.Equal(e.YAxes[0].Range.MaxValue.Value, a.YAxes[0].Range.MaxValue.Value);
			Assert.Equal(e.Operation.Marker.Enabled, a.Operation.Marker.Enabled);
			Assert.Equal(e.Operation.Marker.CurrentIndexIO, a.Operation.Marker.CurrentIndexIO);
			AnalysisLine eLine = e.Operation.Lines[0];
			AnalysisLine aLine = a.Operation.Lines[0];
			Assert.Equal(eLine.EnabledIO, aLine.EnabledIO);
			Assert.Equal(eLine.TypeIO, aLine.TypeIO);
			Assert.Equal(eLine.Cursor1IO.NormalX_IO, aLine.Cursor1IO.NormalX_IO);
			Assert.Equal(eLine.Cursor1IO.NormalY_IO, aLine.Cursor1IO.NormalY_IO);
			PointAnnotation eNote = e.Annotations.Planes[0].Annotations.Items[0];
			PointAnnotation aNote = a.Annotations.Planes[0].Annotations.Items[0];
			Assert.Equal(e.Annotations.Planes[0].Key.YName, a.Annotations.Planes[0].Key.YName);
			Assert.Equal(eNote.Text, aNote.Text);
			Assert.Equal(eNote.RealX, aNote.RealX);
			Assert.Equal(eNote.RealY, aNote.RealY);
			Pointer ePointer = e.Pointers.Planes[0].Pointers.Items[0];
			Pointer aPointer = a.Pointers.Planes[0].Pointers.Items[0];
			Assert.Equal(ePointer.Label, aPointer.Label);
			Assert.Equal(ePointer.Index, aPointer.Index);
			// Preferences are compared through snapshots, with all six flags in one array so a
			// single assert covers them.
			GraphPreferenceSnapshot eView = ((IGraphPreferenceSetup)e.Preferences).Snapshot();
			GraphPreferenceSnapshot aView = ((IGraphPreferenceSetup)a.Preferences).Snapshot();
			Assert.Equal(
				new bool[] { eView.GridVisible, eView.MarkerGuideLineVisible, eView.UnitSymbolAdditional, eView.ActiveSideIndicatorVisible, eView.DeviceIdVisible, eView.SetupNameVisible },
				new bool[] { aView.GridVisible, aView.MarkerGuideLineVisible, aView.UnitSymbolAdditional, aView.ActiveSideIndicatorVisible, aView.DeviceIdVisible, aView.SetupNameVisible });
			Assert.Equal(((IGraphAnalysisSetup)e).GetNotes(), ((IGraphAnalysisSetup)a).GetNotes());
			Assert.Equal(e.SetupInfo.Items, a.SetupInfo.Items);
		}

		[Fact]
		public void XmlRoundTripGivesBackTheSuitesSetup()
		{
			AnalysisSuite suite = CreateFilledSuite();
			XmlSerializer serializer = new XmlSerializer(typeof(AnalysisSuite));
			StringWriter writer = new StringWriter();
			// Serialises the whole suite to a string and reads it back with the same serializer.
			serializer.Serialize(writer, suite);

			AnalysisSuite loaded = (AnalysisSuite)serializer.Deserialize(new StringReader(writer.ToString()));

			AssertSameSetup(suite, loaded);
		}

		[Fact]
		public void XmlLoadedGraphFollowsTheActiveLinesYAxis()
		{
			AnalysisSuite suite = TestSuites.Create(new string[] { "X", "Y1", "Y2", "Y3" }, new double[][][] {
				new double[][] { new double[] { 1, 2, 3 } }, new double[][] { new double[] { 1, 4, 9 } },
				new double[][] { new double[] { 1, 8, 27 } }, new double[][] { new double[] { 1, 2, 3 } } });
			// Only the graph setup is serialised here. The loaded graph has no data until Assign
			// connects it to an analyzer over the original suite's data sink.
			XmlSerializer serializer = new XmlSerializer(typeof(GraphAnalysisSetup));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, suite.Setup.Vector.Graph);
			GraphAnalysisSetup graph = (GraphAnalysisSetup)serializer.Deserialize(new StringReader(writer.ToString()));
			graph.Assign(new VectorDataAnalyzer(suite.Setup.Vector.Stream.DataSink));
			IAnalysisLine[] lines = ((IGraphOperationSetup)graph.Operation).Lines;
			lines[0].Enabled = true;
			graph.ActiveYAxisIndex = 2;
			lines[1].Enabled = true;
			graph.ActiveYAxisIndex = 1;
			lines[0].Activate();
			Assert.Equal(2, graph.ActiveYAxisIndex);
			Assert.Equal(2, graph.RightYAxisIndex);
		}

		[Fact]
		public void TransportRoundTripGivesBackTheSameSetup()
		{
			AnalysisSuite suite = CreateFilledSuite();
			Agilent.B1500.Transport.AnalysisSetup package = new Agilent.B1500.Transport.AnalysisSetup();
			// Pack writes the setup into the package, and a new suite from the manager reads it
			// back with Unpack.
			suite.Pack(package);

			AnalysisSuite unpacked = AnalysisSuiteManager.CreateAnalysisSuite();
			unpacked.Unpack(package);

			AssertSameSetup(suite, unpacked);
		}

		[Fact]
		public void EmptyPackageLeavesTheDefaultsAndNullIsRejected()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuite suite = AnalysisSuiteManager.CreateAnalysisSuite();
			suite.Unpack(new Agilent.B1500.Transport.AnalysisSetup());

			// A package with no parameters leaves the defaults: empty name, scalars visible, no
			// notes and the default plot colours.
			Assert.Equal(string.Empty, suite.Setup.Name);
			Assert.True(suite.Setup.Preference.ScalarVisible);
			Assert.Empty(((IGraphAnalysisSetup)suite.Setup.Vector.Graph).GetNotes());
			// Plot colour 1 is expected to match entry 1 of the default Y axis colour table.
			Assert.Equal(GraphPreferenceSetup.DefaultYAxesColors[1].ToArgb(), suite.Setup.Vector.Graph.Preferences.Plot.Y[1].PlotColor.ToArgb());
			// A null package throws instead of resetting the suite.
			Assert.Throws<ArgumentNullException>(() => suite.Unpack(null));
		}

		[Fact]
		public void EmptyNotesAndSetupInfoStayEmptyAfterTransport()
		{
			AnalysisSuite suite = TestSuites.Create(new double[] { 1, 2, 3 }, x => x);
			Agilent.B1500.Transport.AnalysisSetup package = new Agilent.B1500.Transport.AnalysisSetup();
			suite.Pack(package);

			AnalysisSuite unpacked = AnalysisSuiteManager.CreateAnalysisSuite();
			// Notes set before unpacking are replaced by the package's empty notes, not kept.
			unpacked.Setup.Vector.Graph.SetNotes(new string[] { "old" });
			unpacked.Unpack(package);

			Assert.Empty(((IGraphAnalysisSetup)unpacked.Setup.Vector.Graph).GetNotes());
			Assert.Empty(unpacked.Setup.Vector.Graph.SetupInfo.Items);
		}

		[Fact]
		public void OldPackageGivesThePlotColoursFromTheYAxisColours()
		{
			TestProfile.UseTemporaryFolder();
			// The package holds nothing but a Y axis colour at index 2. Unpacking turns it into
			// plot colour 2 and leaves plot colour 0 at its default.
			Agilent.B1500.Transport.AnalysisSetup package = new Agilent.B1500.Transport.AnalysisSetup();
			package.AddParameter(AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.YAxisColor, 2, Color.Red.ToArgb());

			AnalysisSuite suite = AnalysisSuiteManager.CreateAnalysisSuite();
			suite.Unpack(package);

			PlotPreferenceSetup plot = suite.Setup.Vector.Graph.Preferences.Plot;
			Assert.Equal(Color.Red.ToArgb(), plot.Y[2].PlotColor.ToArgb());
			Assert.Equal(GraphPreferenceSetup.DefaultYAxesColors[0].ToArgb(), plot.Y[0].PlotColor.ToArgb());
		}

		[Fact]
		public void GraphDataComesAsArraysOverAllSteps()
		{
			// Columns V, I1 and I2 over two steps of two points each.
			AnalysisSuite suite = TestSuites.Create(new string[] { "V", "I1", "I2" }, new double[][][] {
				new double[][] { new double[] { 0, 1 }, new double[] { 0, 1 } },
				new double[][] { new double[] { 1, 2 }, new double[] { 3, 4 } },
				new double[][] { new double[] { 5, 6 }, new double[] { 7, 8 } } });
			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;

			// The X array joins the steps: 0, 1 and then 0, 1.
			Assert.Equal(new double[] { 0, 1, 0, 1 }, graph.GetXAxisDoubleArray());
			double[,] y = graph.GetYAxesDoubleArray();
			// There is one row per Y axis, each joining its steps: I1 gives 1 2 3 4 and I2 gives 5
			// 6 7 8.
			Assert.Equal(new double[,] { { 1, 2, 3, 4 }, { 5, 6, 7, 8 } }, y);

			graph.YAxes.Clear();
			// With no Y axes left, the Y array is null rather than empty.
			Assert.Null(graph.GetYAxesDoubleArray());
		}

		[Fact]
		public void AutoAnalysisSetupXmlRoundTrip()
		{
			// Sets values in Line1, its first point, the marker, interpolation and the Var2 step
			// fields. Line2 is left alone so the test can check that an unset line loads disabled.
			AutoAnalysisSetup setup = new AutoAnalysisSetup();
			setup.Line1.Enabled = true;
			setup.Line1.Type = LineType.TangentLine;
			setup.Line1.Point1.Type = AutoAnalysisPointType.Data;
			setup.Line1.Point1.Data.Datum = "I";
			setup.Line1.Point1.Data.Value = "1e-6";
			setup.Line1.Point1.Data.StartAt = true;
			setup.Marker.Enabled = true;
			setup.Marker.Data.Datum = "V";
			setup.Interpolation = true;
			setup.Var2StepCount = 3;
			setup.Var2StepScript = "x > 0";
			XmlSerializer serializer = new XmlSerializer(typeof(AutoAnalysisSetup));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, setup);

			AutoAnalysisSetup loaded = (AutoAnalysisSetup)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.True(loaded.Line1.Enabled);
			Assert.Equal(LineType.TangentLine, loaded.Line1.Type);
			Assert.Equal(AutoAnalysisPointType.Data, loaded.Line1.Point1.Type);
			Assert.Equal("I", loaded.Line1.Point1.Data.Datum);
			Assert.Equal("1e-6", loaded.Line1.Point1.Data.Value);
			Assert.True(loaded.Line1.Point1.Data.StartAt);
			Assert.False(loaded.Line2.Enabled);
			Assert.Equal("V", loaded.Marker.Data.Datum);
			Assert.True(loaded.Interpolation);
			Assert.Equal(3, loaded.Var2StepCount);
			Assert.Equal("x > 0", loaded.Var2StepScript);
		}
	}
}
