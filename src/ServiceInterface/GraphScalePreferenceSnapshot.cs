/*
 * Keeps three integer counts in readonly fields set once by the constructor and exposed only
 * through getters, so a snapshot cannot change after creation.
 */
using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Immutable copy of the scale preferences of a graph.
	/// </summary>
	[Serializable]
	public sealed class GraphScalePreferenceSnapshot
	{
		private readonly int logTickedDecadeCount;
		private readonly int minLogTickedDecadeCount;
		private readonly int maxLogTickedDecadeCount;

		/// <summary>
		/// No check is made, so LogTickedDecadeCount may lie outside
		/// MinLogTickedDecadeCount..MaxLogTickedDecadeCount, and the minimum may exceed the
		/// maximum.
		/// </summary>
		public GraphScalePreferenceSnapshot(int logTickedDecadeCount, int minLogTickedDecadeCount, int maxLogTickedDecadeCount)
		{
			this.logTickedDecadeCount = logTickedDecadeCount;
			this.minLogTickedDecadeCount = minLogTickedDecadeCount;
			this.maxLogTickedDecadeCount = maxLogTickedDecadeCount;
		}

		public int LogTickedDecadeCount
		{
			get { return this.logTickedDecadeCount; }
		}

		public int MinLogTickedDecadeCount
		{
			get { return this.minLogTickedDecadeCount; }
		}

		public int MaxLogTickedDecadeCount
		{
			get { return this.maxLogTickedDecadeCount; }
		}
	}
}
