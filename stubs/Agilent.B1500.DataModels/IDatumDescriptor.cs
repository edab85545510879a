// Stand-in for the maker's Agilent.B1500.DataModels assembly: the description of a datum (a measured variable).
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A datum: its name, its physical unit and its natural range (whose bounds carry the resolution).
	/// </summary>
	public interface IDatumDescriptor : IDescriptor
	{
		PhysicalUnit Unit { get; }
		IQualifiedDoubleRange Range { get; }
	}
}
