/*
 * Delegate type for handlers that receive the sender and a LineTypeEventArgs.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
	public delegate void LineTypeEventHandler(object sender, LineTypeEventArgs e);

}
