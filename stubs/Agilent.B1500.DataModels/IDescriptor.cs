// Stand-in for the maker's Agilent.B1500.DataModels assembly: anything known by a name.
namespace Agilent.B1500.DataModels
{
	public interface IDescriptor
	{
		string Name { get; }
	}
}
