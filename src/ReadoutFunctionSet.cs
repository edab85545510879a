/*
 * Reads marker, line-intersection, reference-line and cursor values from a GraphAnalysisSetup for
 * scripting. Most functions first check that the graph is enabled, then check the Y axis index,
 * and some then check for data, returning NaN or a shared invalid value when there is none.
 * Functions without an index use the setup's active Y axis. The indexed gradient and intercept
 * functions make the requested axis active only for the duration of the call, through a disposable
 * chosen once at type load from an environment variable.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Concrete IReadoutFunctionSet implementation which supports external
    /// operation from scripting.
    /// </summary>
    public class ReadoutFunctionSet : InterOpModels.AutoMarshalByRefObject, IReadoutFunctionSet
    {
        #region Constants and Readonlys
        /// <summary>
        /// Returned to every caller for an empty data set or a missing intersection; no copy is
        /// made.
        /// </summary>
        private static readonly IQualifiedDouble invalidValue = new QualifiedDouble(double.NaN,
            1, 0.0, new InvalidValidityQualifier());
        #endregion

        #region Delegates
        /// <summary>
        /// Signature shared by both activation factories, so either can be picked once and called
        /// uniformly.
        /// </summary>
        private delegate IDisposable ActivateYAxis( GraphAnalysisSetup setup, int index );   
        #endregion

        #region Inner Classes
        /// <summary>
        /// This class implements IDisposable interface that support both activate the Y Axis
        /// and set the Active Y Axis back to the original axis. 
        /// </summary>
        private class YAxisActivation : IDisposable
        {
            private readonly GraphAnalysisSetup setup;
            private readonly int active;
            private readonly int right;

            /// <summary>
            /// Records the active and right Y axis indices and then activates the requested one;
            /// Dispose restores both, so any change to RightYAxisIndex made while the axis is
            /// active is undone as well.
            /// </summary>
            public YAxisActivation( GraphAnalysisSetup setup, int index) 
            {
                this.active= (this.setup = setup).ActiveYAxisIndex; 
                this.right = setup.RightYAxisIndex;
                this.setup.ActiveYAxisIndex = index;
            }
            
            public void Dispose()
            {
                setup.ActiveYAxisIndex = active;
                setup.RightYAxisIndex = right;
            }

            public static IDisposable Create( GraphAnalysisSetup setup, int index)
            {
                return new YAxisActivation(setup, index);
            }
        }

        /// <summary>
        /// This class implements NULL version of IDisposable interface that does not perform
        /// any action or operation upon the destruction.
        /// </summary>
        private class NullYAxisActivation : IDisposable
        {
            /// <summary>
            /// Takes the same arguments as YAxisActivation so it fits the delegate, but ignores
            /// them and leaves the active axis unchanged.
            /// </summary>
            public NullYAxisActivation( GraphAnalysisSetup setup, int index) { }

            public void Dispose() { }

            public static IDisposable Create( GraphAnalysisSetup setup, int index)
            {
                return new NullYAxisActivation(setup, index);
            }
        }
        #endregion

        #region Fields
        private GraphAnalysisSetup setup;
        /// <summary>
        /// Evaluated once when the type is initialized; changing the environment variable
        /// afterwards has no effect in the running process.
        /// </summary>
        private static readonly ActivateYAxis activateYAxis =
            PredicateNullificationOfFix7948 () ?  // 7948
            new ActivateYAxis( NullYAxisActivation.Create) :  // 7948
            new ActivateYAxis( YAxisActivation.Create);  // 7948
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Null throws ArgumentNullException; every readout below reads this setup.
        /// </summary>
        public ReadoutFunctionSet( GraphAnalysisSetup argSetup)
        {
            if (argSetup == null) 
            {
                throw new ArgumentNullException();
            }

            setup = argSetup;
        }

        /// <summary>
        /// Leaves setup null, so a subclass using it must override every readout, as
        /// NullReadoutFunctionSet does.
        /// </summary>
        protected ReadoutFunctionSet() {}

        private void VerifyGraphEnabled()
        {
            if( !setup.Enabled)
            {
                throw new DisabledGraphOutputException();
            }
        }

        private void VerifyYAxisIndex(int yAxisIndex)
        {
            // For example, with 2 Y axes an index of 2 throws UndefinedYAxisException carrying 3,
            // the one-based axis number.
            if( (yAxisIndex < 0) || (yAxisIndex >= setup.YAxes.Count))
            {
                throw new UndefinedYAxisException(yAxisIndex + 1);
            }
        }

        private void VerifyDataExistence()
        {
            if (!setup.HasData())
            {
                throw new EmptyDataException();
            }
        }
        #endregion

        #region IReadoutFunctionSet Members
        /// <summary>
        /// Makes no enabled or axis check; gives the marker position one-based, so the first point
        /// reads 1, or NaN when there is no data.
        /// </summary>
        public virtual double GetMI()
        {
            try
            {
                VerifyDataExistence();
            }
            catch (EmptyDataException)
            {
                return double.NaN;  
            }
            
            return setup.Operation.Marker.CurrentIndex + 1;
        }

        /// <summary>
        /// A disabled graph throws before the data check; empty data yields the invalid value.
        /// </summary>
        public virtual IQualifiedDouble GetMX()
        {
            VerifyGraphEnabled();

            try
            {
                VerifyDataExistence();
            }
            catch (EmptyDataException)
            {
                return invalidValue;  
            }

            return setup.Operation.Marker.GetXValue();
        }

        public virtual IQualifiedDouble GetMY()
        {
            // The active index gets the same axis and data checks as an explicit index.
            return GetMYn(setup.ActiveYAxisIndex);
        }

        public virtual IQualifiedDouble GetMYn(int yAxisIndex)
        {   
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            try
            {
                VerifyDataExistence();
            }
            catch (EmptyDataException)
            {
                return invalidValue;  
            }

            return setup.Operation.Marker.GetYValues()[yAxisIndex];    
        }

        /// <summary>
        /// Uses the active Y axis without checking it; a bad index makes the intersection step fail
        /// and this returns the invalid value.
        /// </summary>
        public virtual IQualifiedDouble GetIX()
        {
            VerifyGraphEnabled();
            
            double _ix, _iy;
            GetIntersectPoint(setup.ActiveYAxisIndex, out _ix, out _iy);

            if (double.IsNaN(_ix))
            {
                return invalidValue;
            }

            IDatumDescriptor descriptor = setup.XAxis.Descriptor;
            // Cloning the X range minimum carries over its digits, resolution and qualifier, and
            // only the value is then replaced.
            IQualifiedDouble result = (IQualifiedDouble)((ICloneable)descriptor.Range.MinValue).Clone();
            result.Value = _ix;

            return result;
        }

        public virtual IQualifiedDouble GetIY()
        {
            return GetIYn(setup.ActiveYAxisIndex);
        }
           
        public virtual IQualifiedDouble GetIYn(int yAxisIndex)
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            double _ix, _iy;
            GetIntersectPoint(yAxisIndex, out _ix, out _iy);

            if (double.IsNaN(_iy))
            {
                return invalidValue;
            }

            // The result takes the qualities of this Y axis's range minimum, with the
            // intersection's Y value put in.
            IDatumDescriptor descriptor = setup.YAxes[yAxisIndex].Descriptor;
            IQualifiedDouble result = (IQualifiedDouble)((ICloneable)descriptor.Range.MinValue).Clone();
            result.Value = _iy;

            return result;
        }

        /// <summary>
        /// Empty data yields NaN; no Y axis check is made.
        /// </summary>
        public virtual double GetL1CO()
        {
            VerifyGraphEnabled();

            try
            {
                VerifyDataExistence();
            }
            catch (EmptyDataException)
            {
                return double.NaN;  
            }

            return setup.Operation.Lines[0].GetCorrelation();   
        }
            
        /// <summary>
        /// Checks neither data nor activation, unlike GetL1Gn, which makes the requested axis
        /// active around the same call.
        /// </summary>
        public virtual double GetL1G()
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(setup.ActiveYAxisIndex);

            return setup.Operation.Lines[0].GetGradient(setup.ActiveYAxisIndex);
        }

        public virtual double GetL1Gn(int yAxisIndex)
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            double result;
            // The using block restores the previous active and right axes even if the line
            // calculation throws.
            using (activateYAxis(setup, yAxisIndex))   // 7948
            {
                result = setup.Operation.Lines[0].GetGradient(yAxisIndex);
            }
            return result;
        }

        /// <summary>
        /// Needs no Y axis, so only the enabled check runs.
        /// </summary>
        public virtual double GetL1X()
        {
            VerifyGraphEnabled();

            return setup.Operation.Lines[0].GetXIntercept();
        }
           
        public virtual double GetL1Y()
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(setup.ActiveYAxisIndex);

            return setup.Operation.Lines[0].GetYIntercept(setup.ActiveYAxisIndex);
        }
            
        public virtual double GetL1Yn(int yAxisIndex)
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            double result;
            using (activateYAxis(setup, yAxisIndex))   // 7948
            {
                result = setup.Operation.Lines[0].GetYIntercept(yAxisIndex);
            }
            return result;
        }
            
        /// <summary>
        /// The L2 functions mirror the L1 ones but read the second reference line.
        /// </summary>
        public virtual double GetL2CO()
        {
            VerifyGraphEnabled();

            try
            {
                VerifyDataExistence();
            }
            catch (EmptyDataException)
            {
                return double.NaN;  
            }

            return setup.Operation.Lines[1].GetCorrelation();   
        }
            
        public virtual double GetL2G()
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(setup.ActiveYAxisIndex);

            return setup.Operation.Lines[1].GetGradient(setup.ActiveYAxisIndex);
        }

        public virtual double GetL2Gn(int yAxisIndex)
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            double result;
            using (activateYAxis(setup, yAxisIndex))   // 7948
            {
                result = setup.Operation.Lines[1].GetGradient(yAxisIndex);
            }
            return result;
        }

        public virtual double GetL2X()
        {
            VerifyGraphEnabled();

            return setup.Operation.Lines[1].GetXIntercept();
        }
           
        public virtual double GetL2Y()
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(setup.ActiveYAxisIndex);

            return setup.Operation.Lines[1].GetYIntercept(setup.ActiveYAxisIndex);
        }
            
        public virtual double GetL2Yn(int yAxisIndex)
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            double result;
            using (activateYAxis(setup, yAxisIndex))   // 7948
            {
                result = setup.Operation.Lines[1].GetYIntercept(yAxisIndex);
            }
            return result;
        }
            
        /// <summary>
        /// Reads the active cursor with no data check.
        /// </summary>
        public virtual IQualifiedDouble GetCX()
        {
            VerifyGraphEnabled();

            return setup.Operation.ActiveCursor.GetXValue();
        }

        public virtual IQualifiedDouble GetCY()
        {
            return GetCYn(setup.ActiveYAxisIndex);
        }

        public virtual IQualifiedDouble GetCYn(int yAxisIndex)
        {
            VerifyGraphEnabled();
            VerifyYAxisIndex(yAxisIndex);

            // The index is checked before the cursor is asked for that axis's value.
            return setup.Operation.ActiveCursor.GetYValue(yAxisIndex);    
        }
        #endregion 

        #region Utilities
        /// <summary>
        /// Computes coordinates of the intersection of two lines.
        /// </summary>
        /// <param name="yIndex">Y axis index</param>
        /// <param name="retX">X coordinate of the intersection</param>
        /// <param name="retY">Y coordinate of the intersection</param>
        private void GetIntersectPoint ( int yIndex, out double retX, out double retY)
        {
            // Reference lines
            AnalysisLine l1 =  setup.Operation.Lines[0]; 
            AnalysisLine l2 =  setup.Operation.Lines[1]; 

            // If either reference line is disabled there is no intersection, and both outputs are
            // NaN.
            if (!l1.Enabled || !l2.Enabled)
            {
                retX = retY = double.NaN;
                return;
            }
          
            double sx1, iy1, m1, sx2, iy2, m2;
            ScaleDescriptorBase sxX, yscale_index;

            // Any exception while reading lines or axes, such as an out-of-range Y index, yields
            // NaN for both coordinates.
            try
            {
                // On a log X scale the start X is the sign of the range minimum, otherwise 0.0: a
                // range minimum of 1e-3 gives 1, and a linear scale gives 0.
                double sx0 = setup.XAxis.ScaleType.IsLog() ? Math.Sign(setup.XAxis.Range.MinValue.Value) : 0.0;
                sx1 = sx0;
                iy1 = l1.GetYIntercept(yIndex);
                m1 = l1.GetGradient(yIndex);

                // When a line's gradient is NaN, its X intercept replaces the start X for that
                // line.
                if (double.IsNaN(m1)) 
                {
                    sx1 = l1.GetXIntercept();
                }

                sx2 = sx0;
                iy2 = l2.GetYIntercept(yIndex);
                m2 = l2.GetGradient(yIndex);

                if (double.IsNaN(m2))
                {
                    sx2 = l2.GetXIntercept();
                }
                    
                sxX = setup.XAxis.ScaleType;
                yscale_index =  setup.YAxes[yIndex].ScaleType;

                // Both axis scale types are passed so the intersection is computed on the same
                // scales as the graph.
                AnalysisLineFunctions.ComputeIntersection 
                    (sx1, iy1, m1, sx2, iy2, m2, sxX, yscale_index, out retX , out retY);     
            }
            catch
            {
                retX = double.NaN;
                retY = double.NaN;
            }
        }
        #endregion

        #region Compatibility 
        // Setting the environment variable STA_NULLIFY_FIX7948 to "true" disables
        // the temporary activation of the requested Y axis in GetL1Gn, GetL1Yn,
        // GetL2Gn and GetL2Yn.
        private static bool PredicateNullificationOfFix7948()
        {
            try
            {
                // Only "true" in any letter case counts; an unset variable or any other text makes
                // Parse throw, which gives false.
                return bool.Parse(Environment.GetEnvironmentVariable("STA_NULLIFY_FIX7948"));
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
