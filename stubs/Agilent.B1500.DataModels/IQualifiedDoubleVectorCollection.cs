// Stand-in for the maker's Agilent.B1500.DataModels assembly: rows of qualified values.
using System.Collections;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A collection of rows (steps) of qualified values; every row has Dimension values.
	/// Count (from ICollection) is the number of rows.
	/// </summary>
	public interface IQualifiedDoubleVectorCollection : ICollection
	{
		int Dimension { get; }
		IQualifiedDouble[] this[int row] { get; }
	}
}
