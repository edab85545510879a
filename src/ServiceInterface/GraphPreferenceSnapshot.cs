/*
 * Holds the appearance settings a graph is drawn with as 38 readonly fields. Each field is set
 * once by the constructor and returned unchanged by a getter with no setter, so its own values
 * cannot change after construction. Colors, GDI+ dash styles, flags and format numbers are stored
 * directly. The plot, text and scale settings are held as references to other snapshot objects;
 * the text and scale types are themselves immutable. The class is sealed and marked Serializable.
 */
using System;
using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Immutable copy of the appearance preferences of a graph, for drawing.
	/// The grid and line styles are GDI+ dash styles.
	/// </summary>
	[Serializable]
	public sealed class GraphPreferenceSnapshot
	{
		private readonly Color backgroundColor;
		private readonly Color transparentColor;
		private readonly Color textColor;
		private readonly Color gridColor;
		/// <summary>
		/// Written in full because a bare DashStyle inside this namespace resolves to the
		/// ServiceInterface DashStyle class. That class's named instances are a different type from
		/// the GDI+ enum stored here.
		/// </summary>
		private readonly System.Drawing.Drawing2D.DashStyle gridStyle;
		/// <summary>
		/// Stored as given; nothing in this class ties it to var2LabelVisible or var2LabelColor.
		/// </summary>
		private readonly Var2LabelStatus var2LabelStyle;
		private readonly Color disabledGridColor;
		private readonly Color cursorColor;
		private readonly Color inactiveCursorColor;
		private readonly Color lineColor;
		private readonly System.Drawing.Drawing2D.DashStyle lineStyle;
		private readonly Color inactiveLineColor;
		private readonly Color var2LabelColor;
		private readonly Color changeToColor;
		/// <summary>
		/// Held by reference and returned as is by Plot, so this snapshot stays fixed only as far
		/// as that set does. The constructor neither copies it nor checks it for null.
		/// </summary>
		private readonly PlotPreferenceSnapshotSet plot;
		/// <summary>
		/// The text and scale snapshots have only readonly fields and getters, so sharing these
		/// references cannot change the values drawn.
		/// </summary>
		private readonly GraphTextPreferenceSnapshot text;
		private readonly GraphScalePreferenceSnapshot scale;
		private readonly bool logoVisible;
		private readonly bool gridVisible;
		private readonly bool setupSummaryVisible;
		private readonly bool markerGuideLineVisible;
		private readonly bool unitSymbolAdditional;
		private readonly bool activeSideIndicatorVisible;
		private readonly bool changeColorEnabled;
		private readonly bool deviceIdVisible;
		private readonly bool setupNameVisible;
		private readonly bool minorTicksValueVisible;
		/// <summary>
		/// Format numbers and digit counts come in three pairs, for the cursor, the marker and the
		/// intercept. They are kept as plain ints with no range check.
		/// </summary>
		private readonly int cursorFormat;
		private readonly int cursorDigits;
		private readonly int markerFormat;
		private readonly int markerDigits;
		private readonly int interceptFormat;
		private readonly int interceptDigits;
		/// <summary>
		/// These five flags follow the int pairs rather than joining the earlier run of ten bools,
		/// so their place in the constructor call is separate from the other flags.
		/// </summary>
		private readonly bool zoomAllYAxes;
		private readonly bool var2LabelVisible;
		private readonly bool parametersVisible;
		private readonly bool gridNumberFixity;
		private readonly bool addsVerticalMargin;

		/// <summary>
		/// Parameters follow the field order exactly, and many neighbours share a type: ten bools
		/// in a row, six ints and runs of Colors. A positional call with two arguments swapped
		/// still compiles and stores the wrong setting; named arguments guard against that.
		/// </summary>
		public GraphPreferenceSnapshot(
			Color backgroundColor,
			Color transparentColor,
			Color textColor,
			Color gridColor,
			System.Drawing.Drawing2D.DashStyle gridStyle,
			Var2LabelStatus var2LabelStyle,
			Color disabledGridColor,
			Color cursorColor,
			Color inactiveCursorColor,
			Color lineColor,
			System.Drawing.Drawing2D.DashStyle lineStyle,
			Color inactiveLineColor,
			Color var2LabelColor,
			Color changeToColor,
			PlotPreferenceSnapshotSet plot,
			GraphTextPreferenceSnapshot text,
			GraphScalePreferenceSnapshot scale,
			bool logoVisible,
			bool gridVisible,
			bool setupSummaryVisible,
			bool markerGuideLineVisible,
			bool unitSymbolAdditional,
			bool activeSideIndicatorVisible,
			bool changeColorEnabled,
			bool deviceIdVisible,
			bool setupNameVisible,
			bool minorTicksValueVisible,
			int cursorFormat,
			int cursorDigits,
			int markerFormat,
			int markerDigits,
			int interceptFormat,
			int interceptDigits,
			bool zoomAllYAxes,
			bool var2LabelVisible,
			bool parametersVisible,
			bool gridNumberFixity,
			bool addsVerticalMargin)
		{
			// Assignments only: nothing is validated or cloned, so nulls and out-of-range numbers
			// pass straight into the snapshot.
			this.backgroundColor = backgroundColor;
			this.transparentColor = transparentColor;
			this.textColor = textColor;
			this.gridColor = gridColor;
			this.gridStyle = gridStyle;
			this.var2LabelStyle = var2LabelStyle;
			this.disabledGridColor = disabledGridColor;
			this.cursorColor = cursorColor;
			this.inactiveCursorColor = inactiveCursorColor;
			this.lineColor = lineColor;
			this.lineStyle = lineStyle;
			this.inactiveLineColor = inactiveLineColor;
			this.var2LabelColor = var2LabelColor;
			this.changeToColor = changeToColor;
			this.plot = plot;
			this.text = text;
			this.scale = scale;
			this.logoVisible = logoVisible;
			this.gridVisible = gridVisible;
			this.setupSummaryVisible = setupSummaryVisible;
			this.markerGuideLineVisible = markerGuideLineVisible;
			this.unitSymbolAdditional = unitSymbolAdditional;
			this.activeSideIndicatorVisible = activeSideIndicatorVisible;
			this.changeColorEnabled = changeColorEnabled;
			this.deviceIdVisible = deviceIdVisible;
			this.setupNameVisible = setupNameVisible;
			this.minorTicksValueVisible = minorTicksValueVisible;
			this.cursorFormat = cursorFormat;
			this.cursorDigits = cursorDigits;
			this.markerFormat = markerFormat;
			this.markerDigits = markerDigits;
			this.interceptFormat = interceptFormat;
			this.interceptDigits = interceptDigits;
			this.zoomAllYAxes = zoomAllYAxes;
			this.var2LabelVisible = var2LabelVisible;
			this.parametersVisible = parametersVisible;
			this.gridNumberFixity = gridNumberFixity;
			this.addsVerticalMargin = addsVerticalMargin;
		}

		/// <summary>
		/// Every getter below returns its field directly; Color and the dash style enum are value
		/// types, so callers get copies of those.
		/// </summary>
		public Color BackgroundColor
		{
			get { return this.backgroundColor; }
		}

		public Color TransparentColor
		{
			get { return this.transparentColor; }
		}

		public Color TextColor
		{
			get { return this.textColor; }
		}

		public Color GridColor
		{
			get { return this.gridColor; }
		}

		public System.Drawing.Drawing2D.DashStyle GridStyle
		{
			get { return this.gridStyle; }
		}

		public Var2LabelStatus Var2LabelStyle
		{
			get { return this.var2LabelStyle; }
		}

		public Color DisabledGridColor
		{
			get { return this.disabledGridColor; }
		}

		public Color CursorColor
		{
			get { return this.cursorColor; }
		}

		public Color InactiveCursorColor
		{
			get { return this.inactiveCursorColor; }
		}

		public Color LineColor
		{
			get { return this.lineColor; }
		}

		public System.Drawing.Drawing2D.DashStyle LineStyle
		{
			get { return this.lineStyle; }
		}

		public Color InactiveLineColor
		{
			get { return this.inactiveLineColor; }
		}

		public Color Var2LabelColor
		{
			get { return this.var2LabelColor; }
		}

		public Color ChangeToColor
		{
			get { return this.changeToColor; }
		}

		public PlotPreferenceSnapshotSet Plot
		{
			get { return this.plot; }
		}

		public GraphTextPreferenceSnapshot Text
		{
			get { return this.text; }
		}

		public GraphScalePreferenceSnapshot Scale
		{
			get { return this.scale; }
		}

		public bool LogoVisible
		{
			get { return this.logoVisible; }
		}

		public bool GridVisible
		{
			get { return this.gridVisible; }
		}

		public bool SetupSummaryVisible
		{
			get { return this.setupSummaryVisible; }
		}

		public bool MarkerGuideLineVisible
		{
			get { return this.markerGuideLineVisible; }
		}

		public bool UnitSymbolAdditional
		{
			get { return this.unitSymbolAdditional; }
		}

		public bool ActiveSideIndicatorVisible
		{
			get { return this.activeSideIndicatorVisible; }
		}

		public bool ChangeColorEnabled
		{
			get { return this.changeColorEnabled; }
		}

		public bool DeviceIdVisible
		{
			get { return this.deviceIdVisible; }
		}

		public bool SetupNameVisible
		{
			get { return this.setupNameVisible; }
		}

		public bool MinorTicksValueVisible
		{
			get { return this.minorTicksValueVisible; }
		}

		public int CursorFormat
		{
			get { return this.cursorFormat; }
		}

		public int CursorDigits
		{
			get { return this.cursorDigits; }
		}

		public int MarkerFormat
		{
			get { return this.markerFormat; }
		}

		public int MarkerDigits
		{
			get { return this.markerDigits; }
		}

		public int InterceptFormat
		{
			get { return this.interceptFormat; }
		}

		public int InterceptDigits
		{
			get { return this.interceptDigits; }
		}

		public bool ZoomAllYAxes
		{
			get { return this.zoomAllYAxes; }
		}

		public bool Var2LabelVisible
		{
			get { return this.var2LabelVisible; }
		}

		public bool ParametersVisible
		{
			get { return this.parametersVisible; }
		}

		public bool GridNumberFixity
		{
			get { return this.gridNumberFixity; }
		}

		public bool AddsVerticalMargin
		{
			get { return this.addsVerticalMargin; }
		}
	}
}
