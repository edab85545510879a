using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Nls;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Transport;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Exportable = Agilent.B1500.Analysis.Methods.ServiceInterface.IAutoAnalysisSetup;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Defines the setup model for auto analysis result
	/// </summary>
	[XmlRoot("AutoAnalysisSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
	[Guid("59F76C5A-206C-4f11-A767-CD977FDB4565")]
	[FunctionModule(typeof(AnalysisCodeModule), typeof(AnalysisDataModule), typeof(PrivateProfile), ModificationControl = false)]
	public class AutoAnalysisSetup : FunctionModule, Exportable, ICloneable
	{
		/// <summary>
		/// Returns the module part of this class
		/// </summary>
		public class Binding : ModuleBinding, ICloneable
		{
			/// <summary>
			/// Constract the empty binding
			/// </summary>
			public Binding() : base()
			{
			}

			/// <summary>
			/// Do copy construction
			/// </summary>
			protected Binding(Binding argModule) : base(argModule.ModuleId) {}

			/// <summary>
			/// Bind the given module
			/// </summary>
			public Binding(AutoAnalysisSetup argModule) : base(argModule) {}

			/// <summary>
			/// Gets the bound module
			/// </summary>
			public AutoAnalysisSetup Bound
			{
				get
				{
					return (AutoAnalysisSetup)this.FunctionModule;
				}
			}

			/// <summary>
			/// Copys this object
			/// </summary>
			/// <returns>The copy</returns>
			public virtual Binding Clone()
			{
				// The copy is bound by the original's ModuleId.
				return new Binding(this);
			}

			object System.ICloneable.Clone()
			{
				// Forwards to the typed Clone so a derived override is also used through
				// ICloneable.
				return this.Clone();
			}
		}

		/// <summary>
		/// Define callback verification.
		/// </summary>
		/// <param name="args">An arbitrary object data to pass into the callback</param>
		public delegate void AnalysisStepEndCallback(object args);


		private AutoAnalysisLine line1;
		private AutoAnalysisLine line2;
		private AutoAnalysisMarker marker;
		private bool interpolation;
		private int var2StepCount;
		private string var2StepScript;
		private bool var2StepEnable;

		private AnalysisSuite suite;


		/// <summary>
		/// Default constructor
		/// </summary>
		public AutoAnalysisSetup()
		{
			this.line1 = new AutoAnalysisLine();
			this.line2 = new AutoAnalysisLine();
			this.marker = new AutoAnalysisMarker();
			this.interpolation = false;
			this.suite = null;
			// Var2 steps are counted from 1, so 1 selects the first step. A null script is packed
			// as an empty string and read back as null.
			var2StepCount = 1;
			var2StepEnable = false;
			var2StepScript = null;
		}

		/// <summary>
		/// Do copy construction
		/// </summary>
		/// <param name="org">The original object</param>
		protected AutoAnalysisSetup(AutoAnalysisSetup org)
		{
			// Lines and marker are cloned, but the suite is shared, so the copy stays bound to the
			// same AnalysisSuite.
			this.line1 = (AutoAnalysisLine)org.line1.Clone();
			this.line2 = (AutoAnalysisLine)org.line2.Clone();
			this.marker = (AutoAnalysisMarker)org.marker.Clone();
			this.interpolation = org.interpolation;
			this.suite = org.suite;
			this.var2StepCount = org.var2StepCount;
			this.var2StepScript = org.var2StepScript;
			this.var2StepEnable = org.var2StepEnable;
		}

		/// <summary>
		/// Copys this object
		/// </summary>
		/// <returns>The copy</returns>
		public object Clone()
		{
			return new AutoAnalysisSetup(this);
		}

		/// <summary>
		/// Gets a value that indicates whether this object is nop.
		/// </summary>
		public bool Nop
		{
			get
			{
				return !(line1.Enabled || line2.Enabled || marker.Enabled);
			}
		}

		#region Matadata: IAutoAnalysisSetup

		// For SCPI-object binding.
		[XmlIgnore]
		IAutoAnalysisLine IAutoAnalysisSetup.Line1
		{
			get
			{
				return this.line1;
			}
		}

		/// <summary>
		/// Gets the class object for line 1 setting
		/// </summary>
		[XmlIgnore]
		public AutoAnalysisLine Line1
		{
			get
			{
				return this.line1;
			}
		}

		/// <summary>
		/// Gets or sets the class object for line 1 setting
		/// </summary>
		/// <remarks>This accessor is for XML I/O</remarks>
		[XmlElement("AutoAnalysisSetup.Line1")]
		public AutoAnalysisLine Line1IO
		{
			get
			{
				// The XML accessors hand out and take clones, so serialization never shares the
				// internal line object.
				return (AutoAnalysisLine)this.line1.Clone();
			}
			set
			{
				this.line1 = (AutoAnalysisLine)value.Clone();
			}
		}

		// For SCPI-object binding.
		[XmlIgnore]
		IAutoAnalysisLine IAutoAnalysisSetup.Line2
		{
			get
			{
				return this.line2;
			}
		}

		/// <summary>
		/// Gets the class object for line 2 setting
		/// </summary>
		[XmlIgnore]
		public AutoAnalysisLine Line2
		{
			get
			{
				return this.line2;
			}
		}

		/// <summary>
		/// Gets or sets the class object for line 2 setting
		/// </summary>
		/// <remarks>This accessor is for XML I/O</remarks>
		[XmlElement("AutoAnalysisSetup.Line2")]
		public AutoAnalysisLine Line2IO
		{
			get
			{
				return (AutoAnalysisLine)this.line2.Clone();
			}
			set
			{
				this.line2 = (AutoAnalysisLine)value.Clone();
			}
		}

		// For SCPI-object binding.
		[XmlIgnore]
		IAutoAnalysisMarker IAutoAnalysisSetup.Marker
		{
			get
			{
				return this.marker;
			}
		}

		/// <summary>
		/// Gets the class object for marker setting
		/// </summary>
		[XmlIgnore]
		public AutoAnalysisMarker Marker
		{
			get
			{
				return this.marker;
			}
		}


		/// <summary>
		/// Gets or sets the class object for marker setting
		/// </summary>
		/// <remarks>This accessor is for XML I/O</remarks>
		[XmlElement("AutoAnalysisSetup.Marker")]
		public AutoAnalysisMarker MarkerIO
		{
			get
			{
				return (AutoAnalysisMarker)this.marker.Clone();
			}
			set
			{
				this.marker = this.marker = (AutoAnalysisMarker)value.Clone();
			}
		}


		/// <summary>
		/// Gets or sets a value that enables or disables linearly interpolation for searching index
		/// </summary>
		[XmlElement("AutoAnalysisSetup.Interpolation")]
		public bool Interpolation
		{
			get
			{
				return this.interpolation;
			}
			set
			{
				this.interpolation = value;
			}
		}

		/// <summary>
		/// Gets or sets step count of var2 sweep source.
		/// </summary>
		[XmlElement("AutoAnalysisSetup.Var2StepCount")]
		public int Var2StepCount
		{
			get
			{
				return this.var2StepCount;
			}
			set
			{
				var2StepCount = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether secondary sweep step is enabled or not.
		/// </summary>
		[XmlIgnore]
		public bool Var2StepEnable
		{
			set
			{
				var2StepEnable = value;
			}
			get
			{
				return var2StepEnable;
			}
		}

		/// <summary>
		/// Get or sets script for secondary sweep condition.
		/// </summary>
		[XmlElement("AutoAnalysisSetup.Var2StepScript")]
		public string Var2StepScript
		{
			get
			{
				return var2StepScript;
			}
			set
			{
				var2StepScript = value;
			}
		}


		/// <summary>
		/// Packs all properties into a package
		/// </summary>
		/// <param name="package">The package</param>
		public void Pack(IParameterPack package)
		{
			Pack(package, new AutoAnalysisTransportTraits());
		}

		/// <summary>
		/// Packs all properties into a package
		/// </summary>
		/// <param name="package">The package</param>
		/// <param name="prefix">The prefix string for event suffixes</param>
		public void Pack(IParameterPack package, string prefix)
		{
			Pack(package, new AutoAnalysisTransportTraits(prefix));
		}

		private void Pack(IParameterPack package, AutoAnalysisTransportTraits traits)
		{
			package.AddParameter(traits.InterpolationTraits, 0, interpolation);
			package.AddParameter(traits.Var2StepCountTraits, 0, var2StepCount);
			// Null is sent as an empty string; Unpack turns an empty string back into null.
			if (var2StepScript != null)
			{
				package.AddParameter(traits.Var2StepScriptTraits, 0, var2StepScript);
			}
			else
			{
				package.AddParameter(traits.Var2StepScriptTraits, 0, string.Empty);
			}
				
			line1.Pack(package, traits.Line1Traits);
			line2.Pack(package, traits.Line2Traits);
			marker.Pack(package, traits.MarkerTraits);
			
		}

		/// <summary>
		/// Unpacks all property values from a package
		/// </summary>
		/// <param name="package">The input package</param>
		public void Unpack(IParameterPack package)
		{
			Unpack(package, new AutoAnalysisTransportTraits());
		}

		/// <summary>
		/// Unpacks all property values from a package
		/// </summary>
		/// <param name="package">The input package</param>
		/// <param name="prefix">The prefix string for event suffixes</param>
		public void Unpack(IParameterPack package, string prefix)
		{
			Unpack(package, new AutoAnalysisTransportTraits(prefix));
		}

		private void Unpack(IParameterPack package, AutoAnalysisTransportTraits traits)
		{
			if (null == package)
			{
				throw new ArgumentNullException();
			}

			// A parameter missing from the package leaves the current value unchanged.
			Parameter param = package.Parameters[traits.InterpolationTraits];
			if (null != param)
			{
				Boolean value = false;
				param.GetValue(ref value);
				interpolation = value;
			}
			param = null;

			param = package.Parameters[traits.Var2StepCountTraits];
			if (null != param)
			{
				Int32 value = 1;
				param.GetValue(ref value);
				var2StepCount = value;
			}
			param = null;

			param = package.Parameters[traits.Var2StepScriptTraits];
			if (null != param)
			{
				String value = string.Empty;
				param.GetValue(ref value);
				var2StepScript = (value == string.Empty ? null : value);
			}
			line1.Unpack(package, traits.Line1Traits);
			line2.Unpack(package, traits.Line2Traits);
			marker.Unpack(package, traits.MarkerTraits);
		}

		#endregion


		#region IIntervalSource メンバ

		/// <summary>
		/// Binds a analysis suite to this plugin.
		/// </summary>
		/// <param name="argSuite">The analysis suite</param>
		public void BindOutput(AnalysisSuite argSuite)
		{
			if (null == argSuite)
			{
				throw new ArgumentNullException();
			}
			this.suite = argSuite;
		}

		/// <summary>
		/// Gets the AnalysisSuite bound
		/// </summary>
		internal AnalysisSuite Suite
		{
			get
			{
				return this.suite;
			}
		}


		/// <summary>
		/// Applies this setup to analysis suite bound.
		/// </summary>
		/// <param name="signaling">true if this method signals operation termination to the suite.</param>
		/// <param name="cb">callback method that is invoked after completion of each auto analysis step.</param>
		/// <param name="args">An arbitrary object to pass cb parameter</param>
		public bool ApplyToSuite(bool signaling, AnalysisStepEndCallback cb, object args)
		{
			// Without a bound suite nothing is applied and false is returned.
			if (null == suite)
			{
				return false;
			}

			GraphAnalysisSetup ga = suite.Setup.Vector.Graph;
			GraphOperationSetup setup = ga.Operation;
			Int32 index = 0;	// assume to be Var2 = 1.
			Int32 stepCount = suite.Setup.Vector.Stream.DataSink.MaxStep;
			// Step numbers up to MaxStep + 1 are accepted: with MaxStep 2, Var2StepCount 3 passes
			// and 4 throws. This check runs before the graph checks, so an out-of-range step
			// throws even when the graph is disabled.
			if (var2StepCount > stepCount + 1)
			{
				throw new AutoAnalysisDataNotFoundException();
			}

			// The Var2 step starts at (Var2StepCount - 1) * PartitionSize, so step 3 with a
			// partition size of 101 starts at index 202. A count of 0 or less falls back to 0.
			Int32 partitionSize = suite.Setup.Vector.Stream.PartitionSize;

			// Var2-Step index
			index = (var2StepCount > 0 ? ((var2StepCount - 1) * partitionSize) : 0);

			// With no enabled graph or no active Y axis, nothing is applied and no completion
			// signal is sent.
			if (!ga.Enabled || ga.ActiveYAxisIndex < 0)
			{
				return false;
			}

			// apply interpolation settings
			if (line1.Enabled || line2.Enabled || marker.Enabled)
			{
				// The graph's interpolation flag is left as it is when nothing is enabled.
				setup.Marker.Interpolation = interpolation;
			}

			// Line 1
			if (line1.Enabled)
			{
				line1.Apply(setup.Lines[0], suite, interpolation, index);
				// The callback runs once for each applied line; the marker step has none.
				if (null != cb) cb(args);
			}

			// Line 2
			if (line2.Enabled)
			{
				line2.Apply(setup.Lines[1], suite, interpolation, index);
				if (null != cb) cb(args);
			}

			// Marker
			if (marker.Enabled)
			{
				marker.Apply(suite, interpolation, index);
			}
			else
			{
				// A disabled marker is actively removed from the suite rather than left as it was.
				marker.Disable(suite);
			}

			// Line activation
			if (line1.Enabled)
			{
				setup.ActivateLine(setup.Lines[0]);
			}
			else if (line2.Enabled)
			{
				setup.ActivateLine(setup.Lines[1]);
			}

			// Notify suite of operation completion.
			if (signaling)
			{
				// Unlike Signal, this does not clear the suite's display exception.
				suite.OnAutoAnalysisCompleted();
			}
			return true;
		}

		/// <summary>
		/// Notifies operation completion to the suite.
		/// </summary>
		public bool Signal()
		{
			if (null == suite)
			{
				return false;
			}

			this.suite.ClearDisplayException();
			this.suite.OnAutoAnalysisCompleted();
			return true;
		}

		#endregion


		/// <summary>
		/// Overridden to declare that this instance has been changed.
		/// </summary>
		protected override void OnSave()
		{
			this.SetProperty(ModuleProperties.Dirty);
			base.OnSave();
		}
	}
}
