namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The sign of the values an axis range shows.
	/// </summary>
	public enum AxisPolarity
	{
		/// <summary>
		/// Not given: the axis is left as it is.
		/// </summary>
		Undefined,

		/// <summary>
		/// Positive values only.
		/// </summary>
		Plus,

		/// <summary>
		/// Negative values only.
		/// </summary>
		Minus,

		/// <summary>
		/// Both signs.
		/// </summary>
		PlusMinus,

		/// <summary>
		/// The next polarity in turn.
		/// </summary>
		Cycle
	}
}
