namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A fixed-size list of dash styles.
	/// </summary>
	public interface IDashStyleCollection
	{
		DashStyle this[int index] { get; set; }

		int Count { get; }
	}
}
