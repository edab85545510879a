/*
 * Stands in for a readout function set when there is no graph setup behind it: every readout
 * function is overridden to return NaN or one shared invalid qualified value, so no call reaches
 * the base members, whose graph setup the protected base constructor leaves null.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Readout function set without a graph setup; every function returns an invalid value.
    /// </summary>
    internal class NullReadoutFunctionSet : ReadoutFunctionSet
    {
        /// <summary>
        /// One instance built per object and handed back by every qualified-value getter; no copy
        /// is made, so all callers share it.
        /// </summary>
        private readonly IQualifiedDouble invalidValue;
        public NullReadoutFunctionSet()
        {
            // Value NaN, 1 significant digit, resolution 1.0 and an invalid validity qualifier;
            // the base class uses resolution 0.0 for its own invalid value.
            invalidValue  = new QualifiedDouble (double.NaN, 1, 
                1.0, new InvalidValidityQualifier());
        }
          
        public override double GetMI()
        {
            return double.NaN;  
        }

        public override IQualifiedDouble GetMX()
        {
            return invalidValue;
        }

        public override IQualifiedDouble GetMY()
        {
            return invalidValue;
        }

        /// <summary>
        /// The axis index is ignored: no range check is made and no UndefinedYAxisException is
        /// thrown, unlike the base version, and the same holds for every indexed getter here.
        /// </summary>
        public override IQualifiedDouble GetMYn(int argYAxisIndex)
        {
            return invalidValue;
        }

        public override IQualifiedDouble GetIX()
        {
            return invalidValue;
        }

        public override IQualifiedDouble GetIY()
        {
            return invalidValue;
        }

        public override IQualifiedDouble GetIYn(int argYAxisIndex)
        {
            return invalidValue;
        }

        /// <summary>
        /// Neither this nor any other override here checks whether a graph is enabled, so
        /// DisabledGraphOutputException is never raised from this class.
        /// </summary>
        public override double GetL1CO()
        {
            return double.NaN;  
        }

        public override double GetL1G()
        {
            return double.NaN;  
        }

        public override double GetL1Gn(int argYAxisIndex)
        {
            return double.NaN;  
        }

        public override double GetL1X()
        {
            return double.NaN;  
        }

        public override double GetL1Y()
        {
            return double.NaN;  
        }

        public override double GetL1Yn(int argYAxisIndex)
        {
            return double.NaN;  
        }

        public override double GetL2CO()
        {
            return double.NaN;  
        }

        public override double GetL2G()
        {
            return double.NaN;  
        }

        public override double GetL2Gn(int argYAxisIndex)
        {
            return double.NaN;  
        }

        public override double GetL2X()
        {
            return double.NaN;  
        }

        public override double GetL2Y()
        {
            return double.NaN;
        }

        public override double GetL2Yn(int argYAxisIndex)
        {
            return double.NaN;  
        }

        public override IQualifiedDouble GetCX()
        {
            return invalidValue;
        }

        public override IQualifiedDouble GetCY()
        {
            return invalidValue;
        }

        public override IQualifiedDouble GetCYn(int argYAxisIndex)
        {
            return invalidValue;
        }
    }

}
