using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a readout function cannot give its value.
	/// </summary>
	public class ReadoutFunctionFailureException : NlsException
	{
		/// <param name="functionName">The name of the readout function.</param>
		/// <param name="inner">The cause.</param>
		public ReadoutFunctionFailureException(string functionName, Exception inner)
			: base(string.Format("The readout function {0} failed: {1}", functionName, inner == null ? string.Empty : inner.Message), inner)
		{
		}
	}
}
