// Stand-in for the maker's Agilent.B1500.Scripting assembly: a string script value.
namespace Agilent.B1500.Scripting
{
	public class StringType : ScriptDataType
	{
		private readonly string value;

		public StringType(string value)
		{
			this.value = value;
		}

		/// <summary>
		/// Gets the string.
		/// </summary>
		public object Obj
		{
			get
			{
				return this.value;
			}
		}

		public override string ToString()
		{
			return this.value;
		}
	}
}
