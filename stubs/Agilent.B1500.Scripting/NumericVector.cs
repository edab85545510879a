// Stand-in for the maker's Agilent.B1500.Scripting assembly: a computed numeric vector.
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A numeric vector, laid out [step][point]; the script engine gives its vector results as this type.
	/// </summary>
	public class NumericVector : VectorDataType
	{
		public NumericVector(IQualifiedDouble[][] steps)
			: base(steps)
		{
		}
	}
}
