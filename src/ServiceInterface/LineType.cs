namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// How an analysis line is drawn. Packed as an int: the values are part of the transport format.
	/// </summary>
	public enum LineType
	{
		/// <summary>
		/// Through the two cursors.
		/// </summary>
		Normal,

		/// <summary>
		/// Through the first cursor, with a given gradient.
		/// </summary>
		Grad,

		/// <summary>
		/// Tangent to the data at the marker.
		/// </summary>
		TangentLine,

		/// <summary>
		/// Regression of the data between the two cursors.
		/// </summary>
		Regression
	}
}
