namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Maps the values of an axis range onto the normalized coordinate: 0 at the range minimum
	/// (left/bottom), 1 at the range maximum (right/top).
	/// </summary>
	public interface INormalizer
	{
		/// <summary>
		/// Returns the normalized coordinate of a real value.
		/// </summary>
		double Normalize(double real);

		/// <summary>
		/// Returns the real value at a normalized coordinate.
		/// </summary>
		double Denormalize(double normal);

		/// <summary>
		/// Returns the normalized length of a length in scale units (decades on a log scale).
		/// </summary>
		double GetNormalDelta(double delta);
	}
}
