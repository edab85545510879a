/*
 * Serves the current numeric value of a scalar datum whose descriptor Name is parsed as an
 * expression against a script object pool. Every read (GetData, the SnapValueIO getter and Pack)
 * goes through UpdateLastData, which calls EvaluateAsNumeric and keeps the last value obtained in
 * lastData. EvaluateAsNumeric parses the expression once, evaluates it, caches a vector result,
 * and uses the marker's step and index to pick one element of that vector. SetObjectPool drops the
 * parsed expression and the cached vector, so the next read parses and evaluates again against the
 * new pool, while lastData carries over.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Concrete NumericScalaDatumSetup and serializable one .
    /// </summary>
    [XmlRootAttribute("NumericScalarDatumSetup", Namespace="Agilent.B1500.Analysis.Methods")]
    public class NumericScalarDatumSetup : Agilent.B1500.InterOpModels.AutoMarshalByRefObject, INumericScalarDatumSetup
    {
        #region Constants
        /// <summary>
        /// NaN with int.MaxValue significant digits, resolution 0.0 and an invalid qualifier; it is
        /// shared by every instance and only copied into lastData, never handed out as lastData
        /// itself.
        /// </summary>
        private static readonly IQualifiedDouble invalidValue
            = new QualifiedDouble(double.NaN, int.MaxValue, 0.0, new InvalidValidityQualifier());
        #endregion

        #region Fields
        /// <summary>
        /// Its Name is the expression text to evaluate; Pack also sends its Unit.
        /// </summary>
        private DatumDescriptor descriptor;
        /// <summary>
        /// Selects one element of a vector result; while it is null a vector result gives no value
        /// and lastData is kept.
        /// </summary>
        private AnalysisMarker marker;
        private IIdentifiableScriptObjectPool pool;
        /// <summary>
        /// Parsed lazily on the first evaluation and reused until SetObjectPool clears it.
        /// </summary>
        private Expression expression = null;
        /// <summary>
        /// Holds the first vector result so later reads skip re-evaluation; scalar results are
        /// never cached here.
        /// </summary>
        private Object cachedData;
        /// <summary>
        /// The value returned whenever evaluation yields nothing or throws.
        /// </summary>
        private QualifiedDouble lastData;
        #endregion

        #region Constructors
        /// <summary>
        /// Passes null so the other constructor supplies a fresh descriptor.
        /// </summary>
        public NumericScalarDatumSetup(): this(null as DatumDescriptor) { }
        public NumericScalarDatumSetup(DatumDescriptor argDescriptor)
        {
            descriptor = argDescriptor == null?  new DatumDescriptor()   // 8693 F36
                            :  argDescriptor;  

            // Gives the setup a pool of its own, so evaluation can run before SetObjectPool is
            // called.
            pool = new IdentifiableScriptObjectPool ();
            marker = null;
            expression = null;
            cachedData = null;
            lastData = new QualifiedDouble (invalidValue);
        }
        #endregion

        #region Properties
        [XmlIgnore]
        public DatumDescriptor Descriptor
        {
            get { return descriptor; }
        }
        #endregion

        #region INumericScalarDatumSetup Members
        [XmlIgnore]
        IDatumDescriptor INumericScalarDatumSetup.Descriptor
        {
            get { return descriptor; }
        }
        #endregion 

        #region XmlElements
        [XmlElement("NumericScalarDatumSetup.Descriptor")]
        public DatumDescriptor DescriptorIO
        {
            get { return descriptor; }
            // Stores value.Clone() rather than the passed instance; a null value throws
            // NullReferenceException here.
            set { descriptor= value.Clone(); }
        }
        #endregion

        #region Persistant
        /// <summary>
        /// Null is rejected. The parsed expression and cached vector both came from the old pool,
        /// so they are cleared to force a re-parse on the next read.
        /// </summary>
        public void SetObjectPool(IIdentifiableScriptObjectPool argPool)
        {
            if (argPool == null) 
            {
                throw new ArgumentNullException();
            }

            pool = argPool;
            expression = null;
            cachedData = null;
        }

        /// <summary>
        /// No null check; passing null turns off element selection from vector results.
        /// </summary>
        internal void SetMarker(AnalysisMarker argMarker)
        {
            marker = argMarker;
        }
        #endregion

        #region XmlElements
        [XmlElement("NumericScalarDatumSetup.SnapValue")]
        public QualifiedDouble SnapValueIO
        {
            // Reading this property evaluates the expression, so serializing refreshes lastData as
            // a side effect.
            get { return UpdateLastData(); }
            // Null resets to an invalid NaN value. Otherwise value, digits and resolution are
            // copied but the qualifier is replaced by an invalid one, so a loaded snapshot stays
            // marked invalid until an evaluation replaces lastData.
            set { lastData = value == null? new QualifiedDouble (invalidValue): // 8693 F36
                    new QualifiedDouble (value.Value, value.SignificantDigits,  // 8693 F36
                    value.Resolution, new InvalidValidityQualifier()); }  // 8693 F36
        }
        #endregion

        #region INumericScalarDatumSetup Members
        IQualifiedDouble INumericScalarDatumSetup.GetData()
        {
            return UpdateLastData();
        }
        #endregion

        #region IPackTransport Users
        /// <summary>
        /// Writes the name, the freshly evaluated value and the unit string under the given index;
        /// package null throws ArgumentNullException.
        /// </summary>
        public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IScalarDatum traits, int index)
        {
            if (package == null)
            {
                throw new ArgumentNullException();
            }

            package.AddParameter(traits.Name, index, descriptor.Name);
            package.AddParameter(traits.Value, index, UpdateLastData().Value);
            package.AddParameter(traits.Unit, index, descriptor.Unit.ToString());
        }

        /// <summary>
        /// Each of the three parameters is optional; a missing one leaves its field as it was. Name
        /// and unit are written into the existing descriptor, not a copy.
        /// </summary>
        public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IScalarDatum traits, int index)
        {
            if (package == null)
            {
                throw new ArgumentNullException();
            }

            Parameter p;
            
            p = package.Parameters[traits.Name, index];
            if (p != null)
            {
                string v = string.Empty;
                // The variable is seeded so it holds string.Empty if GetValue leaves it untouched.
                p.GetValue(ref v);
                descriptor.Name = v;
            }
            
            p = package.Parameters[traits.Value, index];
            if (p != null)
            {
                double v = double.NaN;
                p.GetValue(ref v);
                // Same digits, resolution and invalid qualifier as invalidValue, but carrying the
                // unpacked number.
                lastData =  new QualifiedDouble(v, int.MaxValue, 0.0, new InvalidValidityQualifier());
            }
            
            p = package.Parameters[traits.Unit, index];
            if (p != null)
            {
                string v = string.Empty;
                p.GetValue(ref v);
                descriptor.UnitString = v;
            }
        }
        #endregion

        #region Service
        /// <summary>
        /// A null evaluation keeps the previous lastData; a non-null one is copied into a new
        /// lastData. Any exception, including the ScriptingException that EvaluateAsNumeric
        /// rethrows, is caught here. For example, after SnapValueIO loads 3.2, a parse that throws
        /// still leaves reads returning 3.2 marked invalid.
        /// </summary>
        private QualifiedDouble UpdateLastData()
        {          
            try
            {
                IQualifiedDouble data = EvaluateAsNumeric();
                return  lastData = (data == null)? 
                    lastData : new QualifiedDouble (data);
            }
            catch
            {
                return  lastData; // 8205 Numeric issue when datum is irrelevant.
            }
        }

        /// <summary>
        /// Returns a fresh copy for a scalar result and one selected element for a vector result
        /// when a marker is set; any other result type gives null.
        /// </summary>
        private IQualifiedDouble EvaluateAsNumeric()
        { 
            if (pool == null)
            {
                return invalidValue;
            }
            
            // A parser is created on every call but is used only while no expression is held.
            ExpressionParser engine = new ExpressionParser();

            try
            {
                if (expression == null)
                {
                    expression = engine.Parse(descriptor.Name, pool);
                }

                // Once a vector has been cached, the expression is not evaluated again until
                // SetObjectPool clears the cache.
                Object data = cachedData == null?  expression.DoEvaluation(): cachedData;
                if (data is IQualifiedDouble)  // numeric scalar
                {
                    return new QualifiedDouble ((IQualifiedDouble) data);
                }
                
                if (data is IQualifiedDoubleVectorCollection)  // numeric vector
                {
                    // Only the first vector result is stored; a scalar result never fills the
                    // cache.
                    if (cachedData == null)
                    {
                        cachedData = data;
                    }

                    if ( marker != null)
                    {
                        IQualifiedDoubleVectorCollection _data = (IQualifiedDoubleVectorCollection) data;

                        // Both indices are clamped from above only: with Count 3 and CurrentStep 5
                        // the step is 2; with CurrentIndex 7.6 (rounded to 8) and Length 5 the
                        // point is 4. Math.Round rounds halves to even, so 2.5 gives 2. Nothing
                        // clamps from below; an exception raised while indexing falls to the
                        // general catch and yields null.
                        int stepIndex = Math.Min (marker.CurrentStep, _data.Count -1); 
                        int pointIndex = Math.Min ((int)Math.Round (marker.CurrentIndex), 
                            _data[stepIndex].Length -1);

                        return new QualifiedDouble (_data[stepIndex][pointIndex]);
                    }
                }
                 
                // Reached for non-numeric results and for vector results while no marker is set.
                return null;   
            }
            catch ( Scripting.ServiceInterface.ScriptingException) 
            {
                // Scripting errors are passed on, but the only caller in this class,
                // UpdateLastData, catches them as well.
                throw;
            }
            catch
            {
                // Any other failure counts as no value, so the caller keeps lastData.
                return null;
            }
        }
        #endregion

    }
}
