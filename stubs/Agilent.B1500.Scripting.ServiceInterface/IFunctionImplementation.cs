// Stand-in for the maker's Agilent.B1500.Scripting.ServiceInterface assembly: the body of a script function.
using System;

namespace Agilent.B1500.Scripting.ServiceInterface
{
	public interface IFunctionImplementation
	{
		/// <summary>
		/// Throws <see cref="FunctionSignatureMismatchException"/> when the argument types do not fit.
		/// </summary>
		void TestEvaluation(Type[] types);

		ScriptDataType DoTypedEvaluation(ScriptDataType[] args);

		Type GetTypedEvaluationType(Type[] types);

		Type[] GetPossibleTypedEvaluationTypes();
	}
}
