/*
 * Reads one value through the function set's GetCX and exposes it as a script function with no
 * arguments that returns a NumericType. The constructor obtains the function set once from the
 * suite. Evaluation rejects any arguments, wraps the value in a QualifiedDouble and then a
 * NumericType, and rethrows NLS and system exceptions as a readout failure carrying the function
 * name. The type queries run the same argument check before they report NumericType.
 */
using System;

using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Scripting;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Library;
using Agilent.B1500.Nls;


namespace Agilent.B1500.Analysis.Methods
{
    public class ReadoutCX : IFunctionImplementation
    {
        readonly IReadoutFunctionSet functionSet;
        /// <summary>
        /// Used only as the name attached to ReadoutFunctionFailureException.
        /// </summary>
        readonly string functionName = "@CX";

        public ReadoutCX(IAnalysisSuite suite)
        {
            if (suite == null) throw new ArgumentNullException();
            this.functionSet = suite.GetFunctionSet();
        }

        #region IFunctionImplementation Members

        public void TestEvaluation(Type[] types)
        {
            // A null or empty list means a call with no arguments; any element at all is a
            // mismatch.
            if (types == null || types.Length == 0)
                return;

            throw new FunctionSignatureMismatchException();
        }

        public Agilent.B1500.Scripting.ScriptDataType DoTypedEvaluation(Agilent.B1500.Scripting.ScriptDataType[] args)
        {
            if (args != null && args.Length > 0)
                throw new FunctionSignatureMismatchException();

            try
            {
                QualifiedDouble qDouble = new QualifiedDouble(functionSet.GetCX());

                return new NumericType(qDouble);
            }
            catch (NlsException nlsEx)
            {
                throw new ReadoutFunctionFailureException(functionName, nlsEx);
            }
            catch (System.SystemException se)
            {
                throw new ReadoutFunctionFailureException(functionName, se);
            }
        }

        public Type GetTypedEvaluationType(Type[] types)
        {
            // The check runs first, so a mismatched signature throws instead of reporting a type.
            TestEvaluation(types);
            return typeof(NumericType);
        }

        public Type[] GetPossibleTypedEvaluationTypes()
        {
            return new Type[] { typeof(NumericType) };
        }

        #endregion
    }
}
