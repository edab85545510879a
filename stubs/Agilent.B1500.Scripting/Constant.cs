// Stand-in for the maker's Agilent.B1500.Scripting assembly: a named script value.
namespace Agilent.B1500.Scripting
{
	public class Constant : IdentifiableScriptObject
	{
		private readonly ScriptDataType value;

		public Constant(string name, ScriptDataType value)
			: base(name)
		{
			this.value = value;
		}

		public ScriptDataType Value
		{
			get
			{
				return this.value;
			}
		}
	}
}
