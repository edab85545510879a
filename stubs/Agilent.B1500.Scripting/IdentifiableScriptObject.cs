// Stand-in for the maker's Agilent.B1500.Scripting assembly: a named object in a script object pool.
namespace Agilent.B1500.Scripting
{
	public abstract class IdentifiableScriptObject
	{
		private readonly string name;

		protected IdentifiableScriptObject(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets the name scripts use for the object.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}
	}
}
