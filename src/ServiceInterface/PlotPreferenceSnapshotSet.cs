using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Immutable copies of how the Y traces are drawn, one per Y axis.
	/// </summary>
	[Serializable]
	public sealed class PlotPreferenceSnapshotSet
	{
		private readonly PlotPreferenceSnapshot[] y;

		public PlotPreferenceSnapshotSet(PlotPreferenceSnapshot[] y)
		{
			if (y == null)
			{
				throw new ArgumentNullException();
			}
			this.y = (PlotPreferenceSnapshot[])y.Clone();
		}

		/// <summary>
		/// Gets the snapshot of the Y axis at the given 0-based index.
		/// </summary>
		public PlotPreferenceSnapshot this[int index]
		{
			get { return this.y[index]; }
		}

		public int Count
		{
			get { return this.y.Length; }
		}
	}
}
