namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Where the list is placed beside the graph.
	/// </summary>
	public enum ListDisplayPosition
	{
		AtRight,
		AtBottom
	}
}
