// Stand-in for the maker's Agilent.B1500.Scripting.ServiceInterface assembly: an error of the script engine.
using Agilent.B1500.Nls;

namespace Agilent.B1500.Scripting.ServiceInterface
{
	public class ScriptingException : NlsException
	{
		public ScriptingException(string message)
			: base(message)
		{
		}
	}
}
