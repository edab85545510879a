using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Nls;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.Program;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Transport;

using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Provides the model object of the Auto Analysis plugin.
	/// </summary>
	[XmlRoot("AutoAnalysisPlugin", Namespace = "Agilent.B1500.Test.Methods")]
	[Guid("250D26EB-E1AE-4c87-B3D5-66B069963FEA")]
	[FunctionModule(typeof(AnalysisCodeModule), typeof(AnalysisDataModule), typeof(PrivateProfile), ModificationControl = false)]
	public class AutoAnalysisPlugin : FunctionModule, IAutoAnalysisPlugin, IPluginExecutable, IPlugin, ICloneable
	{
		private const string PLUGIN_NAME = "Auto Analysis";
		/// <summary>
		/// This is the maximum wait for a suite operation in Preprocess and Postprocess: 300 s,
		/// five minutes.
		/// </summary>
		private const int WAIT_TIMEOUT_SEC = 300;


		private AutoAnalysisSetup.Binding setup;


		/// <summary>
		/// Constructs this class with default parameters.
		/// </summary>
		public AutoAnalysisPlugin()
			: this(new AutoAnalysisSetup())
		{
		}

		/// <summary>
		/// Constructs this class with parameter objects.
		/// </summary>
		/// <param name="setup">setup model</param>
		public AutoAnalysisPlugin(AutoAnalysisSetup setup)
		{
			Throw.ForNull(setup);

			this.setup = new AutoAnalysisSetup.Binding(setup);
		}

		/// <summary>
		/// Does a copy constructor
		/// </summary>
		/// <param name="org">The original object</param>
		protected AutoAnalysisPlugin(AutoAnalysisPlugin org)
		{
			// The bound setup is cloned so the copy does not share it with the original.
			this.setup = new AutoAnalysisSetup.Binding((AutoAnalysisSetup)org.setup.Bound.Clone());
		}

		#region Matadatas: IExecutablePlugin

		/// <summary>
		/// Sets or Gets callback delefate for retrieving external pool.
		/// </summary>
		/// <param name="callback">callback delegate.</param>
		public void SetGetExternalScriptObjectPoolCallBack(GetExternalScriptObjectPoolCallBack callback)
		{
		}

		/// <summary>
		/// Aborts any ongoing execution applied to this plugin.
		/// </summary>
		public void Abort()
		{
		}

		/// <summary>
		/// Runs executable body provided by this plugin.
		/// </summary>
		public void Run()
		{
			// This check is required because CreateInnerPool reads the suite's data sets. The pool
			// built here becomes the parent pool of the run.
			if (null == setup.Bound || null == setup.Bound.Suite)
			{
				return;
			}
			IdentifiableScriptObjectPool pool = CreateInnerPool();
			this.Run(pool);
		}

		/// <summary>
		/// Runs executable body provided by this plugin applying specified object pool as a parent object.
		/// </summary>
		/// <param name="scriptPool">parent object pool</param>
		public void Run(IdentifiableScriptObjectPool scriptPool)
		{
			this.Run(scriptPool, true);
		}

		/// <summary>
		/// Runs executable body provided by this plugin applying specified object pool as a parent object 
		/// with specified signaling mode.
		/// </summary>
		/// <param name="scriptPool">parent object pool</param>
		/// <param name="signaling">signaling mode</param>
		public void Run(IdentifiableScriptObjectPool scriptPool, bool signaling)
		{
			if (null == scriptPool || null == setup.Bound || null == setup.Bound.Suite)
			{
				return;
			}

			// Order matters: every expression is evaluated here before ApplyToSuite, because
			// applying reads only stored evaluated values. Point2 is evaluated only for Normal and
			// Regression lines, the two types whose Apply uses it.
			try
			{
				// Suite data goes into this pool. Its parent is the caller's pool, which receives
				// the readout constants at the end.
				IdentifiableScriptObjectPool innerPool = CreateInnerPool();	// a pool for internal use.
				innerPool.Parent = scriptPool;

				// Line settings
				foreach (AutoAnalysisLine line in new AutoAnalysisLine[] { setup.Bound.Line1, setup.Bound.Line2 })
				{
					if (line.Enabled)
					{
						if (line.Point1.Type.Equals(AutoAnalysisPointType.XY))
						{
							EvaluateXYCoordinate(line.Point1.XY, innerPool);
						}
						if (line.Point1.Type.Equals(AutoAnalysisPointType.Data))
						{
							EvaluateDataCondition(line.Point1.Data, innerPool);
						}

						if (line.Type.Equals(LineType.Normal) || line.Type.Equals(LineType.Regression))
						{
							if (line.Point2.Type.Equals(AutoAnalysisPointType.XY))
							{
								EvaluateXYCoordinate(line.Point2.XY, innerPool);
							}
							if (line.Point2.Type.Equals(AutoAnalysisPointType.Data))
							{
								EvaluateDataCondition(line.Point2.Data, innerPool);
							}
						}

						if (line.Type.Equals(LineType.Grad))
						{
							EvaluateGradient(line, innerPool);
						}
					}
				}

				// Marker setting
				if (setup.Bound.Marker.Enabled)
				{
					EvaluateDataCondition(setup.Bound.Marker.Data, innerPool);
				}


				// Get number of secondaty sweep update steps.
				if (setup.Bound.Var2StepScript != null)
				{
					ExpressionParser parser = new ExpressionParser();
					// The result goes through its text form and is truncated toward zero, so 3.7
					// gives 3 steps. Text that is not numeric throws FormatException, which the
					// catch below handles.
					double res = Double.Parse(parser.Parse(setup.Bound.Var2StepScript, innerPool).DoEvaluation().ToString());
					setup.Bound.Var2StepCount = (int)res;
				}

				// Apply this setup to the suite bound.
				setup.Bound.ApplyToSuite(signaling, new AutoAnalysisSetup.AnalysisStepEndCallback(cb), innerPool);

				// READOUT function
				AddReadoutFunctionToPool(innerPool.Parent);
			}
			catch (NlsException nce)
			{
				// The suite is marked as not operating before any exception leaves. NlsException
				// is wrapped as ProgramAbendException; everything else is rethrown unchanged.
				setup.Bound.Suite.Operating = false;
				throw new ProgramAbendException(nce);
			}
			catch (Exception)
			{
				setup.Bound.Suite.Operating = false;
				throw;
			}
		}

		/// <summary>
		/// This is passed to ApplyToSuite as the step-end callback, and o must be a script object
		/// pool or the cast throws. Readouts are refreshed in its parent, and the marker condition
		/// is re-evaluated in it.
		/// </summary>
		private void cb(object o)
		{
			AddReadoutFunctionToPool(((IdentifiableScriptObjectPool)o).Parent);

			if (setup.Bound.Marker.Enabled)
			{
				EvaluateDataCondition(setup.Bound.Marker.Data, (IdentifiableScriptObjectPool)o);
			}
		}


		/// <summary>
		/// Gets a string representing setting of this plugin.
		/// </summary>
		/// <returns>string representing this setting</returns>
		public string GetLineString()
		{
			return PLUGIN_NAME;
		}

		/// <summary>
		/// Copys this object
		/// </summary>
		/// <returns>The copy</returns>
		public object Clone()
		{
			return new AutoAnalysisPlugin(this);
		}

		/// <summary>
		/// Requires a bound suite. Vector data are wrapped as constants named by their descriptor,
		/// and scalar entries are added as they are.
		/// </summary>
		private IdentifiableScriptObjectPool CreateInnerPool()
		{
			IdentifiableScriptObjectPool result = new IdentifiableScriptObjectPool();

			NamedVectorSet vectorSet = setup.Bound.Suite.Setup.Vector.VectorDataSet;
			foreach (IDatumDescriptor desc in vectorSet.Descriptors)
			{
				result.Add(
					new Constant(desc.Name, (ScriptDataType)vectorSet[desc]));
			}

			NamedScalarSet scalarSet = setup.Bound.Suite.Setup.Scalar.ScalarDataSet;
			foreach (IDatumDescriptor desc in scalarSet.Descriptors)
			{
				result.Add(scalarSet[desc]);
			}

			return result;
		}

		private void EvaluateGradient(AutoAnalysisLine data, IdentifiableScriptObjectPool pool)
		{
			ExpressionParser parser = new ExpressionParser();
			// SetEvaluatedGradient reduces the raw result to a scalar, the first vector element,
			// or NaN.
			data.SetEvaluatedGradient(parser.Parse(data.GradientExpr, pool).DoEvaluation());
		}

		private void EvaluateDataCondition(AutoAnalysisPointByData data, IdentifiableScriptObjectPool pool)
		{
			ExpressionParser parser = new ExpressionParser();
			data.SetEvaluatedValue(parser.Parse(data.Value, pool).DoEvaluation());
			// The start condition is evaluated only when StartAt is set; otherwise its stored
			// value is untouched.
			if (data.StartAt)
			{
				data.SetEvaluatedStartAtValue(parser.Parse(data.StartAtValue, pool).DoEvaluation());
			}
		}

		private void EvaluateXYCoordinate(AutoAnalysisPointByXY data, IdentifiableScriptObjectPool pool)
		{
			ExpressionParser parser = new ExpressionParser();

			// Both expressions are parsed before either value is stored, so a failure in Y also
			// leaves X unchanged.
			object xRes = parser.Parse(data.X, pool).DoEvaluation();
			object yRes = parser.Parse(data.Y, pool).DoEvaluation();

			IQualifiedDouble xDataScaler = xRes as IQualifiedDouble;
			IQualifiedDouble yDataScaler = yRes as IQualifiedDouble;
			IQualifiedDoubleVectorCollection xDataVector = xRes as IQualifiedDoubleVectorCollection;
			IQualifiedDoubleVectorCollection yDataVector = yRes as IQualifiedDoubleVectorCollection;
			// This is the same reduction as SetEvaluatedGradient: the scalar value, else the first
			// element of the first vector, else NaN.
			double xValue = (xDataScaler != null ? xDataScaler.Value :
				(xDataVector != null && xDataVector.Dimension > 0 && xDataVector.Count > 0 ? xDataVector[0][0].Value : double.NaN));
			double yValue = (yDataScaler != null ? yDataScaler.Value :
				(yDataVector != null && yDataVector.Dimension > 0 && yDataVector.Count > 0 ? yDataVector[0][0].Value : double.NaN));

			data.SetEvaluatedXValue(xValue);
			data.SetEvaluatedYValue(yValue);
		}
		#endregion

		#region Matadatas: IAutoAnalysisSetup

		/// <summary>
		/// 設定の BindingObject
		/// </summary>
		[XmlIgnore]
		public AutoAnalysisSetup.Binding SetupBinding
		{
			set
			{
				// Null is rejected here, whereas SetupBindingIO ignores it and keeps the current
				// binding.
				if (null == value)
				{
					throw new ArgumentNullException();
				}
				this.setup = value;
			}
			get
			{
				return this.setup;
			}
		}

		/// <summary>
		/// 入出カ用の設定 BindingObject
		/// </summary>
		/// <remarks>XML シリアライズ用プロパティ.</remarks>
		[XmlElement("AutoAnalysisPlugin.Setup")]
		public AutoAnalysisSetup.Binding SetupBindingIO
		{
			get
			{
				return this.setup;
			}
			set
			{
				if (null != value)
				{
					this.setup = value;
				}
			}
		}

		/// <summary>
		/// Overridden to update loading-time effect
		/// </summary>
		protected override void OnSave()
		{
			// Marks the module dirty before the base save runs.
			this.SetProperty(ModuleProperties.Dirty);
			base.OnSave();
		}

		// For SCPI-object binding.
		[XmlIgnore]
		IAutoAnalysisSetup IAutoAnalysisPlugin.Setup
		{
			get
			{
				return this.GetBoundSetup();
			}
		}

		private AutoAnalysisSetup GetBoundSetup()
		{
			return this.setup.Bound;
		}


		#endregion

		#region Matadata: SuiteDependent
		/// <summary>
		/// Pre-processes the operation of the given analysis suite.
		/// </summary>
		/// <param name="suite">A target suite.</param>
		public void Preprocess(AnalysisSuite suite)
		{
			Throw.ForNull(suite);

			try
			{
				// Output is bound only if the suite finishes within the timeout. The display
				// exception is cleared on every path, including a timeout.
				if (suite.WaitForOperation(new TimeSpan(0, 0, WAIT_TIMEOUT_SEC)))
				{
					setup.Bound.BindOutput(suite);
				}
				else
				{
					throw new AnalysisOperationTimeoutException(WAIT_TIMEOUT_SEC);
				}
			}
			finally
			{
				suite.ClearDisplayException();
			}
		}

		/// <summary>
		/// Post-processes the operation of the given analysis suite.
		/// </summary>
		/// <param name="suite">A target analysis suite.</param>
		public void Postprocess(AnalysisSuite suite)
		{
			Throw.ForNull(suite);

			// The display exception check runs on both paths, before the timeout exception is
			// thrown.
			if (!suite.WaitForOperation(TimeSpan.FromSeconds(WAIT_TIMEOUT_SEC)))
			{
				suite.AssertDisplayException();
				throw new AnalysisOperationTimeoutException(WAIT_TIMEOUT_SEC);
			}
			suite.AssertDisplayException();
		}
		#endregion


		#region IMarshalable members
		/// <summary>
		/// Imports the package to its data.
		/// </summary>
		/// <param name="data">A package.</param>
		public void Import(PluginData data)
		{
			GenericSetup setup = data.GetData() as GenericSetup;

			// Data that is not a GenericSetup is ignored without error.
			if (null == setup)
			{
				return;
			}

			this.setup.Bound.Unpack(setup.CreateParameterPack());
		}

		/// <summary>
		/// Exports data to the package.
		/// </summary>
		/// <returns>A package.</returns>
		public PluginData Export()
		{
			// PLUGIN_NAME names both the setup and the package.
			GenericSetup setup = new GenericSetup(PLUGIN_NAME);

			this.setup.Bound.Pack(setup.CreateParameterPack());

			return new PluginData(PLUGIN_NAME, setup);
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Does nothing without a pool or a bound suite. An existing object with the same label is
		/// deleted first so that each readout is replaced, and an ArgumentException from the delete
		/// is ignored. If evaluation raises NlsException, the label is still defined, as NaN.
		/// </summary>
		private void AddReadoutFunctionToPool(IdentifiableScriptObjectPool pool)
		{
			if (null == pool || null == setup.Bound || null == setup.Bound.Suite) return;

			foreach (Function func in ReadoutFunctionProvider.CreateAllFunctionSet(setup.Bound.Suite))
			{
				IdentifiableScriptObject before = pool.QueryObject(func.Label);
				if (null != before)
				{
					try
					{
						pool.Delete(before);
					}
					catch (ArgumentException) { }
				}

				try
				{
					pool.Add(new Constant(func.Label, func.DoTypedEvaluation(null)));
				}
				catch (NlsException)
				{
					// A NAN vlaue will be added.
					pool.Add(new Constant(func.Label, new NumericType(double.NaN)));
				}
			}
		}
		#endregion
	}


	// This class is used to prepopulate plugins at designtime.
	/// <summary>
	/// Provides plugin provider for AutoAnalysis.
	/// </summary>
	[Guid("0B80454E-AADE-43d1-9E1B-BDBE8A436E91")]
	[FunctionModule(typeof(AnalysisCodeModule), typeof(AnalysisDataModule), typeof(PrivateProfile), ModificationControl = false)]
	[XmlRoot("AutoAnalysisPluginProvider", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class AutoAnalysisPluginProvider : FunctionModule, IPluginProvider
	{
		private const string NAME = "Auto Analysis";
		private const string CATEGORY = "Data Analysis";
		/// <summary>
		/// Loaded once from the embedded resource beside AutoAnalysisSetup. Every Icon call wraps
		/// the same image.
		/// </summary>
		private static readonly Image icon;

		static AutoAnalysisPluginProvider()
		{
			AutoAnalysisPluginProvider.icon = new Bitmap(typeof(AutoAnalysisSetup), "AutoAnalysisSetup.bmp");
		}

		/// <summary>
		/// Constructs the instance.
		/// </summary>
		public AutoAnalysisPluginProvider() : base()
		{
		}

		/// <summary>
		/// Gets the plugin provider type of the specified plugin.
		/// </summary>
		/// <param name="argPlugin">The plugin to be identified.</param>
		/// <returns><c>true</c>, if the specified plugin could provide the plugin provided by this provider.</returns>
		public bool IsPluginProvider(IPlugin argPlugin)
		{
			// True for any AutoAnalysisPlugin, subclasses included; null gives false.
			AutoAnalysisPlugin plugin = argPlugin as AutoAnalysisPlugin;

			return (plugin != null);
		}

		/// <summary>
		/// Gets the name of the provider.
		/// </summary>
		public string Name
		{
			get
			{
				return NAME;
			}
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		[XmlIgnore]
		public RasterImageBearer Icon
		{
			get
			{
				return new RasterImageBearer(icon);
			}
		}

		/// <summary>
		/// Gets the keyword.
		/// </summary>
		public string Keyword
		{
			get
			{
				return NAME;
			}
		}

		/// <summary>
		/// Creates an instance of the plugin.
		/// </summary>
		/// <returns>An instance of the plugin.</returns>
		public IPlugin CreatePlugin()
		{
			return new AutoAnalysisPlugin(new AutoAnalysisSetup());
		}
	}
}
