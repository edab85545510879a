using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a setup cannot be written to a file.
	/// </summary>
	public class SetupExportFailureException : NlsException
	{
		public SetupExportFailureException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
