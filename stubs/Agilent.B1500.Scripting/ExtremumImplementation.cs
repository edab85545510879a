// Stand-in for the maker's Agilent.B1500.Scripting assembly: the built-in functions MAX and MIN of a vector.
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting.ServiceInterface;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// MAX(vector) or MIN(vector): the largest or smallest point of all steps (NaN points skipped).
	/// </summary>
	internal class ExtremumImplementation : IFunctionImplementation
	{
		private readonly bool maximum;

		public ExtremumImplementation(bool maximum)
		{
			this.maximum = maximum;
		}

		public void TestEvaluation(Type[] types)
		{
			if (types == null || types.Length != 1 || !typeof(VectorDataType).IsAssignableFrom(types[0]))
			{
				throw new FunctionSignatureMismatchException();
			}
		}

		public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
		{
			if (args == null || args.Length != 1 || !(args[0] is VectorDataType))
			{
				throw new FunctionSignatureMismatchException();
			}

			VectorDataType vector = (VectorDataType)args[0];
			IQualifiedDouble found = null;
			for (int step = 0; step < vector.Count; step++)
			{
				foreach (IQualifiedDouble point in vector[step])
				{
					if (double.IsNaN(point.Value))
					{
						continue;
					}
					if (found == null || (this.maximum ? point.Value > found.Value : point.Value < found.Value))
					{
						found = point;
					}
				}
			}
			return found == null ? new NumericType(double.NaN) : new NumericType(found);
		}

		public Type GetTypedEvaluationType(Type[] types)
		{
			this.TestEvaluation(types);
			return typeof(NumericType);
		}

		public Type[] GetPossibleTypedEvaluationTypes()
		{
			return new Type[] { typeof(NumericType) };
		}
	}
}
