/*
 * Exercises the stored analysis preferences behind AnalysisSuiteManager. Most tests point the
 * profile at a temporary folder, change preferences through IAnalysisPreferenceSuite, then call
 * AnalysisSuiteManager.Reset and check which values a reload still sees. Tests that write the
 * stored module delete its XML file and reset again in a finally block, so later tests start from
 * the defaults. The remaining tests cover the graph preference on its own: the log-decade limits,
 * the snapshot with its text size limits, XML export and import with their failures, and the
 * preview preferences that every manager shares.
 */
using System;
using System.Drawing;
using System.IO;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class PreferenceTests
	{
		private static IAnalysisPreferenceSuite LoadPreferences()
		{
			// Resetting before building the manager makes the returned suite read whatever module
			// is stored in this folder, not values left in memory by another test.
			TestProfile.UseTemporaryFolder();
			AnalysisSuiteManager.Reset();
			return new AnalysisSuiteManager();
		}

		// Removes the stored module so that other tests start from the built-in defaults.
		private static void ForgetStoredPreferences()
		{
			// The stored module is an XML file named after the full type name of
			// AnalysisPreferenceSuite; the Reset that follows makes the next read fall back to the
			// defaults.
			File.Delete(Path.Combine(TestProfile.UseTemporaryFolder(), typeof(AnalysisPreferenceSuite).FullName + ".xml"));
			AnalysisSuiteManager.Reset();
		}

		[Fact]
		public void NewSuiteTakesTheStoredGraphAndAnalysisPreferences()
		{
			IAnalysisPreferenceSuite preferences = LoadPreferences();
			try
			{
				// Each preference is fetched, edited and assigned back to the suite, and that
				// assignment is what stores it; the cast is needed because GridVisible is set
				// through the concrete GraphPreferenceSetup.
				IGraphPreferenceSetup graph = preferences.GraphPreference;
				((GraphPreferenceSetup)graph).GridVisible = false;
				graph.Text.AxisTitle.Size = 12;
				graph.Text.Legend.RelativeSize = RelativeTextSize.MuchLarger;
				graph.Scale.LogTickedDecadeCount = 9;
				preferences.GraphPreference = graph;
				IAnalysisPreferenceSetup analysis = preferences.AnalysisPreference;
				analysis.ListVisible = false;
				preferences.AnalysisPreference = analysis;
				// After Reset, the suite created next can only get these values by reading them
				// back from storage.
				AnalysisSuiteManager.Reset();

				AnalysisSuite suite = AnalysisSuiteManager.CreateAnalysisSuite("Id");

				// The new suite's vector graph carries the stored graph preference. GraphVisible
				// was never touched, so it keeps its default of true.
				GraphPreferenceSnapshot snapshot = ((IGraphPreferenceSetup)suite.Setup.Vector.Graph.Preferences).Snapshot();
				Assert.False(snapshot.GridVisible);
				Assert.Equal(12, snapshot.Text.AxisTitle.Size);
				Assert.Equal(RelativeTextSize.MuchLarger, snapshot.Text.Legend.RelativeSize);
				Assert.Equal(9, snapshot.Scale.LogTickedDecadeCount);
				Assert.False(suite.Setup.Preference.ListVisible);
				Assert.True(suite.Setup.Preference.GraphVisible);
			}
			finally
			{
				ForgetStoredPreferences();
			}
		}

		[Fact]
		public void DisplayAndAppliedListPreferencesComeBackAfterReload()
		{
			IAnalysisPreferenceSuite preferences = LoadPreferences();
			try
			{
				IDisplayPreferenceSetup display = preferences.DisplayPreference;
				display.Location = new PointF(10, 20);
				display.Size = new SizeF(300, 200);
				preferences.DisplayPreference = display;
				// The list display values are only applied here; SaveAppliedListPreference is what
				// stores them, as the next test shows by leaving it out.
				preferences.ListDisplayNumberDisplayFormat = NumberDisplayFormat.Decimal;
				preferences.ListDisplayPosition = ListDisplayPosition.AtBottom;
				preferences.ListDisplaySizeAtBottom = new Size(400, 120);
				preferences.SaveAppliedListPreference();
				AnalysisSuiteManager.Reset();

				// A fresh manager after Reset reads every value back. IsDefaultSetup turns false
				// once a location and size have been stored, and the applied number format comes
				// back as ListPreference.NumberFormat.
				IAnalysisPreferenceSuite reloaded = new AnalysisSuiteManager();
				Assert.Equal(new PointF(10, 20), reloaded.DisplayPreference.Location);
				Assert.Equal(new SizeF(300, 200), reloaded.DisplayPreference.Size);
				Assert.False(reloaded.DisplayPreference.IsDefaultSetup);
				Assert.Equal(NumberDisplayFormat.Decimal, reloaded.ListPreference.NumberFormat);
				Assert.Equal(ListDisplayPosition.AtBottom, reloaded.ListDisplayPosition);
				Assert.Equal(new Size(400, 120), reloaded.ListDisplaySizeAtBottom);
			}
			finally
			{
				ForgetStoredPreferences();
			}
		}

		[Fact]
		public void AppliedListSettingsAreLostWithoutSaveAppliedListPreference()
		{
			IAnalysisPreferenceSuite preferences = LoadPreferences();
			preferences.ListDisplayDataStatusVisible = false;
			preferences.ListDisplayUnitDisplayStyle = ListDisplayUnitDisplayStyle.Invisible;
			// Setting the ListDisplay properties does not change ListPreference, so
			// DataStatusVisible there is still true.
			Assert.True(preferences.ListPreference.DataStatusVisible);

			// Without SaveAppliedListPreference, Reset drops the applied values: the data status
			// is visible again and units are shown in brackets.
			AnalysisSuiteManager.Reset();

			Assert.True(preferences.ListDisplayDataStatusVisible);
			Assert.Equal(ListDisplayUnitDisplayStyle.DisplayedInBrackets, preferences.ListDisplayUnitDisplayStyle);
		}

		[Fact]
		public void MissingStoredModuleFallsBackToTheDefaults()
		{
			IAnalysisPreferenceSuite preferences = LoadPreferences();
			IAnalysisPreferenceSetup analysis = preferences.AnalysisPreference;
			analysis.ScalarVisible = false;
			preferences.AnalysisPreference = analysis;

			// With the stored module gone, the same preferences object answers with the defaults,
			// even for the value just assigned: exponential numbers, list at the right, the
			// default display setup and 6 ticked log decades.
			ForgetStoredPreferences();

			Assert.True(preferences.AnalysisPreference.ScalarVisible);
			Assert.Equal(NumberDisplayFormat.Exponential, preferences.ListDisplayNumberDisplayFormat);
			Assert.Equal(ListDisplayPosition.AtRight, preferences.ListPreference.DisplayPosition);
			Assert.True(preferences.DisplayPreference.IsDefaultSetup);
			Assert.Equal(6, preferences.GraphPreference.Scale.LogTickedDecadeCount);
		}

		[Fact]
		public void TerminateSavesWhatWasSetWithoutSavingAndSyncLoads()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuiteManager.Reset();
			AnalysisSuiteManager manager = new AnalysisSuiteManager();
			try
			{
				// Sync runs on a freshly reset manager before anything is set.
				AnalysisSuiteManager.Sync();
				DisplayPreferenceSetup display = new DisplayPreferenceSetup();
				display.Location = new PointF(5, 6);
				// SetDisplayPreference alone stores nothing: a Reset right after it brings back
				// the default display setup.
				manager.SetDisplayPreference(display);
				AnalysisSuiteManager.Reset();
				Assert.True(((IAnalysisPreferenceSuite)manager).DisplayPreference.IsDefaultSetup);

				AnalysisSuiteManager.Reset();
				// Done again with Terminate in place of Reset, the value that was set is written
				// out and read back as (5, 6).
				manager.SetDisplayPreference(display);
				AnalysisSuiteManager.Terminate();

				Assert.Equal(new PointF(5, 6), ((IAnalysisPreferenceSuite)manager).DisplayPreference.Location);
			}
			finally
			{
				ForgetStoredPreferences();
			}
		}

		[Fact]
		public void LogDecadeCountOutsideItsLimitsIsRejected()
		{
			IGraphScalePreferenceSetup scale = ((IGraphPreferenceSetup)new GraphPreferenceSetup()).Scale;
			// A new setup reports decade-count limits of 0 and 17. The upper limit is accepted; 18
			// and -1 throw LogDecadeCountOutOfRangeException and leave 17 in place.
			Assert.Equal(0, scale.MinLogTickedDecadeCount);
			Assert.Equal(17, scale.MaxLogTickedDecadeCount);
			scale.LogTickedDecadeCount = 17;
			Assert.Throws<LogDecadeCountOutOfRangeException>(() => scale.LogTickedDecadeCount = 18);
			Assert.Throws<LogDecadeCountOutOfRangeException>(() => scale.LogTickedDecadeCount = -1);
			Assert.Equal(17, scale.LogTickedDecadeCount);
		}

		[Fact]
		public void SnapshotShowsTheTransparentSentinelAndTheTextLimits()
		{
			IGraphPreferenceSetup setup = new GraphPreferenceSetup();
			((GraphPreferenceSetup)setup).GridColor = setup.TransparentColor;
			setup.Text.Legend.Size = 20;

			GraphPreferenceSnapshot snapshot = setup.Snapshot();

			Assert.Equal(Color.FromArgb(0, 0, 1).ToArgb(), snapshot.GridColor.ToArgb());
			Assert.Equal(20, snapshot.Text.Legend.Size);
			// Legend text is limited to sizes 6 through 36, and the axis title has the same
			// minimum of 6.
			Assert.Equal(6, snapshot.Text.Legend.MinSize);
			Assert.Equal(36, snapshot.Text.Legend.MaxSize);
			Assert.Equal(6, snapshot.Text.AxisTitle.MinSize);

			// Reset restores the legend size to 7, and the scale text still reports a maximum of
			// 36.
			setup.Reset();
			Assert.Equal(7, setup.Snapshot().Text.Legend.Size);
			Assert.Equal(36, setup.Snapshot().Text.ScaleText.MaxSize);
		}

		[Fact]
		public void SaveToXmlAndLoadFromXmlExchangeTheGraphPreference()
		{
			string file = Path.Combine(TestProfile.UseTemporaryFolder(), "graph-preference.xml");
			GraphPreferenceSetup saved = new GraphPreferenceSetup();
			saved.LineColor = Color.FromArgb(10, 20, 30);
			saved.SetupNameVisible = true;
			((IGraphPreferenceSetup)saved).Text.ScaleText.Size = 9;
			((IGraphPreferenceSetup)saved).Scale.LogTickedDecadeCount = 3;
			// SaveToXml writes the setup to the file, and LoadFromXml on a new instance reads back
			// the colour, the name flag, the text size and the decade count; the minimum size 6 is
			// still reported after loading.
			saved.SaveToXml(file);

			GraphPreferenceSetup loaded = new GraphPreferenceSetup();
			loaded.LoadFromXml(file);

			GraphPreferenceSnapshot snapshot = ((IGraphPreferenceSetup)loaded).Snapshot();
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), snapshot.LineColor.ToArgb());
			Assert.True(snapshot.SetupNameVisible);
			Assert.Equal(9, snapshot.Text.ScaleText.Size);
			Assert.Equal(6, snapshot.Text.ScaleText.MinSize);
			Assert.Equal(3, snapshot.Scale.LogTickedDecadeCount);
		}

		[Fact]
		public void UnknownRelativeSizeInAFileBecomesEmpty()
		{
			string file = Path.Combine(TestProfile.UseTemporaryFolder(), "relative-size.xml");
			new GraphPreferenceSetup().SaveToXml(file);
			// A default file holds MEDIUM as the relative size. Replacing every such entry with an
			// unknown name makes loading yield RelativeTextSize.Empty instead of failing.
			File.WriteAllText(file, File.ReadAllText(file).Replace("<RelativeSize>MEDIUM</RelativeSize>", "<RelativeSize>HUGE</RelativeSize>"));

			GraphPreferenceSetup loaded = new GraphPreferenceSetup();
			loaded.LoadFromXml(file);

			Assert.Equal(RelativeTextSize.Empty, ((IGraphPreferenceSetup)loaded).Snapshot().Text.AxisTitle.RelativeSize);
		}

		[Fact]
		public void FileFailuresBecomeImportAndExportExceptions()
		{
			string folder = TestProfile.UseTemporaryFolder();
			GraphPreferenceSetup setup = new GraphPreferenceSetup();
			// A missing file and malformed XML (an unclosed tag) both fail as
			// SetupImportFailureException; saving into a folder that does not exist fails as
			// SetupExportFailureException.
			Assert.Throws<SetupImportFailureException>(() => setup.LoadFromXml(Path.Combine(folder, "missing.xml")));
			string broken = Path.Combine(folder, "broken.xml");
			File.WriteAllText(broken, "<GraphPreferenceSetup");
			Assert.Throws<SetupImportFailureException>(() => setup.LoadFromXml(broken));
			Assert.Throws<SetupExportFailureException>(() => setup.SaveToXml(Path.Combine(folder, "no-such-folder", "out.xml")));
		}

		[Fact]
		public void PreviewPreferencesAreSharedByEveryManagerAndOutliveAReload()
		{
			// There is no temporary folder or reset here, because preview preferences are shared:
			// a change through one manager shows through another even after Reset, and both return
			// the same Graph object.
			IPreviewPreferenceSuite first = new AnalysisSuiteManager();
			IPreviewPreferenceSuite second = new AnalysisSuiteManager();
			first.GraphPreview.Title = "Preview";
			first.GraphPreview.YAxesTitle[2] = "Y3";
			first.GraphPreview.Line1DashStyle = DashStyle.Dash;
			try
			{
				AnalysisSuiteManager.Reset();
				Assert.Equal("Preview", second.GraphPreview.Title);
				Assert.Equal("Y3", second.GraphPreview.YAxesTitle[2]);
				Assert.Equal(DashStyle.Dash, second.GraphPreview.Line1DashStyle);
				Assert.Same(first.Graph, second.Graph);
			}
			finally
			{
				// GraphPreview.Reset clears the titles back to empty strings. It runs in finally
				// so the shared values do not carry over into other tests.
				first.GraphPreview.Reset();
			}
			Assert.Equal(string.Empty, second.GraphPreview.YAxesTitle[2]);
		}
	}
}
