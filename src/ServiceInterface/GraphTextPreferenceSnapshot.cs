/*
 * Groups three font snapshots, for axis titles, scale text and the legend, behind readonly fields
 * and getters. The fonts are immutable too, so the whole group is fixed once built.
 */
using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Immutable copy of the fonts of a graph.
	/// </summary>
	[Serializable]
	public sealed class GraphTextPreferenceSnapshot
	{
		private readonly FontPreferenceSnapshot axisTitle;
		private readonly FontPreferenceSnapshot scaleText;
		private readonly FontPreferenceSnapshot legend;

		/// <summary>
		/// References are stored as given, with no null check.
		/// </summary>
		public GraphTextPreferenceSnapshot(FontPreferenceSnapshot axisTitle, FontPreferenceSnapshot scaleText, FontPreferenceSnapshot legend)
		{
			this.axisTitle = axisTitle;
			this.scaleText = scaleText;
			this.legend = legend;
		}

		public FontPreferenceSnapshot AxisTitle
		{
			get { return this.axisTitle; }
		}

		public FontPreferenceSnapshot ScaleText
		{
			get { return this.scaleText; }
		}

		public FontPreferenceSnapshot Legend
		{
			get { return this.legend; }
		}
	}
}
