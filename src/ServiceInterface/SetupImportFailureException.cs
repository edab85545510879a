using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a setup cannot be read from a file.
	/// </summary>
	public class SetupImportFailureException : NlsException
	{
		public SetupImportFailureException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
