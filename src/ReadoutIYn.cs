// 
// Agilent.B1500.Analysis.Methods.ReadoutIYn.cs
// 
using System;
namespace Agilent.B1500.Analysis.Methods
{
	using ScriptDataType = Scripting.ScriptDataType;
	using NumericType = Scripting.NumericType;
	using QualifiedDouble = DataModels.QualifiedDouble;
	using NlsException = Nls.NlsException;

	/// <summary>
	/// Exposes a zero-argument script function that returns a numeric value from the suite's
	/// readout function set, either unindexed or for one Y axis fixed at construction. The
	/// one-argument constructor leaves hasYAxisIndex false, so DoTypedEvaluation calls GetIY. The
	/// two-argument constructor chains to it, checks the axis index and switches evaluation to
	/// GetIYn with that index. Read failures are rethrown as a ReadoutFunctionFailureException
	/// tagged with the function name.
	/// </summary>
	public class ReadoutIYn : Scripting.ServiceInterface.IFunctionImplementation
	{
		public ReadoutIYn(ServiceInterface.IAnalysisSuite suite)
		{
			if(suite == null)
				throw new ArgumentNullException();
			this.functionSet = suite.GetFunctionSet();
			// -1 marks "no axis"; it is never passed to a getter, because hasYAxisIndex stays
			// false.
			this.yAxisIndex = -1;
			this.hasYAxisIndex = false;
		}

		public ReadoutIYn(ServiceInterface.IAnalysisSuite suite, int argYAxisIndex):this(suite)
		{
			// Accepts axis indices 0 through 7, since MAX_AXES is 8.
			if(argYAxisIndex < 0 || argYAxisIndex >= MAX_AXES)
				throw new ArgumentOutOfRangeException();
			this.yAxisIndex = argYAxisIndex;
			this.hasYAxisIndex = true;
			// Appends the one-based axis number, so index 2 turns "@IY" into "@IY3". The field
			// initializer runs only once along the constructor chain, so a single suffix is added.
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
				if(this.hasYAxisIndex)
					return new NumericType(new QualifiedDouble(this.functionSet.GetIYn(this.yAxisIndex)));
				return new NumericType(new QualifiedDouble(this.functionSet.GetIY()));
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
			// A new array is built on each call, so a caller that changes it affects no other
			// caller.
			Type[] possibleTypes = new Type[]{typeof(Scripting.NumericType)};
			return possibleTypes;
		}
		#endregion

		const int MAX_AXES = 8;

		readonly int yAxisIndex;

		readonly bool hasYAxisIndex;

		readonly ServiceInterface.IReadoutFunctionSet functionSet;

		readonly string functionName = "@IY";
	}
}
