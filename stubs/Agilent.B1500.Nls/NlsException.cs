// Stand-in for the maker's Agilent.B1500.Nls assembly: base of the program's localized exceptions.
using System;

namespace Agilent.B1500.Nls
{
	public class NlsException : Exception
	{
		public NlsException()
		{
		}

		public NlsException(string message)
			: base(message)
		{
		}

		public NlsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
