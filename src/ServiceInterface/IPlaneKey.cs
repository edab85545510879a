namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The key of an XY plane of the graph.
	/// </summary>
	public interface IPlaneKey
	{
		/// <summary>
		/// Gets the name of the Y axis data.
		/// </summary>
		string YName { get; }
	}
}
