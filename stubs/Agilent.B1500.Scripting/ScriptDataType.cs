// Stand-in for the maker's Agilent.B1500.Scripting assembly: the base of script values.
namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A value of the script engine: <see cref="NumericType"/>, <see cref="VectorDataType"/> or <see cref="StringType"/>.
	/// </summary>
	public abstract class ScriptDataType
	{
	}
}
