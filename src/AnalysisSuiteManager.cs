/*
 * Manages the analysis preferences for the whole process, keeping all of its state in static
 * fields behind an instance that serves the analysis and preview preference interfaces. The
 * preference suite is loaded lazily: each member of the analysis preference interface loads it on
 * first use, from the default module instance or, when no module is found, from a new default
 * suite. Loading also copies the stored list-display settings into separate applied fields, which
 * the list-display properties read and write without saving; SaveAppliedListPreference writes them
 * back and persists them. The graph, analysis and display setters save at once, and
 * CreateAnalysisSuite gives new suites the current preferences. Terminate, Sync and Reset decide
 * when the loaded state is saved or dropped.
 */
using System;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Drawing;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    public class AnalysisSuiteManager : AutoMarshalByRefObject, IAnalysisPreferenceSuite, IPreviewPreferenceSuite
    {
        /// <summary>
        /// A null value means not loaded; Reset and Terminate return to that state, and the next
        /// access loads again.
        /// </summary>
        private static AnalysisPreferenceSuite   preferences = null;
        /// <summary>
        /// These initial values last only until the first load, which overwrites them from the
        /// stored list preference. The fields are a working copy that is persisted only by
        /// SaveAppliedListPreference.
        /// </summary>
        private static bool                      appliedListDisplayDataStatusVisible      = true;
        private static NumberDisplayFormat       appliedListDisplayNumberDisplayFormat    = NumberDisplayFormat.Decimal;
        private static ListDisplayUnitDisplayStyle appliedListDisplayUnitDisplayStyle     = ListDisplayUnitDisplayStyle.Invisible;
        private static ListDisplayPosition       appliedListDisplayPosition               = ListDisplayPosition.AtBottom;
        private static Size                      appliedListDisplaySizeAtBottom           = Size.Empty;
        private static Size                      appliedListDisplaySizeAtRight            = Size.Empty;
        /// <summary>
        /// Created once when the type is initialized; Reset and Terminate do not replace it.
        /// </summary>
        private static PreviewPreferenceSuite    previewPreferences                       = new PreviewPreferenceSuite();

        static AnalysisSuiteManager()
        {
        }

        public static AnalysisSuite CreateAnalysisSuite()
        {
            return CreateAnalysisSuite(String.Empty);
        }

        /// <summary>
        /// Only the exact empty string takes the parameterless constructor; any other key, null
        /// included, goes to the string constructor. The new suite then receives the current graph
        /// and analysis preferences.
        /// </summary>
        public static AnalysisSuite CreateAnalysisSuite(string outputKey)
        {
            AnalysisSuite retval = (outputKey == String.Empty) ? new AnalysisSuite() : new AnalysisSuite(outputKey);
            if (preferences == null)
            {
                LoadPreferences();
            }
            GraphPreferenceSetup axes = retval.Setup.Vector.Graph.Preferences;
            AnalysisPreferenceSetup traits = retval.Setup.Preference;
                axes.SetValues(preferences.GraphPreference);
                traits.SetValue(preferences.AnalysisPreference);
            return retval;
        }

        IGraphPreferenceSetup IAnalysisPreferenceSuite.GraphPreference
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return preferences.GraphPreference;
            }
            // Each assignment is stored and saved at once.
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                preferences.SetGraphPreference(value);
                preferences.Save();
            }
        }

        IAnalysisPreferenceSetup IAnalysisPreferenceSuite.AnalysisPreference
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return preferences.AnalysisPreference;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                preferences.SetAnalysisPreference(value);
                preferences.Save();
            }
        }

        IDisplayPreferenceSetup IAnalysisPreferenceSuite.DisplayPreference
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return preferences.DisplayPreference;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                preferences.SetDisplayPreference(value);
                preferences.Save();
            }
        }

        IListPreferenceSetup IAnalysisPreferenceSuite.ListPreference
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return preferences.ListPreference;
            }
        }

        bool IAnalysisPreferenceSuite.ListDisplayDataStatusVisible
        {
            get
            {
                if (preferences == null)
                {   
                    LoadPreferences();
                }
                return appliedListDisplayDataStatusVisible;
            }
            // The load has to run before the write; otherwise a first load happening later would
            // overwrite the value just assigned.
            set
            {
                if (preferences == null)
                {   
                    LoadPreferences();
                }
                appliedListDisplayDataStatusVisible  = value;
            }
        }

        NumberDisplayFormat IAnalysisPreferenceSuite.ListDisplayNumberDisplayFormat
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return appliedListDisplayNumberDisplayFormat;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                appliedListDisplayNumberDisplayFormat  = value;
            }
        }

        ListDisplayUnitDisplayStyle IAnalysisPreferenceSuite.ListDisplayUnitDisplayStyle
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return appliedListDisplayUnitDisplayStyle;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                appliedListDisplayUnitDisplayStyle = value;
            }
        }

        ListDisplayPosition IAnalysisPreferenceSuite.ListDisplayPosition
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return appliedListDisplayPosition;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                appliedListDisplayPosition = value;
            }
        }

        Size IAnalysisPreferenceSuite.ListDisplaySizeAtBottom
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return appliedListDisplaySizeAtBottom;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                appliedListDisplaySizeAtBottom = value;
            }
        }

        Size IAnalysisPreferenceSuite.ListDisplaySizeAtRight
        {
            get
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                return appliedListDisplaySizeAtRight;
            }
            set
            {
                if (preferences == null)
                {
                    LoadPreferences();
                }
                appliedListDisplaySizeAtRight = value;
            }
        }

        /// <summary>
        /// Copies all six applied values into the stored list preference, hands it back and saves,
        /// making the working copy persistent.
        /// </summary>
        void IAnalysisPreferenceSuite.SaveAppliedListPreference()
        {

            if (preferences == null)
            {
                LoadPreferences();
            }
            IListPreferenceSetup traits = preferences.ListPreference;
                traits.DataStatusVisible   = appliedListDisplayDataStatusVisible;
                traits.NumberFormat        = appliedListDisplayNumberDisplayFormat;
                traits.UnitDisplayStyle    = appliedListDisplayUnitDisplayStyle;
                traits.DisplayPosition     = appliedListDisplayPosition;
                traits.DisplaySizeAtBottom = appliedListDisplaySizeAtBottom;
                traits.DisplaySizeAtRight  = appliedListDisplaySizeAtRight;
            preferences.SetListPreference(traits);
            preferences.Save();
        }

        IGraphPreferenceSetup IPreviewPreferenceSuite.Graph
        {
            get
            {
                return previewPreferences.Graph;
            }
        }

        IGraphPreviewPreferenceSetup IPreviewPreferenceSuite.GraphPreview
        {
            get
            {
                return previewPreferences.GraphPreview;
            }
        }

        /// <summary>
        /// Saves and then unloads; does nothing when nothing is loaded. Applied list values that
        /// were never passed to SaveAppliedListPreference are not saved here.
        /// </summary>
        public static void Terminate()
        {
            if (preferences != null)
            {
                preferences.Save();
                preferences = null;
            }
        }

        /// <summary>
        /// The first call loads the preferences and later calls save them, so a call never both
        /// reads and writes.
        /// </summary>
        public static void Sync()
        {
            if (preferences == null)
            {
                LoadPreferences();
            }
            else
            {
                preferences.Save();
            }
        }

        /// <summary>
        /// Unloads without saving, so changes not yet saved, such as those made through
        /// SetDisplayPreference, are lost, and the applied fields are overwritten by the next load.
        /// </summary>
        public static void Reset()
        {
            preferences = null;
        }

        /// <summary>
        /// Unlike the interface's DisplayPreference setter, this does not save; the change persists
        /// only when a later Sync, Terminate or saving setter runs.
        /// </summary>
        public void SetDisplayPreference(IDisplayPreferenceSetup value)
        {
            if (preferences == null)
            {
                LoadPreferences();
            }
            preferences.SetDisplayPreference(value);
        }

        private static void LoadPreferences()
        {
            // The six applied fields are refreshed from this freshly recalled suite, so any
            // applied value not yet saved is discarded.
            preferences  = RecallPreference();
            appliedListDisplayDataStatusVisible     = preferences.ListPreference.DataStatusVisible;
            appliedListDisplayNumberDisplayFormat   = preferences.ListPreference.NumberFormat;
            appliedListDisplayUnitDisplayStyle      = preferences.ListPreference.UnitDisplayStyle;
            appliedListDisplayPosition              = preferences.ListPreference.DisplayPosition;
            appliedListDisplaySizeAtBottom          = preferences.ListPreference.DisplaySizeAtBottom;
            appliedListDisplaySizeAtRight           = preferences.ListPreference.DisplaySizeAtRight;
        }

        private static AnalysisPreferenceSuite RecallPreference()
        {
            try
            {
                // Only ModuleNotFoundException falls back to a default-constructed suite; any
                // other exception propagates to the caller.
                return (AnalysisPreferenceSuite)FunctionModule.CreateDefaultModuleInstance(typeof(AnalysisPreferenceSuite));
            }
            catch (ModuleNotFoundException)
            {
                return new AnalysisPreferenceSuite();
            }
        }
    }
}
