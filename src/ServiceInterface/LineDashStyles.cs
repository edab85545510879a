using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The dash styles an analysis line may take.
	/// </summary>
	public class LineDashStyles
	{
		private readonly DashStyle[] styles;

		public LineDashStyles()
		{
			this.styles = new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };
		}

		/// <summary>
		/// Returns the index of the style equal to the given one, or -1.
		/// </summary>
		public int IndexOf(DashStyle style)
		{
			return Array.IndexOf(this.styles, style);
		}

		public DashStyle this[int index]
		{
			get { return this.styles[index]; }
		}
	}
}
