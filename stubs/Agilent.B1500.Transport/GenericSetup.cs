// Stand-in for the maker's Agilent.B1500.Transport assembly: a named setup holding one parameter store.
namespace Agilent.B1500.Transport
{
	/// <summary>
	/// A named setup package. It is itself a parameter pack, and CreateParameterPack gives further
	/// views on the same store, so that what one pack writes another reads back.
	/// </summary>
	public class GenericSetup : IParameterPack
	{
		private readonly ParameterPack pack = new ParameterPack(new ParameterCollection());

		public GenericSetup(string name)
		{
		}

		public IParameterPack CreateParameterPack()
		{
			return new ParameterPack(this.pack.Parameters);
		}

		public void AddParameter(string name, int index, bool value)
		{
			this.pack.AddParameter(name, index, value);
		}

		public void AddParameter(string name, int index, int value)
		{
			this.pack.AddParameter(name, index, value);
		}

		public void AddParameter(string name, int index, double value)
		{
			this.pack.AddParameter(name, index, value);
		}

		public void AddParameter(string name, int index, string value)
		{
			this.pack.AddParameter(name, index, value);
		}

		public ParameterCollection Parameters
		{
			get { return this.pack.Parameters; }
		}
	}
}
