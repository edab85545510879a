// Stand-in for the maker's Agilent.B1500.Transport assembly: a pack that writes to and reads from a setup's store.
namespace Agilent.B1500.Transport
{
	/// <summary>
	/// A view on one parameter store: what is added through any view of a setup is read back
	/// through any other. A null string is stored as the empty string.
	/// </summary>
	internal sealed class ParameterPack : IParameterPack
	{
		private readonly ParameterCollection store;

		internal ParameterPack(ParameterCollection store)
		{
			this.store = store;
		}

		public void AddParameter(string name, int index, bool value)
		{
			this.store.Set(name, index, value);
		}

		public void AddParameter(string name, int index, int value)
		{
			this.store.Set(name, index, value);
		}

		public void AddParameter(string name, int index, double value)
		{
			this.store.Set(name, index, value);
		}

		public void AddParameter(string name, int index, string value)
		{
			this.store.Set(name, index, value != null ? value : string.Empty);
		}

		public ParameterCollection Parameters
		{
			get { return this.store; }
		}
	}
}
