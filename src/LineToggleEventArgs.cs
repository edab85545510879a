/*
 * Event data carrying one boolean enabled state, set at construction and read-only afterwards.
 */
namespace Agilent.B1500.Analysis.Methods
{
	using System;
	public class LineToggleEventArgs : EventArgs
	{
		private bool enabled;
		public LineToggleEventArgs(bool argEnabled)
		{
			this.enabled = argEnabled;
		}
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
		}
	}
}
