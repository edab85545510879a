// Stand-in for the maker's Agilent.B1500.Transport assembly: a writable, readable pack of parameters.
namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Parameters keyed by (name, index); the index tells repeated items apart (0 for single ones).
	/// </summary>
	public interface IParameterPack
	{
		void AddParameter(string name, int index, bool value);
		void AddParameter(string name, int index, int value);
		void AddParameter(string name, int index, double value);
		void AddParameter(string name, int index, string value);
		ParameterCollection Parameters { get; }
	}
}
