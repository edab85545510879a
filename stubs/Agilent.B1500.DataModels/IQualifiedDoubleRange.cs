// Stand-in for the maker's Agilent.B1500.DataModels assembly: a range of two qualified bounds.
namespace Agilent.B1500.DataModels
{
	public interface IQualifiedDoubleRange
	{
		IQualifiedDouble MinValue { get; }
		IQualifiedDouble MaxValue { get; }
	}
}
