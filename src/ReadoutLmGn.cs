// 
// Agilent.B1500.Analysis.Methods.ReadoutLmGn.cs
// 
using System;
namespace Agilent.B1500.Analysis.Methods
{
	using ScriptDataType = Scripting.ScriptDataType;
	using NumericType = Scripting.NumericType;
	using QualifiedDouble = DataModels.QualifiedDouble;
	using NlsException = Nls.NlsException;

	public class ReadoutLmGn : Scripting.ServiceInterface.IFunctionImplementation
	{
		public ReadoutLmGn(ServiceInterface.IAnalysisSuite suite, int argLineIndex)
		{
			if(suite == null)
				throw new ArgumentNullException();
			if(argLineIndex < 0 || argLineIndex >= MAX_LINES)
				throw new ArgumentOutOfRangeException();
			this.functionSet = suite.GetFunctionSet();
			this.lineIndex = argLineIndex;
			// -1 marks "no axis" and is never passed to a getter while hasYAxisIndex is false.
			this.yAxisIndex = -1;
			this.hasYAxisIndex = false;
			// The line number goes after "@L": index 1 gives "@L2G".
			this.functionName = this.functionName.Insert(2, (this.lineIndex + 1).ToString());
		}

		public ReadoutLmGn(ServiceInterface.IAnalysisSuite suite, int argLineIndex, int argYAxisIndex):this(suite, argLineIndex)
		{
			if(argYAxisIndex < 0 || argYAxisIndex >= MAX_AXES)
				throw new ArgumentOutOfRangeException();
			this.yAxisIndex = argYAxisIndex;
			this.hasYAxisIndex = true;
			this.functionName = this.functionName.Insert(this.functionName.Length, (this.yAxisIndex + 1).ToString());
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
					case 0: 
						if(this.hasYAxisIndex)
							return new NumericType(new QualifiedDouble(this.functionSet.GetL1Gn(this.yAxisIndex)));
						return new NumericType(new QualifiedDouble(this.functionSet.GetL1G()));
					case 1: 
						if(this.hasYAxisIndex)
							return new NumericType(new QualifiedDouble(this.functionSet.GetL2Gn(this.yAxisIndex)));
						return new NumericType(new QualifiedDouble(this.functionSet.GetL2G()));
					// This branch is not reached while the constructor keeps lineIndex at 0 or 1.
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

		const int MAX_AXES = 8;

		const int MAX_LINES = 2;

		readonly int yAxisIndex;

		readonly bool hasYAxisIndex;

		readonly int lineIndex;

		readonly ServiceInterface.IReadoutFunctionSet functionSet;

		readonly string functionName = "@LG";
	}
}
