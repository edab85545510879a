namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The dash styles a Y plot may take.
	/// </summary>
	public class PlotDashStyles
	{
	}
}
