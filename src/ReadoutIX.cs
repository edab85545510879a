// 
// Agilent.B1500.Analysis.Methods.ReadoutIX.cs
// 
using System;
namespace Agilent.B1500.Analysis.Methods
{
	using ScriptDataType = Scripting.ScriptDataType;
	using NumericType = Scripting.NumericType;
	using QualifiedDouble = DataModels.QualifiedDouble;
	using NlsException = Nls.NlsException;

	public class ReadoutIX : Scripting.ServiceInterface.IFunctionImplementation
	{
		public ReadoutIX(ServiceInterface.IAnalysisSuite suite)
		{
			if(suite == null)
				throw new ArgumentNullException();
			this.functionSet = suite.GetFunctionSet();
		}

		#region ServiceInterface.IFunctionImplementation メンバ

		public void TestEvaluation(Type[] types)
		{
			// A null or empty type list is accepted; any argument type at all is a signature
			// mismatch.
			if(types != null && types.Length != 0)
				throw new Scripting.ServiceInterface.FunctionSignatureMismatchException();
		}

		public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
		{
			if(args != null && args.Length > 0)
				throw new Scripting.ServiceInterface.FunctionSignatureMismatchException();
			try
			{
				return new NumericType(new QualifiedDouble(this.functionSet.GetIX()));
			}
			catch(NlsException x)
			{
				throw new ServiceInterface.ReadoutFunctionFailureException(this.functionName, x);
			}
			catch(SystemException x)
			{
				throw new ServiceInterface.ReadoutFunctionFailureException(this.functionName, x);
			}
		}

		public Type GetTypedEvaluationType(Type[] types)
		{
			// The signature check runs first, so a call with arguments throws instead of getting a
			// result type.
			this.TestEvaluation(types);
			return typeof(Scripting.NumericType);
		}

		public Type[] GetPossibleTypedEvaluationTypes()
		{
			Type[] possibleTypes = new Type[]{typeof(Scripting.NumericType)};
			return possibleTypes;
		}
		#endregion

		readonly ServiceInterface.IReadoutFunctionSet functionSet;

		readonly string functionName = "@IX";
	}
}
