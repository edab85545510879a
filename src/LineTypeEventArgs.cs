/*
 * Event data carrying one ServiceInterface.LineType value, stored at construction; the Type
 * property only returns it.
 */
namespace Agilent.B1500.Analysis.Methods
{
	using System;
	public class LineTypeEventArgs : EventArgs
	{
		private ServiceInterface.LineType type;
		public LineTypeEventArgs(ServiceInterface.LineType argType)
		{
			this.type = argType;
		}
		public ServiceInterface.LineType Type
		{
			get
			{
				return this.type;
			}
		}
	}
}
