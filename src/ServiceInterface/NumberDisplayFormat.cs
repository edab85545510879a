namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// How numbers are written in the list.
	/// </summary>
	public enum NumberDisplayFormat
	{
		/// <summary>
		/// Numbers with an exponent; Decimal writes them without one.
		/// </summary>
		Exponential,
		Decimal
	}
}
