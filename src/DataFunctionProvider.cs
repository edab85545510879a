/*
 * Exposes the scalar and vector data lookups to scripts as named functions.
 */
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Analysis.Methods
{
	public class DataFunctionProvider
	{
		public class Label
		{
			public const string Scalar = "getNumericData";
			public const string Vector = "getVectorData";
		}

		/// <summary>
		/// Builds the getNumericData and getVectorData functions, which both resolve names through
		/// the same query.
		/// </summary>
		public static Agilent.B1500.Scripting.Function[] CreateDataFunctionSet(AnalysisSuiteQuery query)
		{
			Agilent.B1500.Scripting.Function[] set =
				{
					new Agilent.B1500.Scripting.Function(Label.Scalar, new ScalarDataFunctionImplementation(query)),
					new Agilent.B1500.Scripting.Function(Label.Vector, new VectorDataFunctionImplementation(query))
				};
			return set;
		}
	}
}
