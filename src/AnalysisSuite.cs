/*
 * Holds one analysis setup, a readout function set built from that setup's vector graph, and the
 * signals used while an analysis runs and a display watches it. Each time the setup is replaced,
 * through the copy constructor or the XML-bound SetupIO, the setup is cloned and the function set
 * is rebuilt. Data sets arrive through the SetDataStream and Set...DataSet methods, and QueryData
 * merges the descriptors of the vector and scalar sets. The Operating flag drives an event that
 * WaitForOperation blocks on, and two auto-reset events form a handshake with an attached display.
 * A display error recorded through the interface is thrown once by AssertDisplayException.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Threading;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    [XmlRoot("AnalysisSuite", Namespace = "Agilent.B1500.Analysis.Methods")]
    public class AnalysisSuite : AutoMarshalByRefObject, ServiceInterface.IAnalysisSuite, ICloneable
    {
        /// <summary>
        /// Starts as Guid.Empty and changes only through SetStoreKey; the copy constructor does not
        /// assign it, so a clone keeps the default value.
        /// </summary>
        private Guid storeKey;

        /// <summary>
        /// When true, both WaitForOperation overloads return true at once without touching idling;
        /// it is fixed at construction.
        /// </summary>
        private readonly bool nop;
        /// <summary>
        /// AnalysisSuiteSet uses this key to find suites and to reject duplicates; it is empty
        /// unless the string constructor supplies one.
        /// </summary>
        private string outputKey;
        private AnalysisSetup setup;
        /// <summary>
        /// Either a ReadoutFunctionSet over the vector graph or a NullReadoutFunctionSet, as chosen
        /// in createReadoutFunctionSet.
        /// </summary>
        private ReadoutFunctionSet functionSet;

        /// <summary>
        /// A signaled state means idle; it starts signaled, so a new suite reports Operating as
        /// false and its waits return at once.
        /// </summary>
        private ManualResetEvent idling;
        /// <summary>
        /// OnAutoAnalysisCompleted signals and blocks only while this is true; AttachDisplay and
        /// DetachDisplay toggle it.
        /// </summary>
        private bool attached;

        private AutoResetEvent autoAnalysisCompleted;
        private AutoResetEvent autoAnalysisCompletedSyncer;
        private Exception displayException;

        public AnalysisSuite(): this(false, String.Empty)
        {}

        public AnalysisSuite(bool nop): this(nop, String.Empty)
        {}

        public AnalysisSuite(string outputKey): this(false, outputKey)
        {}

        /// <summary>
        /// Every public constructor runs this one, so all suites start detached and idle, with
        /// fresh events and no pending display exception.
        /// </summary>
        private AnalysisSuite(bool nop, string outputKey)
        {
            storeKey = Guid.Empty;

            this.nop = nop;
            this.outputKey = outputKey;
            this.setup = new AnalysisSetup();
            this.createReadoutFunctionSet();

            idling = new ManualResetEvent(true);
            attached = false;

            this.autoAnalysisCompleted = new AutoResetEvent(false);
            this.autoAnalysisCompletedSyncer = new AutoResetEvent(false);
            this.displayException = null;
        }

        /// <summary>
        /// The setup is cloned and nop and the output key are copied, but the copy gets new events,
        /// is detached and idle, and has no pending display exception.
        /// </summary>
        protected AnalysisSuite(AnalysisSuite org)
        {
            this.nop = org.nop;
            this.outputKey = org.outputKey;
            this.setup = (AnalysisSetup)org.setup.Clone();
            this.createReadoutFunctionSet();
            idling = new ManualResetEvent(true);
            attached = false;

            this.autoAnalysisCompleted = new AutoResetEvent(false);
            this.autoAnalysisCompletedSyncer = new AutoResetEvent(false);
            this.displayException = null;
        }

        [XmlIgnore] public Guid StoreKey {get{return storeKey;}}
        [XmlIgnore] public bool Nop
        {
            get
            {
                return nop;
            }
        }

        /// <summary>
        /// Returns this so that the call can be chained right after construction.
        /// </summary>
        public AnalysisSuite SetStoreKey(Guid key)
        {
            storeKey = key;
            return this;
        }

        [XmlIgnore] public string OutputKey
        {
            get
            {
                return this.outputKey;
            }
        }

        public Object Clone()
        {
            return new AnalysisSuite(this);
        }

        [XmlIgnore]
        ServiceInterface.IAnalysisSetup ServiceInterface.IAnalysisSuite.Setup
        {
            get
            {
                return this.setup;
            }
        }

        [XmlIgnore]
        public AnalysisSetup Setup
        {
            get
            {
                return this.setup;
            }
        }

        [XmlElement("AnalysisSuite.Setup")]
        public AnalysisSetup SetupIO
        {
            get
            {
                return this.setup;
            }
            set
            {
                // The assigned value must be non-null because Clone is called on it; the clone
                // keeps the suite from sharing a setup with the caller.
                this.setup = (AnalysisSetup)value.Clone();
                // The old function set was built from the previous graph, so it is rebuilt here.
                this.createReadoutFunctionSet();
            }
        }

        private void createReadoutFunctionSet()
        {
            // An empty stream gets a null-object function set rather than one built over a graph
            // with no data.
            if (!this.setup.Vector.Stream.Equals(NamedDataStream.Empty))
            {
                this.functionSet = new ReadoutFunctionSet(this.setup.Vector.Graph);
            }
            else
            {
                this.functionSet = new NullReadoutFunctionSet();
            }
        }

        public ServiceInterface.IReadoutFunctionSet GetFunctionSet()
        {
            return this.functionSet;
        }

        /// <summary>
        /// Returns without effect when there is no vector setup; otherwise it always builds a real
        /// ReadoutFunctionSet, even when the stream is NamedDataStream.Empty.
        /// </summary>
        public void SetDataStream(NamedDataStream stream)
        {
            if (this.setup.Vector == null)
            {
                return;
            }
            this.setup.Vector.SetDataStream(stream);
            this.functionSet = new ReadoutFunctionSet(this.setup.Vector.Graph);
        }

        public void SetVectorDataSet(NamedVectorSet vectors)
        {
            if (this.setup.Vector == null)
            {
                return;
            }
            // The same vector set goes to both the vector and scalar setups, and the scalar setup
            // then takes its marker from the vector graph's operation.
            this.setup.Vector.VectorDataSet = vectors;
            this.setup.Scalar.VectorDataSet = vectors;
            this.setup.Scalar.SetMarker(this.setup.Vector.Graph.Operation.Marker);
        }

        public void SetScalarDataSet(NamedScalarSet scalars)
        {
            if (this.setup.Scalar == null)
            {
                return;
            }
            this.setup.Scalar.ScalarDataSet = scalars;
        }

        /// <summary>
        /// When there is no scalar setup, this returns a new empty set instead of null.
        /// </summary>
        public NamedScalarSet GetScalarDataSet()
        {
            NamedScalarSet retval;
            if (this.setup.Scalar != null)
            {
                retval = this.setup.Scalar.ScalarDataSet;
            }
            else
            {
                retval = new NamedScalarSet();
            }
            return retval;
        }

        /// <summary>
        /// Axes are inherited only from a different, non-null suite when prohibit is false; a null
        /// original, the same instance or a prohibit keeps this graph's own axes.
        /// </summary>
        void ServiceInterface.IAnalysisSuite.InheritAxesSetup(ServiceInterface.IAnalysisSuite original, bool prohibit)
        {
            GraphAnalysisSetup setup = this.setup.Vector.Graph;
            if ((original != null) && (!Object.ReferenceEquals(this, original)) && !prohibit)
            {
                setup.InheritAxesSetup(original.Setup.Vector.Graph);
            }
            else
            {
                setup.PreserveAxesSet();
            }
        }

        void ServiceInterface.IAnalysisSuite.AttachDisplay()
        {
            attached = true;
        }

        void ServiceInterface.IAnalysisSuite.DetachDisplay()
        {
            attached = false;
        }

        /// <summary>
        /// Vector descriptors are added first, then scalar ones, and any descriptor that IndexOf
        /// already finds is skipped. For example, vector {A, B} and scalar {B, C} give {A, B, C}.
        /// </summary>
        public IDatumDescriptorSet QueryData()
        {
            DatumDescriptorSet retval = new DatumDescriptorSet();

            IDatumDescriptor[] descriptors;
            descriptors = this.setup.Vector.VectorDataSet.Descriptors;
            for (int i = 0; i < descriptors.Length; i++)
            {
                if (retval.IndexOf(descriptors[i]) < 0)
                {
                    retval.Add(new DatumDescriptor(descriptors[i]));
                }
            }
            descriptors = this.setup.Scalar.ScalarDataSet.Descriptors;
            for (int i = 0; i < descriptors.Length; i++)
            {
                if (retval.IndexOf(descriptors[i]) < 0)
                {
                    retval.Add(new DatumDescriptor(descriptors[i]));
                }
            }
            return retval;
        }

        [XmlIgnore]
        AutoResetEvent ServiceInterface.IAnalysisSuite.AutoAnalysisCompleted
        {
            get
            {
                return this.autoAnalysisCompleted;
            }
        }

        [XmlIgnore]
        AutoResetEvent ServiceInterface.IAnalysisSuite.AutoAnalysisCompletedSyncer
        {
            get
            {
                return this.autoAnalysisCompletedSyncer;
            }
        }

        /// <summary>
        /// While attached, this sets the completed event and then blocks the calling thread until
        /// the display side sets the syncer once; while detached, it returns at once.
        /// </summary>
        internal void OnAutoAnalysisCompleted()
        {
            if (this.attached == true)
            {
                this.autoAnalysisCompleted.Set();
                this.autoAnalysisCompletedSyncer.WaitOne();
            }
        }

        [XmlIgnore] public bool Operating
        {
            get
            {
                // A zero-timeout poll that does not block: an unsignaled idling event means an
                // operation is in progress.
                return !idling.WaitOne(TimeSpan.Zero, false);
            }
            set
            {
                if (value)
                {
                    // Reset makes later WaitForOperation calls block; Set releases every waiter,
                    // because the event is manual-reset.
                    idling.Reset();
                }
                else
                {
                    idling.Set();
                }
            }
        }

        // ServiceInterface.IAnalysisSuite
        void ServiceInterface.IAnalysisSuite.AssertDisplayException(InvalidOperationException e)
        {
            this.displayException = e;
        }

        /// <summary>
        /// The field is cleared before the throw, so a recorded exception is thrown only once;
        /// throwing the stored object this way sets its stack trace to this point.
        /// </summary>
        internal void AssertDisplayException()
        {
            if (this.displayException != null)
            {
                Exception displayException = this.displayException;
                this.displayException = null;
                throw displayException;
            }
        }

        internal void ClearDisplayException()
        {
            this.displayException = null;
        }

        public bool WaitForOperation()
        {
            // Unless nop is set, this blocks with no time limit until Operating is set to false.
            return nop || idling.WaitOne();
        }

        public bool WaitForOperation(TimeSpan timeout)
        {
            // Returns false if the suite is still operating when the timeout ends.
            return nop || idling.WaitOne(timeout, false);
        }

        private static readonly TimeSpan pollingSpan = TimeSpan.FromMilliseconds(250);

        public void Pack(Agilent.B1500.Transport.AnalysisSetup package)
        {
            // Passes the work to the setup, with a new Setup traits object describing the
            // transport mapping.
            this.setup.Pack(package, new AnalysisSuiteTransportTraits.Setup());
        }

        public void Unpack(Agilent.B1500.Transport.AnalysisSetup package)
        {
            // A null package is rejected before the setup is touched.
            if (package == null) throw new ArgumentNullException();
            this.setup.Unpack(package, new AnalysisSuiteTransportTraits.Setup());
        }
    }

}
