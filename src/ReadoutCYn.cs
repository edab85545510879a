/*
 * Gives script access to a Y readout in two modes, fixed at construction. The one-argument
 * constructor makes an instance that calls GetCY. The indexed constructor makes one that calls
 * GetCYn with a zero-based axis index and appends the one-based number to the function name.
 * Evaluation accepts no arguments, wraps the result as a NumericType, and rethrows NLS and system
 * failures as readout failures under that name.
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
    public class ReadoutCYn : IFunctionImplementation
    {
        /// <summary>
        /// Allowed axis indices run from 0 to 7.
        /// </summary>
        const int MAX_AXES = 8;
        readonly int yAxisIndex;
        readonly bool hasYAxisIndex;
        readonly IReadoutFunctionSet functionSet;
        readonly string functionName = "@CY";

        public ReadoutCYn(IAnalysisSuite suite)
        {
            if (suite == null) throw new ArgumentNullException();
            this.functionSet = suite.GetFunctionSet();
            // The -1 only fills the field; hasYAxisIndex alone chooses the branch in
            // DoTypedEvaluation.
            this.yAxisIndex = -1;
            this.hasYAxisIndex = false;
        }

        /// <summary>
        /// Runs the base constructor first, which checks suite and fetches the function set, then
        /// overwrites the no-index defaults.
        /// </summary>
        public ReadoutCYn(IAnalysisSuite suite, int argYAxisIndex)
            : this(suite)
        {
            // An out-of-range index throws before any field is changed.
            if (argYAxisIndex < 0 || argYAxisIndex >= MAX_AXES)
                throw new ArgumentOutOfRangeException();

            this.yAxisIndex = argYAxisIndex;
            this.hasYAxisIndex = true;
            // Appends the one-based axis number, so index 0 gives "@CY1" and index 7 gives "@CY8".
            this.functionName = this.functionName.Insert(this.functionName.Length, (this.yAxisIndex + 1).ToString());
        }

        #region IFunctionImplementation Members

        public void TestEvaluation(Type[] types)
        {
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
                // The flag set by the indexed constructor picks the per-axis call; otherwise the
                // unindexed GetCY is used.
                if (this.hasYAxisIndex)
                {
                    var qDouble = new QualifiedDouble(this.functionSet.GetCYn(this.yAxisIndex));
                    return new NumericType(qDouble);
                }
                else
                {
                    QualifiedDouble qDouble = new QualifiedDouble(this.functionSet.GetCY());
                    return new NumericType(qDouble);
                }
            }
            catch (NlsException nlsEx)
            {
                throw new ReadoutFunctionFailureException(this.functionName, nlsEx);
            }
            catch (System.SystemException se)
            {
                // The name in the failure includes the axis suffix when one was given.
                throw new ReadoutFunctionFailureException(this.functionName, se);
            }
        }

        public Type GetTypedEvaluationType(Type[] types)
        {
            // Mismatched signatures throw here before a type is reported.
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
