namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The scale preferences of a graph.
	/// </summary>
	public interface IGraphScalePreferenceSetup
	{
		/// <summary>
		/// Gets or sets the count of log decades which may be ticked;
		/// a value out of Min..MaxLogTickedDecadeCount throws <see cref="LogDecadeCountOutOfRangeException"/>.
		/// </summary>
		int LogTickedDecadeCount { get; set; }

		int MinLogTickedDecadeCount { get; }

		int MaxLogTickedDecadeCount { get; }
	}
}
