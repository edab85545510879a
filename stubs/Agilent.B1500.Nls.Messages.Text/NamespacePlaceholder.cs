// Stand-in for the maker's Agilent.B1500.Nls assembly: makes the namespace Agilent.B1500.Nls.Messages.Text exist
// (src imports it; no type of it is used).
namespace Agilent.B1500.Nls.Messages.Text
{
	internal static class NamespacePlaceholder
	{
	}
}
