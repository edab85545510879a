namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The auto analysis settings of the marker.
	/// </summary>
	public interface IAutoAnalysisMarker
	{
		/// <summary>
		/// Gets the data condition the marker is placed at.
		/// </summary>
		IAutoAnalysisPointByData Data { get; }
	}
}
