namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The description of a pointer.
	/// </summary>
	public interface IPointDescription
	{
		/// <summary>
		/// Gets or sets the horizontal position in real value.
		/// </summary>
		double RealX { get; set; }

		/// <summary>
		/// Gets or sets the vertical position in real value.
		/// </summary>
		double RealY { get; set; }
	}
}
