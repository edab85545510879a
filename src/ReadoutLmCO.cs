// 
// Agilent.B1500.Analysis.Methods.ReadoutLmCO.cs
// 
using System;
namespace Agilent.B1500.Analysis.Methods
{
	using ScriptDataType = Scripting.ScriptDataType;
	using NumericType = Scripting.NumericType;
	using QualifiedDouble = DataModels.QualifiedDouble;
	using NlsException = Nls.NlsException;

	/// <summary>
	/// Exposes a zero-argument script function that returns a numeric value for one of two lines,
	/// chosen by a line index fixed at construction. The constructor checks the suite and the
	/// index, captures the readout function set and builds the name used in errors.
	/// DoTypedEvaluation then dispatches on the index to GetL1CO or GetL2CO and wraps the value as
	/// a NumericType. Read failures are rethrown as ReadoutFunctionFailureException with that name.
	/// </summary>
	public class ReadoutLmCO : Scripting.ServiceInterface.IFunctionImplementation
	{
		public ReadoutLmCO(ServiceInterface.IAnalysisSuite suite, int argLineIndex)
		{
			if(suite == null)
				throw new ArgumentNullException();
			// Only 0 and 1 pass, since MAX_LINES is 2.
			if(argLineIndex < 0 || argLineIndex >= MAX_LINES)
				throw new ArgumentOutOfRangeException();
			this.functionSet = suite.GetFunctionSet();
			this.lineIndex = argLineIndex;
			// Inserts the one-based line number after "@L": index 0 gives "@L1CO" and index 1
			// gives "@L2CO".
			this.functionName = this.functionName.Insert(2, (this.lineIndex + 1).ToString());
		}

		#region ServiceInterface.IFunctionImplementation メンバ

		public void TestEvaluation(Type[] types)
		{
			if(types != null && types.Length != 0)
				throw new Scripting.ServiceInterface.FunctionSignatureMismatchException();
		}

		public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
		{
			if(args != null && args.Length > 0)
				throw new Scripting.ServiceInterface.FunctionSignatureMismatchException();
			try
			{
				switch(this.lineIndex)
				{
					case 0: return new NumericType(new QualifiedDouble(this.functionSet.GetL1CO()));
					case 1: return new NumericType(new QualifiedDouble(this.functionSet.GetL2CO()));
					// The constructor keeps lineIndex at 0 or 1, matching the two cases above;
					// raising MAX_LINES would also need a new case here.
					default: throw new Scripting.ServiceInterface.FunctionSignatureMismatchException();
				}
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
			this.TestEvaluation(types);
			return typeof(Scripting.NumericType);
		}

		public Type[] GetPossibleTypedEvaluationTypes()
		{
			Type[] possibleTypes = new Type[]{typeof(Scripting.NumericType)};
			return possibleTypes;
		}
		#endregion

		const int MAX_LINES = 2;

		readonly int lineIndex;

		readonly ServiceInterface.IReadoutFunctionSet functionSet;

		readonly string functionName = "@LCO";
	}
}
