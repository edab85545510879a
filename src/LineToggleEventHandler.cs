/*
 * Delegate type for handlers that receive the sender and a LineToggleEventArgs.
 */
namespace Agilent.B1500.Analysis.Methods
{
    public delegate void LineToggleEventHandler(object sender, LineToggleEventArgs e);

}
