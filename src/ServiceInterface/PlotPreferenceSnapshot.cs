/*
 * Holds a read-only copy of one trace's visibility, colour, thickness and style: the constructor
 * sets each field once, and every property only returns it.
 */
using System;
using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Immutable copy of how one Y trace is drawn.
	/// </summary>
	[Serializable]
	public sealed class PlotPreferenceSnapshot
	{
		private readonly bool visible;
		/// <summary>
		/// Color is a struct, so this field keeps its own copy of the caller's colour.
		/// </summary>
		private readonly Color plotColor;
		private readonly float thickness;
		private readonly PlotStyle plotStyle;

		public PlotPreferenceSnapshot(bool visible, Color plotColor, float thickness, PlotStyle plotStyle)
		{
			this.visible = visible;
			this.plotColor = plotColor;
			this.thickness = thickness;
			this.plotStyle = plotStyle;
		}

		public bool Visible
		{
			get { return this.visible; }
		}

		public Color PlotColor
		{
			get { return this.plotColor; }
		}

		public float Thickness
		{
			get { return this.thickness; }
		}

		public PlotStyle PlotStyle
		{
			get { return this.plotStyle; }
		}
	}
}
