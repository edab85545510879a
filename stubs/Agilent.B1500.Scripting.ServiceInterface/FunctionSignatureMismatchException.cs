// Stand-in for the maker's Agilent.B1500.Scripting.ServiceInterface assembly: a function called with wrong arguments.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	public class FunctionSignatureMismatchException : ScriptingException
	{
		public FunctionSignatureMismatchException()
			: base("The arguments do not match the function signature.")
		{
		}
	}
}
