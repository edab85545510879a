// Stand-in for the maker's Agilent.B1500.Scripting.Program assembly: aborts the running test program.
using Agilent.B1500.Nls;

namespace Agilent.B1500.Scripting.Program
{
	/// <summary>
	/// Thrown by a plug-in to abort the test program; wraps the error that caused it.
	/// </summary>
	public class ProgramAbendException : NlsException
	{
		public ProgramAbendException(NlsException inner)
			: base(inner.Message, inner)
		{
		}
	}
}
