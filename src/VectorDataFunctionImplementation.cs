/*
 * Supplies a script data function whose values are VectorDataType. It resolves a name through the
 * base FindVector and throws VectorDataNotFoundException instead of returning a missing vector.
 */
using Agilent.B1500.Scripting;
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	public delegate AnalysisSuite AnalysisSuiteQuery();

	public class VectorDataFunctionImplementation : DataFunctionImplementation
	{
		public VectorDataFunctionImplementation(AnalysisSuiteQuery query)
			: base(query)
		{

		}

		protected override Type GetReturnType()
		{
			return typeof(VectorDataType);
		}

		protected override ScriptDataType GetReturnValue(string name)
		{
			VectorDataType ret = FindVector(name);

			if (ret == null) {
				throw new VectorDataNotFoundException(name);
			}

			return ret;
		}
	}
}
