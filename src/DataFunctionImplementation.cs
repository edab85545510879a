/*
 * Serves as the base for script functions that take exactly one string argument naming a datum.
 * The type checks (TestEvaluation, GetTypedEvaluationType) and the evaluation itself reject any
 * other signature with FunctionSignatureMismatchException. Subclasses supply the result type and
 * value through GetReturnType and GetReturnValue. FindScalar and FindVector resolve a name by
 * invoking the query delegate and looking up the suite's scalar or vector data by DatumDescriptor.
 */
using System;

using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using IFunctionImplementation = Agilent.B1500.Scripting.ServiceInterface.IFunctionImplementation;
using FunctionSignatureMismatchException = Agilent.B1500.Scripting.ServiceInterface.FunctionSignatureMismatchException;

using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
    public abstract class DataFunctionImplementation : IFunctionImplementation
    {
        /// <summary>
        /// Invoked on each lookup, so names resolve against what the query returns at call time;
        /// when it is null, both finders return null.
        /// </summary>
        protected AnalysisSuiteQuery query;

        protected DataFunctionImplementation(AnalysisSuiteQuery query)
        {
            this.query = query;
        }

        public void TestEvaluation(Type[] types)
        {
            AssertSingleStringArgument(types);
        }

        public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
        {
            if (args == null || args.Length != 1)
            {
                throw new FunctionSignatureMismatchException();
            }

            StringType arg = args[0] as StringType;
            if (arg == null)
            {
                throw new FunctionSignatureMismatchException();
            }

            return GetReturnValue((string)arg.Obj);
        }

        public Type GetTypedEvaluationType(Type[] types)
        {
            AssertSingleStringArgument(types);

            return GetReturnType();
        }

        public Type[] GetPossibleTypedEvaluationTypes()
        {
            return new[] { typeof(StringType) };
        }

        protected NumericType FindScalar(string name)
        {
            if (query == null)
            {
                return null;
            }

            // The scalar function is evaluated with no arguments, and a result that is not a
            // NumericType becomes null through the as-cast.
            Function scalar = FindFunction(name);
            if (scalar == null)
            {
                return null;
            }

            return scalar.DoTypedEvaluation(new ScriptDataType[0]) as NumericType;
        }

        protected VectorDataType FindVector(string name)
        {
            if (query == null)
            {
                return null;
            }

            // Vector data takes precedence. A scalar function of the same name is tried only when
            // no vector matches, and its result is used only if it is a VectorDataType.
            VectorDataType applicant = query().Setup.Vector.VectorDataSet[new DatumDescriptor(name)];
            if (applicant != null)
            {
                return applicant;
            }

            Function function = FindFunction(name);
            if (function != null)
            {
                return function.DoTypedEvaluation(new ScriptDataType[0]) as VectorDataType;
            }

            return null;
        }

        private void AssertSingleStringArgument(Type[] types)
        {
            if (types != null && types.Length == 1 && types[0] == typeof(StringType))
            {
                return;
            }

            throw new FunctionSignatureMismatchException();
        }

        private Function FindFunction(string name)
        {
            // Does not test query for null, so each caller checks it first.
            return query().Setup.Scalar.ScalarDataSet[new DatumDescriptor(name)];
        }

        protected abstract Type GetReturnType();

        protected abstract ScriptDataType GetReturnValue(String name);
    }
}
