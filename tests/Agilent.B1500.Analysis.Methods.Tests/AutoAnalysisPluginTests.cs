/*
 * Tests the auto analysis plugin from AutoAnalysisPluginProvider, driving it through Preprocess,
 * Run and Postprocess on a suite. Its setup places lines and the marker from XY expressions or
 * data conditions, and readouts such as @L1G, @L1Y, @L1X, @MX, @MY and @IX land as constants in
 * the script object pool passed to Run. Other tests cover export, import and clone of the setup,
 * Var2 step choice, interpolation, a condition with no match, the handshake with an attached
 * display, and display errors rethrown by Postprocess.
 */
using System;
using System.Threading.Tasks;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.Program;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class AutoAnalysisPluginTests
	{
		private static double Readout(IdentifiableScriptObjectPool pool, string name)
		{
			// Each readout is a Constant in the pool whose value is read as a qualified double.
			return ((IQualifiedDouble)((Constant)pool.QueryObject(name)).Value).Value;
		}

		private static AutoAnalysisPlugin CreatePlugin()
		{
			return (AutoAnalysisPlugin)new AutoAnalysisPluginProvider().CreatePlugin();
		}

		// X 0..4 in both steps; Y = 2x + 1 in step 1 and 3x + 10 in step 2.
		private static AnalysisSuite TwoSteps()
		{
			double[] x = { 0, 1, 2, 3, 4 };
			// Step 2 holds Y 10, 13, 16, 19, 22, so a value like 16 matches x = 2 there and no
			// point of step 1.
			return TestSuites.Create(new string[] { "X", "Y" }, new double[][][] {
				new double[][] { x, x },
				new double[][] { new double[] { 1, 3, 5, 7, 9 }, new double[] { 10, 13, 16, 19, 22 } } });
		}

		private static IdentifiableScriptObjectPool Run(AnalysisSuite suite, AutoAnalysisPlugin plugin, IdentifiableScriptObjectPool pool)
		{
			// The order Preprocess, Run, Postprocess is the order the plugin is driven in
			// throughout these tests.
			plugin.Preprocess(suite);
			plugin.Run(pool, false);
			plugin.Postprocess(suite);
			return pool;
		}

		private static void SetCondition(AutoAnalysisPointByData data, string datum, string value)
		{
			data.Datum = datum;
			data.Value = value;
		}

		[Fact]
		public void ProviderPluginPlacesLineOneAndWritesReadoutsIntoThePool()
		{
			AnalysisSuite suite = TestSuites.Create(new double[] { 0, 1, 2, 3, 4 }, x => 2 * x + 1);
			AutoAnalysisPluginProvider provider = new AutoAnalysisPluginProvider();
			AutoAnalysisPlugin plugin = (AutoAnalysisPlugin)provider.CreatePlugin();
			Assert.True(provider.IsPluginProvider(plugin));
			Assert.Equal("Auto Analysis", plugin.GetLineString());
			AutoAnalysisLine line = plugin.SetupBinding.Bound.Line1;
			line.Enabled = true;
			// XY coordinates are text expressions; points (1, 3) and (3, 7) give gradient 2,
			// y-intercept 1 and x-intercept -0.5.
			line.Point1.XY.X = "1";
			line.Point1.XY.Y = "3";
			line.Point2.XY.X = "3";
			line.Point2.XY.Y = "7";
			IdentifiableScriptObjectPool pool = Run(suite, plugin, new IdentifiableScriptObjectPool());
			Assert.Equal(2, Readout(pool, "@L1G"), 9);
			Assert.Equal(1, Readout(pool, "@L1Y"), 9);
			Assert.Equal(-0.5, Readout(pool, "@L1X"), 9);
		}

		[Fact]
		public void ExportImportAndCloneKeepTheSetup()
		{
			AutoAnalysisPlugin plugin = CreatePlugin();
			AutoAnalysisSetup setup = plugin.SetupBinding.Bound;
			setup.Interpolation = true;
			setup.Var2StepScript = "STEP";
			setup.Line1.Enabled = true;
			setup.Line1.Type = LineType.Grad;
			setup.Line1.GradientExpr = "MAX(X)";
			setup.Line1.Point1.Type = AutoAnalysisPointType.Data;
			SetCondition(setup.Line1.Point1.Data, "Y", "13");
			setup.Line1.Point1.Data.StartAt = true;
			setup.Line1.Point1.Data.StartAtDatum = "X";
			setup.Line1.Point1.Data.StartAtValue = "1";
			setup.Line2.Point2.XY.Y = "7";
			setup.Marker.Enabled = true;
			SetCondition(setup.Marker.Data, "X", "2");

			AutoAnalysisPlugin imported = CreatePlugin();
			// The copies are checked value by value and must be distinct objects.
			imported.Import(plugin.Export());
			AutoAnalysisPlugin clone = (AutoAnalysisPlugin)plugin.Clone();
			foreach (AutoAnalysisSetup copy in new AutoAnalysisSetup[] { imported.SetupBinding.Bound, clone.SetupBinding.Bound })
			{
				Assert.NotSame(setup, copy);
				Assert.True(copy.Interpolation);
				Assert.Equal("STEP", copy.Var2StepScript);
				Assert.Equal(LineType.Grad, copy.Line1.Type);
				Assert.Equal("MAX(X)", copy.Line1.GradientExpr);
				Assert.Equal(AutoAnalysisPointType.Data, copy.Line1.Point1.Type);
				Assert.Equal("13", copy.Line1.Point1.Data.Value);
				Assert.Equal("1", copy.Line1.Point1.Data.StartAtValue);
				Assert.Equal("7", copy.Line2.Point2.XY.Y);
				Assert.True(copy.Marker.Enabled);
				Assert.Equal("2", copy.Marker.Data.Value);
			}
			// Changing the clone's condition leaves the original's at 13.
			clone.SetupBinding.Bound.Line1.Point1.Data.Value = "99";
			Assert.Equal("13", setup.Line1.Point1.Data.Value);

			// Data that is not a setup leaves the imported setup as it was.
			imported.Import(new PluginData("Auto Analysis", "not a setup"));
			Assert.Equal("STEP", imported.SetupBinding.Bound.Var2StepScript);
		}

		[Fact]
		public void ConditionsOnTheSecondVar2StepFindPointsOfThatStep()
		{
			AutoAnalysisPlugin plugin = CreatePlugin();
			AutoAnalysisSetup setup = plugin.SetupBinding.Bound;
			// Var2StepCount 2 puts the conditions on step 2; starting at X = 1, Y = 16 is found at
			// x = 2, and the marker's CurrentStep is 1.
			setup.Var2StepCount = 2;
			setup.Marker.Enabled = true;
			SetCondition(setup.Marker.Data, "Y", "16");
			setup.Marker.Data.StartAt = true;
			setup.Marker.Data.StartAtDatum = "X";
			setup.Marker.Data.StartAtValue = "1";
			AnalysisSuite suite = TwoSteps();
			IdentifiableScriptObjectPool pool = Run(suite, plugin, new IdentifiableScriptObjectPool());
			Assert.Equal(1, suite.Setup.Vector.Graph.Operation.Marker.CurrentStep);
			Assert.Equal(2, Readout(pool, "@MX"));
			Assert.Equal(16, Readout(pool, "@MY"));

			setup.Var2StepCount = 1;
			// Var2StepScript overrides the count: STEP evaluates to 2 from the pool constant, so
			// step 2 is searched again.
			setup.Var2StepScript = "STEP";
			setup.Marker.Data.StartAt = false;
			// The condition value is a script expression; X * 0 + 19 gives 19, matched at x = 3 in
			// step 2.
			SetCondition(setup.Marker.Data, "Y", "X * 0 + 19");
			pool = new IdentifiableScriptObjectPool();
			pool.Add(new Constant("STEP", new NumericType(2)));
			suite = TwoSteps();
			Run(suite, plugin, pool);
			Assert.Equal(1, suite.Setup.Vector.Graph.Operation.Marker.CurrentStep);
			Assert.Equal(3, Readout(pool, "@MX"));
		}

		[Fact]
		public void LinesFollowDataPointsGradientExpressionsAndInterpolation()
		{
			AutoAnalysisPlugin plugin = CreatePlugin();
			AutoAnalysisSetup setup = plugin.SetupBinding.Bound;
			setup.Var2StepCount = 2;
			setup.Line1.Enabled = true;
			setup.Line1.Point1.Type = AutoAnalysisPointType.Data;
			setup.Line1.Point2.Type = AutoAnalysisPointType.Data;
			SetCondition(setup.Line1.Point1.Data, "X", "1");
			// On step 2, X = 1 gives (1, 13) and Y = 19 gives (3, 19), so gradient 3 and
			// y-intercept 13 - 3 = 10.
			SetCondition(setup.Line1.Point2.Data, "Y", "19");
			setup.Line2.Enabled = true;
			setup.Line2.Type = LineType.Grad;
			setup.Line2.Point1.XY.X = "0";
			setup.Line2.Point1.XY.Y = "MIN(Y)";
			// MIN(Y) over all steps is 1, and -MAX(X) / 2 is -4 / 2 = -2, so Line2 has gradient -2
			// and y-intercept 1.
			setup.Line2.GradientExpr = "-MAX(X) / 2";
			setup.Marker.Enabled = true;
			SetCondition(setup.Marker.Data, "Y", "14.5");
			// The pool's parent is the built-in pool, which supplies MAX and MIN to the
			// expressions.
			IdentifiableScriptObjectPool pool = new IdentifiableScriptObjectPool((IdentifiableScriptObjectPool)IdentifiableScriptObjectPool.CreateBuiltinScriptObjectPool());
			Run(TwoSteps(), plugin, pool);
			Assert.Equal(3, Readout(pool, "@L1G"), 9);
			Assert.Equal(10, Readout(pool, "@L1Y"), 9);
			Assert.Equal(-2, Readout(pool, "@L2G"), 9);
			Assert.Equal(1, Readout(pool, "@L2Y"), 9);
			// Y = 14.5 lies between 13 (x = 1) and 16 (x = 2); without interpolation the expected
			// marker x is the point at x = 1.
			Assert.Equal(1, Readout(pool, "@MX"));

			setup.Interpolation = true;
			Run(TwoSteps(), plugin, pool);
			// With interpolation the marker sits halfway, (14.5 - 13) / (16 - 13) = 0.5, at x =
			// 1.5 and Y = 14.5.
			Assert.Equal(1.5, Readout(pool, "@MX"), 9);
			Assert.Equal(14.5, Readout(pool, "@MY"), 9);
		}

		[Fact]
		public void ConditionNotMetAbortsTheProgramWithDataNotFound()
		{
			// A condition on datum Z, which the data lacks, and a Var2 step 3 of two steps both
			// leave the condition unmet.
			foreach (Action<AutoAnalysisSetup> configure in new Action<AutoAnalysisSetup>[] {
				s => SetCondition(s.Marker.Data, "Z", "1"),
				s => s.Var2StepCount = 3 })
			{
				AutoAnalysisPlugin plugin = CreatePlugin();
				plugin.SetupBinding.Bound.Marker.Enabled = true;
				SetCondition(plugin.SetupBinding.Bound.Marker.Data, "Y", "16");
				configure(plugin.SetupBinding.Bound);
				AnalysisSuite suite = TwoSteps();
				plugin.Preprocess(suite);
				suite.Operating = true;
				// The unmet condition ends Run with ProgramAbendException wrapping
				// AutoAnalysisDataNotFoundException, and the suite's Operating flag is cleared.
				ProgramAbendException e = Assert.Throws<ProgramAbendException>(() => plugin.Run(new IdentifiableScriptObjectPool(), false));
				Assert.IsType<AutoAnalysisDataNotFoundException>(e.InnerException);
				Assert.False(suite.Operating);
			}
		}

		[Fact]
		public void ReadoutsOfALineThatIsOffAreNaN()
		{
			AutoAnalysisPlugin plugin = CreatePlugin();
			AutoAnalysisSetup setup = plugin.SetupBinding.Bound;
			foreach (AutoAnalysisLine line in new AutoAnalysisLine[] { setup.Line1, setup.Line2 })
			{
				line.Point1.XY.X = "0";
				line.Point1.XY.Y = "1";
				line.Point2.XY.X = "4";
			}
			// Only Line1 is enabled; Line2 is fully set up but off.
			setup.Line1.Enabled = true;
			setup.Line1.Point2.XY.Y = "9";
			setup.Line2.Point2.XY.Y = "5";
			AnalysisSuite suite = TestSuites.Create(new double[] { 0, 1, 2, 3, 4 }, x => 2 * x + 1);
			IdentifiableScriptObjectPool pool = Run(suite, plugin, new IdentifiableScriptObjectPool());
			// A line that is off gives NaN readouts, and so does the intersection that needs it.
			Assert.True(double.IsNaN(Readout(pool, "@L2G")));
			Assert.True(double.IsNaN(Readout(pool, "@IX")));

			setup.Line2.Enabled = true;
			Run(suite, plugin, pool);
			// Line1 (0, 1)-(4, 9) has gradient 2 and Line2 (0, 1)-(4, 5) gradient 1, so they meet
			// at x = 0.
			Assert.Equal(1, Readout(pool, "@L2G"), 9);
			Assert.Equal(0, Readout(pool, "@IX"), 9);
		}

		[Fact]
		public void RunWaitsForTheAttachedDisplay()
		{
			AnalysisSuite suite = TestSuites.Create(new double[] { 0, 1, 2, 3, 4 }, x => 2 * x + 1);
			IAnalysisSuite display = suite;
			AutoAnalysisPlugin plugin = CreatePlugin();
			plugin.SetupBinding.Bound.Marker.Enabled = true;
			SetCondition(plugin.SetupBinding.Bound.Marker.Data, "Y", "5");
			IdentifiableScriptObjectPool pool = new IdentifiableScriptObjectPool();
			display.AttachDisplay();
			suite.Operating = true;
			// With a display attached, Preprocess blocks while the suite is Operating and returns
			// once Operating is cleared.
			Task pre = Task.Run(() => plugin.Preprocess(suite));
			Assert.False(pre.Wait(200));
			suite.Operating = false;
			Assert.True(pre.Wait(5000));

			// Run signals AutoAnalysisCompleted and then waits until AutoAnalysisCompletedSyncer
			// is set before finishing; Y = 5 gives marker x = 2.
			Task run = Task.Run(() => plugin.Run(pool));
			Assert.True(display.AutoAnalysisCompleted.WaitOne(5000));
			Assert.False(run.Wait(200));
			display.AutoAnalysisCompletedSyncer.Set();
			Assert.True(run.Wait(5000));
			Assert.Equal(2, Readout(pool, "@MX"));
		}

		[Fact]
		public void PostprocessRethrowsTheExceptionTheDisplayReported()
		{
			AnalysisSuite suite = TestSuites.Create(new double[] { 0, 1, 2, 3, 4 }, x => 2 * x + 1);
			IAnalysisSuite display = suite;
			AutoAnalysisPlugin plugin = CreatePlugin();
			// An exception reported before Preprocess is not rethrown by the following
			// Postprocess.
			display.AssertDisplayException(new InvalidOperationException("stale"));
			plugin.Preprocess(suite);
			plugin.Run(new IdentifiableScriptObjectPool(), false);
			plugin.Postprocess(suite);
			display.AssertDisplayException(new InvalidOperationException("drawing failed"));
			// One reported after the run is rethrown by the next Postprocess only; the call after
			// it completes normally.
			Assert.Equal("drawing failed", Assert.Throws<InvalidOperationException>(() => plugin.Postprocess(suite)).Message);
			plugin.Postprocess(suite);
		}
	}
}
