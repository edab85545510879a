// Stand-in for the maker's Agilent.B1500.DataModels assembly: the physical unit of a datum.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A physical unit given by its symbol ("V", "A", "s" ...); None has the empty symbol.
	/// Immutable; equal when the symbols are equal; ToString gives the symbol.
	/// </summary>
	public sealed class PhysicalUnit
	{
		public static readonly PhysicalUnit None = new PhysicalUnit(string.Empty);

		private readonly string symbol;

		private PhysicalUnit(string symbol)
		{
			this.symbol = symbol;
		}

		/// <summary>
		/// Reads a unit from its text; null or blank text gives None.
		/// </summary>
		public static PhysicalUnit Parse(string text)
		{
			if (text == null || text.Trim().Length == 0)
			{
				return None;
			}
			return new PhysicalUnit(text.Trim());
		}

		public override bool Equals(object obj)
		{
			PhysicalUnit other = obj as PhysicalUnit;
			return other != null && string.Equals(this.symbol, other.symbol);
		}

		public override int GetHashCode()
		{
			return this.symbol.GetHashCode();
		}

		public override string ToString()
		{
			return this.symbol;
		}
	}
}
