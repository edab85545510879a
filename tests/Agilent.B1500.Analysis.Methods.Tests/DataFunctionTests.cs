/*
 * Checks the script functions that DataFunctionProvider builds over an analysis suite. The first
 * function returns named scalar results and the second returns vector data, each looked up by one
 * string argument. The suite is reached through a delegate, and scalar results are supplied as
 * Function objects that wrap fixed values.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class DataFunctionTests
	{
		// A scalar result as the host hands it in: a function giving a fixed value.
		internal class Result : IFunctionImplementation
		{
			private readonly ScriptDataType value;

			public Result(ScriptDataType value)
			{
				this.value = value;
			}

			/// <summary>
			/// Does nothing, so any argument types pass the check.
			/// </summary>
			public void TestEvaluation(Type[] types)
			{
			}

			/// <summary>
			/// Ignores the arguments and returns the stored value, so the function's type is simply
			/// that value's type.
			/// </summary>
			public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
			{
				return this.value;
			}

			public Type GetTypedEvaluationType(Type[] types)
			{
				return this.value.GetType();
			}

			public Type[] GetPossibleTypedEvaluationTypes()
			{
				return new Type[] { this.value.GetType() };
			}
		}

		private static Function[] CreateFunctions()
		{
			// X is 1, 2, 3 with y = x², so the vector "Y" reads 1, 4, 9.
			AnalysisSuite suite = TestSuites.Create(new double[] { 1, 2, 3 }, x => x * x);
			NamedScalarSet scalars = new NamedScalarSet();
			scalars.Add(new DatumDescriptor("Vth"), new Function("Vth", new Result(new NumericType(0.7))));
			VectorDataType gm = new VectorDataType(new IQualifiedDouble[][] { new IQualifiedDouble[] { new QualifiedDouble(5) } });
			// Gm is a scalar entry holding vector data, so it is found through the vector function
			// and not the scalar one.
			scalars.Add(new DatumDescriptor("Gm"), new Function("Gm", new Result(gm)));
			suite.SetScalarDataSet(scalars);
			return DataFunctionProvider.CreateDataFunctionSet(() => suite);
		}

		private static ScriptDataType Call(Function function, string name)
		{
			// Both data functions take the datum name as their single string argument.
			return function.DoTypedEvaluation(new ScriptDataType[] { new StringType(name) });
		}

		[Fact]
		public void DataFunctionsReadTheSuiteDataByName()
		{
			Function[] functions = CreateFunctions();
			Assert.Equal(DataFunctionProvider.Label.Scalar, functions[0].Label);
			Assert.Equal(0.7, ((NumericType)Call(functions[0], "Vth")).Value);
			VectorDataType y = (VectorDataType)Call(functions[1], "Y");
			Assert.Equal(new double[] { 1, 4, 9 }, Array.ConvertAll(y[0], v => v.Value));
			Assert.Equal(5, ((VectorDataType)Call(functions[1], "Gm"))[0][0].Value);
		}

		[Fact]
		public void DataOfAnotherNameOrKindIsNotFound()
		{
			Function[] functions = CreateFunctions();
			Assert.Throws<ScalarDataNotFoundException>(() => Call(functions[0], "Q"));
			// "Y" is vector data, so the scalar function does not find it; likewise the vector
			// function does not find the numeric "Vth".
			Assert.Throws<ScalarDataNotFoundException>(() => Call(functions[0], "Y"));
			Assert.Throws<VectorDataNotFoundException>(() => Call(functions[1], "Q"));
			Assert.Throws<VectorDataNotFoundException>(() => Call(functions[1], "Vth"));
			// A numeric argument in place of the name fails the signature check.
			Assert.Throws<FunctionSignatureMismatchException>(() => functions[0].DoTypedEvaluation(new ScriptDataType[] { new NumericType(1) }));
		}
	}
}
