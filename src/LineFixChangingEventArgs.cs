/*
 * Event data carrying one boolean fix flag, set at construction and exposed read-only.
 */
namespace Agilent.B1500.Analysis.Methods
{
	using System;
	public class LineFixChangingEventArgs : EventArgs
	{
		private bool fix;
		public LineFixChangingEventArgs(bool argFix)
		{
			this.fix = argFix;
		}
		public bool Fix
		{
			get
			{
				return this.fix;
			}
		}
	}
}
