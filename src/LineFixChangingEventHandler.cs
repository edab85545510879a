/*
 * Delegate type for handlers that receive the sender and a LineFixChangingEventArgs.
 */
namespace Agilent.B1500.Analysis.Methods
{
    public delegate void LineFixChangingEventHandler(object sender, LineFixChangingEventArgs e);

}
