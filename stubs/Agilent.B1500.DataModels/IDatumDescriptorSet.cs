// Stand-in for the maker's Agilent.B1500.DataModels assembly: an ordered set of datum descriptors.
namespace Agilent.B1500.DataModels
{
	public interface IDatumDescriptorSet
	{
		int Count { get; }
		IDatumDescriptor this[int index] { get; }
		int IndexOf(IDatumDescriptor descriptor);
		bool Contains(IDatumDescriptor descriptor);
	}
}
