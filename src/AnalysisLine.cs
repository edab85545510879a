/*
 * Keeps one analysis line on a graph: its type, two cursors, a reference to the analysis marker
 * and the gradient, intercepts and correlation computed from them. Assign, or the individual
 * setters, connect the line to a GraphAnalysisSetup and a VectorDataAnalyzer, subscribe to cursor
 * and marker moves, and call Generate. Generate dispatches on LineType to one of four builders,
 * which call AnalysisLineFunctions and store the results relative to the y axis at lineYAxisIndex.
 * The interface setters for Enabled, Type, Fix and Activate only raise events, while the internal
 * setters change state and refresh cursors and marker. The line's state is saved through XML
 * serialization of the IO properties and through Pack/Unpack.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Nls;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// XmlSerializer writes only the public XmlElement properties whose names end in IO; these get
    /// and set the raw fields and skip the checks, events and cursor updates of the other
    /// accessors.
    /// </summary>
    [XmlRoot("AnalysisLine", Namespace="Agilent.B1500.Analysis.Methods")]
	public class AnalysisLine : AutoMarshalByRefObject, IAnalysisLine
	{
        /// <summary>
        /// Selects which Generate builder runs and which of cursor1, cursor2 and marker trigger
        /// regeneration in the Moved handlers.
        /// </summary>
        private LineType type;
        /// <summary>
        /// Set from analysis.Operation.Marker in Assign; its CurrentIndex and CurrentStep anchor
        /// tangent and regression lines through lastIndex and lastStep.
        /// </summary>
        private AnalysisMarker marker;
        private AnalysisCursor cursor1;
        private AnalysisCursor cursor2;
        /// <summary>
        /// Supplies the measured x and y vectors for step lastStep to the tangent and regression
        /// builders.
        /// </summary>
        private VectorDataAnalyzer vector;
        /// <summary>
        /// Line endpoints produced by NormalizeLine; they start at 0.5 and are returned by
        /// GetNormalPoints.
        /// </summary>
        private double normalX1;
        private double normalY1;
        private double normalX2;
        private double normalY2;
        /// <summary>
        /// These results are expressed on the y axis at lineYAxisIndex and stay NaN until a builder
        /// has run; GetGradient and GetYIntercept translate them to other axes.
        /// </summary>
        private double xIntercept;
        private double yIntercept;
        private double gradient;
        private double correlation;
        /// <summary>
        /// The state fields are enabled, active and fix; fix freezes the line so cursor and marker
        /// moves no longer regenerate it.
        /// </summary>
        private bool enabled;
        private bool active;
        private bool fix;
        /// <summary>
        /// -1 means no y axis is assigned, and IsAxisAvailable then reports false, so nothing is
        /// generated.
        /// </summary>
        private int lineYAxisIndex;
        /// <summary>
        /// Snapshot of the marker position for tangent and regression lines; -1 means no snapshot,
        /// and UpdateMarker restores the marker only when both values are non-negative.
        /// </summary>
        private double lastIndex;
        private int lastStep;
        /// <summary>
        /// Mirrors analysis.Enabled; when it is false, the line is kept disabled and inactive.
        /// </summary>
        private bool graphEnabled;
        private IAxisSetup xAxis;
        private IAxisSetupCollection yAxes;
        /// <summary>
        /// Cursor to make active when the line becomes active; SetActiveCursor accepts only cursor1
        /// or cursor2, and the copy constructor remaps it to the copy's own cursor.
        /// </summary>
        private AnalysisCursor activeLineCursor;

        /// <summary>
        /// Backing delegates for the public events; each constructor seeds them with a no-op
        /// Fallback so the On... methods can invoke them without a null check.
        /// </summary>
        event EventHandler activating;
        event LineTypeEventHandler typeChanging;
        event LineFixChangingEventHandler fixChanging;
        event LineToggleEventHandler enabledChanging;

		/// <summary>
		/// Leaves marker, vector and axes null, so the checked members throw
		/// InvalidOperationException through CheckDataSet until Assign has run.
		/// </summary>
		public AnalysisLine()
		{
            marker = null;
            vector = null;
			enabled = false;
			active = false;
            fix = false;
            cursor1 = new AnalysisCursor();
            cursor2 = new AnalysisCursor();
            type = LineType.Normal;
            xIntercept = double.NaN;
            yIntercept = double.NaN;
            gradient = double.NaN;
            correlation = double.NaN;
            lineYAxisIndex = -1;
            lastIndex = -1;
            lastStep = -1;
            normalX1 = normalX2 = 0.5;
            normalY1 = normalY2 = 0.5;

            // Each event starts with a matching no-op Fallback so raising it never has to check
            // for null.
            activating = new EventHandler(Fallback);
            typeChanging = new LineTypeEventHandler(Fallback);
            enabledChanging = new LineToggleEventHandler(Fallback);
            fixChanging = new LineFixChangingEventHandler(Fallback);

            graphEnabled = false;
            xAxis = null;
            yAxes = null;
            // cursor1 is the default active cursor until Assign or SetActiveCursor picks another.
            activeLineCursor = cursor1;
		}

		/// <summary>
		/// Chains to the default constructor and then Assign, so it throws ArgumentNullException if
		/// either argument is null.
		/// </summary>
		public AnalysisLine(GraphAnalysisSetup argAnalysis, VectorDataAnalyzer argVector)
            : this()
		{
            Assign(argAnalysis, argVector);
		}

		/// <summary>
		/// Copy constructor; it does not chain to this(), shares the marker, vector and axis
		/// setups, and clones only the cursors. The copy has no Moved subscriptions and none of the
		/// original's event subscribers until Assign is called on it.
		/// </summary>
		protected AnalysisLine(AnalysisLine org)
		{
            marker = org.marker;
            vector = org.vector;
			enabled = org.enabled;
			active = org.active;
            fix = org.fix;
            // Cursors are cloned so that moving a cursor of the copy does not move the original's.
            cursor1 = (AnalysisCursor)org.cursor1.Clone();
            cursor2 = (AnalysisCursor)org.cursor2.Clone();
            type = org.type;
            xIntercept = org.xIntercept;
            yIntercept = org.yIntercept;
            gradient = org.gradient;
            correlation = org.correlation;
            lineYAxisIndex = org.lineYAxisIndex;
            lastIndex = org.lastIndex;
            lastStep = org.lastStep;
            normalX1 = org.normalX1;
            normalY1 = org.normalY1;
            normalX2 = org.normalX2;
            normalY2 = org.normalY2;

            // Fresh fallback delegates, so handlers attached to the original do not fire for the
            // copy.
            activating = new EventHandler(Fallback);
            typeChanging = new LineTypeEventHandler(Fallback);
            enabledChanging = new LineToggleEventHandler(Fallback);
            fixChanging = new LineFixChangingEventHandler(Fallback);

            graphEnabled = org.graphEnabled;
            xAxis = org.xAxis;
            yAxes = org.yAxes;
            // Maps the active cursor by identity to the copy's matching clone; otherwise it would
            // point into the original line.
            activeLineCursor = org.activeLineCursor == org.cursor1 ? cursor1 : cursor2;
		}

		public object Clone()
		{
			return new AnalysisLine(this);
		}

        /// <summary>
        /// Connects the line to an analysis setup and its data, pushes axis state into both
        /// cursors, rewires move notifications, and recomputes the line.
        /// </summary>
        public void Assign(GraphAnalysisSetup analysis, VectorDataAnalyzer argVector)
        {
            if (analysis == null || argVector == null)
            {
                throw new ArgumentNullException();
            }

            // Marker, vector and axes are the four members CheckDataSet requires, so Assign is
            // what makes the checked members usable.
            marker = analysis.Operation.Marker;
            vector = argVector;
            cursor1.Assign(analysis);
            cursor2.Assign(analysis);
            graphEnabled = analysis.Enabled;
            xAxis = analysis.XAxis;
            yAxes = analysis.YAxes;

            // An index restored from XML or Unpack is kept, and only an unset index (-1) takes the
            // setup's default.
            if (lineYAxisIndex < 0)
            {
                lineYAxisIndex = analysis.DefaultYAxisIndex;
            }

            // Picks the line's active cursor from the operation's active cursor by Equals; any
            // cursor that does not equal cursor2 falls back to cursor1.
            AnalysisCursor c = analysis.Operation.ActiveCursor;
            if (c.Equals(cursor2))
            {
                activeLineCursor = cursor2;
            }
            else
            {
                activeLineCursor = cursor1;
            }

            // A disabled graph or missing axis turns the line off, but the opposite case never
            // turns it on.
            if (!graphEnabled || lineYAxisIndex < 0)
            {
                enabled = false;
                active = false;
            }
            cursor1.SetYAxisIndex(lineYAxisIndex);
            cursor2.SetYAxisIndex(lineYAxisIndex);

            // Detach before attaching so repeated Assign calls do not register the handlers twice
            // on the same cursors and marker.
            cursor1.Moved -= new EventHandler(Cursor1_Moved);
            cursor2.Moved -= new EventHandler(Cursor2_Moved);
            marker.Moved -= new EventHandler(Marker_Moved);

            cursor1.Moved += new EventHandler(Cursor1_Moved);
            cursor2.Moved += new EventHandler(Cursor2_Moved);
            marker.Moved += new EventHandler(Marker_Moved);

            // Generate returns without computing when the graph is disabled or no y axis is set.
            Generate();
        }

        #region event handlers
        public event EventHandler Activating
        {
            add { activating += value; }
            remove { activating -= value; }
        }
        /// <summary>
        /// Raised by IAnalysisLine.Activate; it does not change active itself, since that happens
        /// only through the internal Active setter.
        /// </summary>
        protected void OnActivating()
        {
            activating(this, EventArgs.Empty);
        }

        public event LineTypeEventHandler TypeChanging
        {
            add { typeChanging += value; }
            remove { typeChanging -= value; }
        }
        protected void OnTypeChanging(LineType value)
        {
            typeChanging(this, new LineTypeEventArgs(value));
        }

        public event LineFixChangingEventHandler FixChanging
        {
            add { fixChanging += value; }
            remove { fixChanging -= value; }
        }
        protected void OnFixChanging(bool value)
        {
            fixChanging(this, new LineFixChangingEventArgs(value));
        }

        public event LineToggleEventHandler EnabledChanging
        {
            add { enabledChanging += value; }
            remove { enabledChanging -= value; }
        }
        protected void OnEnabledChanging(bool value)
        {
            enabledChanging(this, new LineToggleEventArgs(value));
        }
        /// <summary>
        /// No-op targets used to keep the event delegates non-null.
        /// </summary>
        private static void Fallback(object sender, EventArgs e)
        {
        }
        private static void Fallback(object sender, LineTypeEventArgs e)
        {
        }
        private static void Fallback(object sender, LineToggleEventArgs e)
        {
        }
        private static void Fallback(object sender, LineFixChangingEventArgs e)
        {
        }
        #endregion

        #region common working
        /// <summary>
        /// Returns the line's state and cursors to their defaults but keeps the marker, vector,
        /// axis setups and the last gradient, intercepts and correlation; nothing is regenerated.
        /// </summary>
        internal void Reset()
        {
            enabled = false;
            active = false;
            fix = false;
            cursor1.Reset();
            cursor2.Reset();
            type = LineType.Normal;
            normalX1 = normalX2 = 0.5;
            normalY1 = normalY2 = 0.5;
            lineYAxisIndex = -1;
            lastIndex = -1;
            lastStep = -1;
        }

        /// <summary>
        /// Throws InvalidOperationException unless vector, marker and both axis setups are present,
        /// which only Assign provides for vector and marker.
        /// </summary>
        private void CheckDataSet()
        {
            if (vector == null ||
                marker == null ||
                xAxis == null ||
                yAxes == null)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Throws when the data set is incomplete; it returns false, without throwing, for a
        /// disabled graph or a negative axis index.
        /// </summary>
        private bool IsAxisAvailable()
        {
            this.CheckDataSet();

            if (!graphEnabled)
            {
                return false;
            }

            if (lineYAxisIndex < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards the flag to both cursors; disabling also clears enabled and active, while
        /// enabling leaves them as they are.
        /// </summary>
        internal void SetGraphEnabled(bool value)
        {
            graphEnabled = value;
            cursor1.SetGraphEnabled(value);
            cursor2.SetGraphEnabled(value);
            if (value == false)
            {
                enabled = false;
                active = false;
            }
        }

        /// <summary>
        /// Moves the line to another y axis. fromOk tests the requested index and toOk the current
        /// one. When both are in range and the graph is enabled, gradient and y intercept are
        /// re-expressed on the new axis; otherwise both become NaN. For example, with 2 axes, a
        /// switch from 0 to 1 translates them, while a switch from -1 to 1 yields NaN before
        /// regenerating.
        /// </summary>
        internal void SwitchLineYAxisIndex(int value)
        {
            bool fromOk = (value >= 0 && value < yAxes.Count);
            bool toOk = (lineYAxisIndex >= 0 && lineYAxisIndex < yAxes.Count);

            if (graphEnabled && toOk && fromOk)
            {
                gradient = TranslateGradient(gradient, yAxes[lineYAxisIndex], yAxes[value]);
                yIntercept = TranslateYIntercept(yIntercept, yAxes[lineYAxisIndex], yAxes[value]);
            }
            else
            {
                gradient = double.NaN;
                yIntercept = double.NaN;
            }

            // Updates the index and both cursors before Generate, because the builders read cursor
            // values on lineYAxisIndex.
            this.SetLineYAxisIndex(value);

            // An out-of-range target leaves the line with no usable axis, so it is turned off
            // instead of regenerated.
            if (fromOk)
            {
                this.Generate();
            }
            else
            {
                enabled = false;
                active = false;
            }
        }

        internal AnalysisCursor ActiveLineCursor
        {
            get { return activeLineCursor; }
        }

        internal int LineYAxisIndex
        {
            get { return lineYAxisIndex; }
            set { this.SetLineYAxisIndex(value); }
        }

        /// <summary>
        /// Keeps the cursors on the same y axis as the line; the LineYAxisIndexIO setter bypasses
        /// this.
        /// </summary>
        private void SetLineYAxisIndex(int value)
        {
            lineYAxisIndex = value;
            cursor1.SetYAxisIndex(lineYAxisIndex);
            cursor2.SetYAxisIndex(lineYAxisIndex);
        }

        /// <summary>
        /// Replaces the x axis setup for the line and both cursors; it does not regenerate, and
        /// ApplyGraphSetup does that.
        /// </summary>
        internal void SetXAxisSetup(IAxisSetup value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            xAxis = value;
            cursor1.SetXAxisSetup(value);
            cursor2.SetXAxisSetup(value);
        }

        internal void SetYAxesSetup(IAxisSetupCollection value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            yAxes = value;
            cursor1.SetYAxesSetup(value);
            cursor2.SetYAxesSetup(value);
        }

        /// <summary>
        /// Ignores any cursor that equals neither of this line's cursors, leaving the current
        /// choice in place.
        /// </summary>
        internal void SetActiveCursor(AnalysisCursor value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            if (value.Equals(cursor1) || value.Equals(cursor2))
            {
                activeLineCursor = value;
            }
        }

        /// <summary>
        /// Brings the axis index into the current axis count, then refreshes the cursors and the
        /// line.
        /// </summary>
        internal void ApplyGraphSetup()
        {
            int a;

            if (lineYAxisIndex < 0)
            {
                // An unset index becomes the last axis: -1 with 3 axes gives Max(-1, 2) = 2, and
                // with 0 axes it stays -1.
                a = Math.Max(lineYAxisIndex, this.yAxes.Count - 1);
            }
            else
            {
                // A valid index is clamped down: 4 with 2 axes becomes Min(4, 1) = 1.
                a = Math.Min(lineYAxisIndex, this.yAxes.Count - 1);
            }

            // The cursors are told only when the index actually changes.
            if (a != lineYAxisIndex)
            {
                cursor1.SetYAxisIndex(a);
                cursor2.SetYAxisIndex(a);
                lineYAxisIndex = a;
            }

            cursor1.ApplyGraphSetup();
            cursor2.ApplyGraphSetup();
            this.Generate();
        }
        #endregion


        #region interface members
        #region XML IO stuff
        [XmlIgnore]
        IAnalysisCursor IAnalysisLine.Cursor1
        {
            get { return cursor1; }
        }

        [XmlIgnore]
        public AnalysisCursor Cursor1
        {
            get { return cursor1; }
        }

        /// <summary>
        /// The deserialized cursor is cloned, so the line owns its own instance rather than the
        /// serializer's.
        /// </summary>
        [XmlElement("AnalysisLine.Cursor1")]
        public AnalysisCursor Cursor1IO
        {
            get { return cursor1; }
            set { cursor1 = (AnalysisCursor)value.Clone(); }
        }

        [XmlIgnore]
        IAnalysisCursor IAnalysisLine.Cursor2
        {
            get { return cursor2; }
        }

        [XmlIgnore]
        public AnalysisCursor Cursor2
        {
            get { return cursor2; }
        }

        [XmlElement("AnalysisLine.Cursor2")]
        public AnalysisCursor Cursor2IO
        {
            get { return cursor2; }
            set { cursor2 = (AnalysisCursor)value.Clone(); }
        }

        [XmlIgnore]
        internal bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// The getter throws until Assign has run. The setter does not store the value; it only
        /// passes it to EnabledChanging subscribers when an axis is available, and the internal
        /// Enabled setter is what writes the field.
        /// </summary>
        [XmlIgnore]
        bool IAnalysisLine.Enabled
        {
            get 
            {
                this.CheckDataSet();
                return enabled;
            }
            set
            {
                if (IsAxisAvailable())
                {
                    this.OnEnabledChanging(value);
                }
            }
        }

        /// <summary>
        /// Raw access for XML; it applies no axis check and no event.
        /// </summary>
        [XmlElement("AnalysisLine.Enabled")]
        public bool EnabledIO
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// The setter goes through SetActive, so the marker and cursors follow the new state.
        /// </summary>
        [XmlIgnore]
        internal bool Active
        {
            get { return active; }
            set { this.SetActive(value); }
        }

        /// <summary>
        /// Only raises Activating and leaves active unchanged.
        /// </summary>
        void IAnalysisLine.Activate()
        {
            OnActivating();
        }

        /// <summary>
        /// Raw access for XML; unlike Active, it does not update the marker or cursors.
        /// </summary>
        [XmlElement("AnalysisLine.Active")]
        public bool ActiveIO
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// The marker is restored first, then the cursors are enabled for the new state.
        /// </summary>
        private void SetActive(bool value)
        {
            active = value;
            UpdateMarker();
            UpdateCursors();
        }

        /// <summary>
        /// Cursor1 is usable for all types except TangentLine, and cursor2 only for Normal and
        /// Regression; both are disabled while the line is inactive or fixed.
        /// </summary>
        private void UpdateCursors()
        {
            this.cursor1.Enabled = (this.active && !this.fix && 
                !this.type.Equals(LineType.TangentLine));

            this.cursor2.Enabled = (this.active && !this.fix &&
                (this.type.Equals(LineType.Normal) || this.type.Equals(LineType.Regression)));

            // Grad lines use only cursor1, so that cursor is made active; other types activate the
            // remembered activeLineCursor.
            if (this.active && !this.fix)
            {
                if (this.type.Equals(LineType.Grad))
                {
                    this.cursor1.Active = true;
                }
                else
                {
                    this.activeLineCursor.Active = true;
                }
            }
        }

        /// <summary>
        /// The setter goes through SetFix, which refreshes the cursors and snapshots the marker.
        /// </summary>
        [XmlIgnore]
        internal bool Fix
        {
            get { return fix; }
            set { SetFix(value); }
        }

        /// <summary>
        /// Only raises FixChanging; unlike Enabled and Type, it performs no data set or axis check.
        /// </summary>
        [XmlIgnore]
        bool IAnalysisLine.Fix
        {
            get { return fix; }
            set { this.OnFixChanging(value); }
        }

        /// <summary>
        /// Raw access for XML; no cursor update and no marker snapshot.
        /// </summary>
        [XmlElement("AnalysisLine.Fix")]
        public bool FixIO
        {
            get { return fix; }
            set { fix = value; }
        }

        /// <summary>
        /// Cursors are refreshed only on an actual change, but a fix value of true always
        /// re-snapshots the marker position, even when the line was already fixed.
        /// </summary>
        private void SetFix(bool fix)
        {
            if (this.fix != fix)
            {
                this.fix = fix;
                UpdateCursors();
            }
            if (this.fix)
            {
                FetchCurrentMarker();
            }
        }

        /// <summary>
        /// Marker index kept as a double; Pack rounds it to 7 decimal places.
        /// </summary>
        [XmlElement("AnalysisLine.LastIndex")]
        public double LastIndexIO
        {
            get { return lastIndex; }
            set { lastIndex = value; }
        }

        [XmlElement("AnalysisLine.LastStep")]
        public int LastStepIO
        {
            get { return lastStep; }
            set { lastStep = value; }
        }

        /// <summary>
        /// When the line becomes active and unfixed as a tangent or regression line, moves the
        /// shared marker back to the position the line was built from, if one was recorded.
        /// </summary>
        private void UpdateMarker()
        {
            if (marker == null)
            {
                return;
            }

            if (!active || fix)
            {
                return;
            }

            if (type.Equals(LineType.TangentLine) ||
                type.Equals(LineType.Regression))
            {
                if (lastIndex >= 0 && lastStep >= 0)
                {
                    marker.CurrentIndex = lastIndex;
                    marker.CurrentStep = lastStep;
                }
            }
        }

        /// <summary>
        /// While unfixed, the line follows the live marker; once fixed, the earlier snapshot is
        /// kept so the line stays anchored.
        /// </summary>
        private void UpdateReferenceMarker()
        {
            if (fix)
            {
                return;
            }

            this.FetchCurrentMarker();
        }

        private void FetchCurrentMarker()
        {
            if (marker == null)
            {
                return;
            }

            lastIndex = marker.CurrentIndex;
            lastStep = marker.CurrentStep;
        }

        /// <summary>
        /// Sets the type without regenerating or updating the cursors.
        /// </summary>
        [XmlIgnore]
        internal LineType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// The getter throws until Assign has run. The setter does not change type; it raises
        /// TypeChanging only for an active line with an available axis.
        /// </summary>
        [XmlIgnore]
        LineType IAnalysisLine.Type
        {
            get 
            {
                this.CheckDataSet();
                return type;
            }
            set 
            {
                if (active && IsAxisAvailable())
                {
                    this.OnTypeChanging(value);
                }
            }
        }

        [XmlElement("AnalysisLine.Type")]
        public LineType TypeIO
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Returns all four flags in one call after the data set check.
        /// </summary>
        void IAnalysisLine.GetStatus(out bool outEnabled, out bool outActive, out bool outFix, out LineType outType)
        {
            this.CheckDataSet();
            outEnabled = enabled;
            outActive = active;
            outFix = fix;
            outType = type;
        }

        /// <summary>
        /// Throws when the axis is unavailable; otherwise it returns the normalized endpoints of
        /// the last build, or 0.5 defaults if none.
        /// </summary>
        void IAnalysisLine.GetNormalPoints(out double x1, out double y1, out double x2, out double y2)
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }

            x1 = normalX1;
            y1 = normalY1;
            x2 = normalX2;
            y2 = normalY2;
        }

        /// <summary>
        /// Reports the x intercept plus gradient and y intercept on two requested axes. An
        /// out-of-range index gives a NaN pair for that side instead of failing the call; for
        /// example, rightYAxisIndex -1 yields NaN and NaN.
        /// </summary>
        void IAnalysisLine.GetProperties(
            int leftYAxisIndex, int rightYAxisIndex,
            out double bottomIntercept, 
            out double leftGradient, out double leftIntercept,
            out double rightGradient, out double rightIntercept)
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }

            bottomIntercept = this.GetXIntercept();

            try
            {
                leftGradient = this.GetGradient(leftYAxisIndex);
                leftIntercept = this.GetYIntercept(leftYAxisIndex);
            }
            catch (ArgumentOutOfRangeException)
            {
                leftGradient = double.NaN;
                leftIntercept = double.NaN;
            }

            try
            {
                rightGradient = this.GetGradient(rightYAxisIndex);
                rightIntercept = this.GetYIntercept(rightYAxisIndex);
            }
            catch (ArgumentOutOfRangeException)
            {
                rightGradient = double.NaN;
                rightIntercept = double.NaN;
            }
        }

        private void Generate()
        {
            this.Generate(type);
        }

        /// <summary>
        /// Silently returns when no axis is available; unknown types match no case and leave the
        /// results unchanged.
        /// </summary>
        internal void Generate(LineType lineType)
        {
            if (!IsAxisAvailable())
            {
                return;
            }

            switch (lineType)
            {
                case LineType.Normal: this.GenerateNormalLine(); break;
                case LineType.Grad: this.GenerateGradLine(); break;
                case LineType.TangentLine: this.GenerateTangentLine(); break;
                case LineType.Regression: this.GenerateRegressionLine(); break;
            }
        }

        double IAnalysisLine.GetGradient()
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }
            return gradient;
        }

        /// <summary>
        /// Validates the index, then translates the stored gradient from the line's own axis to the
        /// requested one.
        /// </summary>
        public double GetGradient(int yAxisIndex)
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }

            if (yAxisIndex < 0 || yAxisIndex >= yAxes.Count)
            {
                throw new ArgumentOutOfRangeException("yAxisIndex");
            }

            return TranslateGradient(gradient, yAxes[lineYAxisIndex], yAxes[yAxisIndex]);
        }

        /// <summary>
        /// The stored gradient is relative to the y axis at lineYAxisIndex, which is why the XML
        /// element name mentions the active axis.
        /// </summary>
        [XmlElement("AnalysisLine.ActiveAxisGradient")]
        public double GradientIO
        {
            get { return gradient; }
            set { gradient = value; }
        }

        /// <summary>
        /// Raw index for XML; it is not pushed to the cursors until Assign, ApplyGraphSetup or
        /// SetLineYAxisIndex runs.
        /// </summary>
        [XmlElement("AnalysisLine.LineYAxisIndex")]
        public int LineYAxisIndexIO
        {
            get { return lineYAxisIndex; }
            set { lineYAxisIndex = value; }
        }

        public double GetXIntercept()
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }

            return xIntercept;
        }

        public double GetYIntercept(int yAxisIndex)
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }

            if (yAxisIndex < 0 || yAxisIndex >= yAxes.Count)
            {
                throw new ArgumentOutOfRangeException("yAxisIndex");
            }

            return TranslateYIntercept(yIntercept, yAxes[lineYAxisIndex], yAxes[yAxisIndex]);
        }

        /// <summary>
        /// Correlation is produced only by the regression builder, so other types report NaN even
        /// if an older value is stored.
        /// </summary>
        public double GetCorrelation()
        {
            if (!IsAxisAvailable())
            {
                throw new InvalidOperationException();
            }

            if (!type.Equals(LineType.Regression))
            {
                return double.NaN;
            }

            return correlation;
        }

        /// <summary>
        /// Sets the gradient without any state checks or regeneration.
        /// </summary>
        internal void SetGradient(double argGradient)
        {
            this.CheckDataSet();
            gradient = argGradient;
        }

        /// <summary>
        /// Accepted only for an active, unfixed Grad line with an available axis; other calls are
        /// ignored, and the line is rebuilt through cursor1 with the new slope.
        /// </summary>
        void IAnalysisLine.SetGradient(double argGradient)
        {
            if (!active ||
                fix ||
                !type.Equals(LineType.Grad) ||
                !IsAxisAvailable())
            {
                return;
            }

            gradient = argGradient;
            this.Generate();
        }

        /// <summary>
        /// Rotates a Grad line's slope by count steps of pi/1000 radians in a view normalized by
        /// each axis span, so one step looks the same angle on any scale.
        /// </summary>
        void IAnalysisLine.IncrementGradient(int count)
        {
            if (!active ||
                fix ||
                !type.Equals(LineType.Grad) ||
                !IsAxisAvailable())
            {
                return;
            }

            double resolution;
            double[] pitch = new double[2];

            IAxisSetup[] axes = new IAxisSetup[2] { xAxis, yAxes[lineYAxisIndex] };

            // Index 0 is the x axis and 1 is the line's y axis; pitch is the span for linear
            // scales and the decade count for log scales, for example min 1e-3 and max 1 give 3.
            for (int i = 0; i <= 1; ++i)
            {
                double min = axes[i].Range.MinValue.Value;
                double max = axes[i].Range.MaxValue.Value;

                if (axes[i].ScaleType.Equals(ScaleTypeSet.Linear))
                {
                    pitch[i] = Math.Abs(max - min);
                }
                else
                {
                    pitch[i] = Math.Abs(Math.Log10(Math.Abs(max / min)));
                }
            }

            resolution = gradient;
            // Ratio of y span to x span converts between a data gradient and its slope in the
            // normalized view.
            double ratio = pitch[1] / pitch[0];
            // A NaN or infinite gradient starts from vertical and moves away from it: with count
            // 1, tan(0.499 pi) is about 318.3, so the gradient becomes about 318.3 times the
            // ratio.
            if (double.IsNaN(resolution) || double.IsInfinity(resolution))
            {
                resolution = ratio * Math.Tan(((double).5 - 0.001 * count) * Math.PI);
            }
            else
            {
                // The data gradient becomes an angle, is shifted and converted back: with ratio 2,
                // gradient 2 and count 10, atan(1) + 0.0314 gives tan of about 1.065, so the
                // gradient becomes about 2.13.
                resolution = ratio * Math.Tan(Math.Atan(resolution / ratio) + count * 0.0031415926535897933);
            }

            gradient = resolution;

            this.Generate();
        }
        #endregion


        #region generate line
        /// <summary>
        /// Two-point line through cursor1 and cursor2, both read on the line's y axis.
        /// </summary>
        private void GenerateNormalLine()
        {
            if (!IsAxisAvailable())
            {
                return;
            }

            double x1, y1, x2, y2;
            IAxisSetup axis = yAxes[lineYAxisIndex];

            x1 = (double)cursor1.GetXValue().Value;
            y1 = (double)cursor1.GetYValue(lineYAxisIndex).Value;
            x2 = (double)cursor2.GetXValue().Value;
            y2 = (double)cursor2.GetYValue(lineYAxisIndex).Value;

            // Derives gradient and both intercepts from the two points for the given axis scales.
            AnalysisLineFunctions.ParseNormalLine(
                xAxis, axis,
                x1, y1, x2, y2,
                out gradient, out xIntercept, out yIntercept);

            // The endpoints come from cursor1's point and the gradient, not from cursor2's
            // position.
            AnalysisLineFunctions.NormalizeLine(
                xAxis, axis,
                x1, y1, gradient, 
                out normalX1, out normalY1, out normalX2, out normalY2);
        }

        /// <summary>
        /// Line through cursor1 with the current gradient, which is set through SetGradient or
        /// IncrementGradient.
        /// </summary>
        private void GenerateGradLine()
        {
            if (!IsAxisAvailable())
            {
                return;
            }

            double x1, y1;
            IAxisSetup axis = yAxes[lineYAxisIndex];

            x1 = (double)cursor1.GetXValue().Value;
            y1 = (double)cursor1.GetYValue(lineYAxisIndex).Value;

            AnalysisLineFunctions.ParseGradientLine(
                xAxis, axis,
                x1, y1, gradient,
                out xIntercept, out yIntercept);

            AnalysisLineFunctions.NormalizeLine(
                xAxis, axis,
                x1, y1, gradient,
                out normalX1, out normalY1, out normalX2, out normalY2);
        }

        /// <summary>
        /// Tangent to the measured curve at the marker position; the point of tangency comes back
        /// from ParseTangentLine.
        /// </summary>
        private void GenerateTangentLine()
        {
            if (!IsAxisAvailable())
            {
                return;
            }

            // Must run before reading the vectors so lastIndex and lastStep describe the current
            // marker unless the line is fixed.
            UpdateReferenceMarker();

            double x1, y1;
            IAxisSetup axis = yAxes[lineYAxisIndex];
            // Both vectors are taken from the same sweep step, lastStep, so their indices line up.
            Agilent.B1500.DataModels.IQualifiedDouble[] qdxVector = this.vector.GetVectorData(xAxis.Descriptor, lastStep);
            Agilent.B1500.DataModels.IQualifiedDouble[] qdyVector = this.vector.GetVectorData(axis.Descriptor, lastStep);
            double[] dxVector = this.vector.GetDoubleArray(qdxVector);
            double[] dyVector = this.vector.GetDoubleArray(qdyVector);

            // lastIndex is passed as a double to select the point of the curve to touch.
            AnalysisLineFunctions.ParseTangentLine(
                xAxis, axis,
                dxVector, dyVector,
                lastIndex,
                out x1, out y1, out gradient,
                out xIntercept, out yIntercept);

            AnalysisLineFunctions.NormalizeLine(
                xAxis, axis,
                x1, y1, gradient,
                out normalX1, out normalY1, out normalX2, out normalY2);
        }

        /// <summary>
        /// Regression over the measured data, using both cursor points, for the marker's step; it
        /// also produces the correlation.
        /// </summary>
        private void GenerateRegressionLine()
        {
            if (!IsAxisAvailable())
            {
                return;
            }

            // Refreshes lastStep first so the vectors come from the marker's current step unless
            // fixed.
            UpdateReferenceMarker();

            double x1, y1, x2, y2, nx1, ny1;
            IAxisSetup axis = yAxes[lineYAxisIndex];

            x1 = (double)cursor1.GetXValue().Value;
            y1 = (double)cursor1.GetYValue(lineYAxisIndex).Value;
            x2 = (double)cursor2.GetXValue().Value;
            y2 = (double)cursor2.GetYValue(lineYAxisIndex).Value;
            Agilent.B1500.DataModels.IQualifiedDouble[] qdxVector = this.vector.GetVectorData(xAxis.Descriptor, lastStep);
            Agilent.B1500.DataModels.IQualifiedDouble[] qdyVector = this.vector.GetVectorData(axis.Descriptor, lastStep);
            double[] dxVector = this.vector.GetDoubleArray(qdxVector);
            double[] dyVector = this.vector.GetDoubleArray(qdyVector);

            // nx1 and ny1 are the reference point returned for the fitted line, and they, not the
            // cursor points, feed NormalizeLine.
            AnalysisLineFunctions.ParseRegressionLine(
                xAxis, axis,
                dxVector, dyVector,
                x1, y1, x2, y2,
                out nx1, out ny1, out gradient,
                out xIntercept, out yIntercept, out correlation);

            AnalysisLineFunctions.NormalizeLine(
                xAxis, axis,
                nx1, ny1, gradient, 
                out normalX1, out normalY1, out normalX2, out normalY2);
        }
        #endregion


        #region coordinate translation
        /// <summary>
        /// Null axis setups throw; otherwise the scale type and range of both axes are passed to
        /// AnalysisLineFunctions to move the intercept between axes.
        /// </summary>
        private double TranslateYIntercept(
            double srcIntercept,
            IAxisSetup srcYAxis,
            IAxisSetup dstYAxis)
        {
            if (srcYAxis == null || dstYAxis == null)
            {
                throw new ArgumentNullException();
            }

            return AnalysisLineFunctions.TranslateValueOnYAxis(
                srcYAxis.ScaleType,
                srcYAxis.Range.MinValue.Value,
                srcYAxis.Range.MaxValue.Value,
                dstYAxis.ScaleType,
                dstYAxis.Range.MinValue.Value,
                dstYAxis.Range.MaxValue.Value,
                srcIntercept);
        }

        /// <summary>
        /// Same as TranslateYIntercept but for a gradient, so both values move between y axes
        /// consistently.
        /// </summary>
        private double TranslateGradient(
            double srcGradient,
            IAxisSetup srcYAxis,
            IAxisSetup dstYAxis)
        {
            if (srcYAxis == null || dstYAxis == null)
            {
                throw new ArgumentNullException();
            }

            return AnalysisLineFunctions.TranslateGradient(
                srcYAxis.ScaleType,
                srcYAxis.Range.MinValue.Value,
                srcYAxis.Range.MaxValue.Value,
                dstYAxis.ScaleType,
                dstYAxis.Range.MinValue.Value,
                dstYAxis.Range.MaxValue.Value,
                srcGradient);
        }
        #endregion


        #region event handlers
        /// <summary>
        /// Cursor1 feeds Normal, Grad and Regression lines, so only those rebuild when it moves;
        /// fixed or inactive lines ignore it.
        /// </summary>
        private void Cursor1_Moved(object sender, EventArgs e)
        {
            if (this.fix)
            {
                return;
            }

            if (this.active)
            {
                if (this.type.Equals(LineType.Normal) ||
                    this.type.Equals(LineType.Grad) ||
                    this.type.Equals(LineType.Regression))
                {
                    this.Generate();
                }
            }
        }

        /// <summary>
        /// Cursor2 feeds only Normal and Regression lines; Grad ignores it.
        /// </summary>
        private void Cursor2_Moved(object sender, EventArgs e)
        {
            if (this.fix)
            {
                return;
            }

            if (this.active)
            {
                if (this.type.Equals(LineType.Normal) ||
                    this.type.Equals(LineType.Regression))
                {
                    this.Generate();
                }
            }
        }

        /// <summary>
        /// The marker drives only Tangent and Regression lines, through lastIndex and lastStep.
        /// </summary>
        private void Marker_Moved(object sender, EventArgs e)
        {
            if (this.fix)
            {
                return;
            }

            if (this.active)
            {
                if (this.type.Equals(LineType.TangentLine) ||
                    this.type.Equals(LineType.Regression))
                {
                    this.Generate();
                }
            }
        }
        #endregion
        #endregion


        #region transport stuff
        /// <summary>
        /// Packs the object into a parameter package.
        /// </summary>
        /// <param name="package">The destination parameter package.</param>
        /// <param name="traits">The minimum traits.</param>
        public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.ILine traits)
        {
            if (package == null)
            {
                throw new ArgumentNullException();
            }

            package.AddParameter(traits.Enabled, 0, enabled);
            package.AddParameter(traits.Active, 0, active);
            package.AddParameter(traits.Fix, 0, fix);
            package.AddParameter(traits.Type, 0, (int)type);
            package.AddParameter(traits.YAxisIndex, 0, lineYAxisIndex);

            package.AddParameter(traits.LastIndex, 0, Math.Round(lastIndex, 7));
            package.AddParameter(traits.LastStep, 0, lastStep);

            // Each cursor writes its own parameters under its own sub-traits in the same package.
            cursor1.Pack(package, traits.Cursor1);
            cursor2.Pack(package, traits.Cursor2);

            // Any exception from adding the gradient is discarded so Pack still completes;
            // Unpack's null check then leaves gradient unchanged when the parameter is absent.
            try
            {
                package.AddParameter(traits.Gradient, 0, gradient);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unpacks the object from the parameter package.
        /// </summary>
        /// <param name="package">The package for unpacking.</param>
        /// <param name="traits">The minimum traits.</param>
        public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.ILine traits)
        {
            if (package == null)
            {
                throw new ArgumentNullException();
            }

            // Each parameter is optional, and a missing one leaves its field as it was. Only the
            // raw fields are restored, with no Generate, cursor update or marker update.
            Parameter p;

            p = package.Parameters[traits.Enabled];
            if (p != null)
            {
                bool b = false;
                p.GetValue(ref b);
                enabled = b;
            }

            p = package.Parameters[traits.Active];
            if (p != null)
            {
                bool b = false;
                p.GetValue(ref b);
                active = b;
            }

            p = package.Parameters[traits.Fix];
            if (p != null)
            {
                bool b = false;
                p.GetValue(ref b);
                fix = b;
            }

            // The stored integer is cast back to LineType.
            p = package.Parameters[traits.Type];
            if (p != null)
            {
                int i = 0;
                p.GetValue(ref i);
                try
                {
                    type = (LineType)i;
                }
                catch
                {
                    type = LineType.Normal;
                }
            }

            p = package.Parameters[traits.YAxisIndex];
            if (p != null)
            {
                int i = -1;
                p.GetValue(ref i);
                lineYAxisIndex = i;
            }

            p = package.Parameters[traits.LastIndex];
            if (p != null)
            {
                double d = -1;
                p.GetValue(ref d);
                lastIndex = d;
            }

            p = package.Parameters[traits.LastStep];
            if (p != null)
            {
                int i = -1 ;
                p.GetValue(ref i);
                lastStep = i;
            }

            // Cursors are restored after the line's own fields, from their own sub-traits.
            cursor1.Unpack(package, traits.Cursor1);
            cursor2.Unpack(package, traits.Cursor2);

            // Intercepts and correlation are not in the package; they are recomputed only when
            // Generate next runs.
            p = package.Parameters[traits.Gradient];
            if (p != null)
            {
                double d = double.NaN;
                p.GetValue(ref d);
                gradient = d;
            }
        }
        #endregion
    }
}
