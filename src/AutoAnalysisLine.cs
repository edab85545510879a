/*
 * Holds one automatic analysis line's settings, stores them through XML serialization and a
 * parameter package, and applies them to a live analysis line. Apply reads the target Y axis from
 * the suite's graph setup. Depending on the line type, it then places the cursors through the two
 * endpoint objects, sets a gradient, or moves the graph's analysis marker, and only after that
 * generates and enables the line. Fix and the gradient expression are kept as strings and resolved
 * on first read by GetFix and GetGradientExpr. Whether a numeric gradient was set through Gradient
 * decides their defaults.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Most settings come in pairs: a typed property marked XmlIgnore for code, and an IO twin with
	/// an XmlElement name that the serializer reads and writes.
	/// </summary>
	[XmlRoot("AutoAnalysisLine", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class AutoAnalysisLine : AutoMarshalByRefObject, IAutoAnalysisLine, ICloneable
	{
		#region Properties

		private bool _enabled;
		[XmlElement("AutoAnalysisLine.Enabled")]
		public bool Enabled { get { return _enabled; } set { _enabled = value; } }

		private LineType _type;
		[XmlIgnore]
		public LineType Type { get { return _type; } set { _type = value; } }

		/// <summary>
		/// The line type is serialized as the enum's integer value.
		/// </summary>
		[XmlElement("AutoAnalysisLine.Type")]
		public int TypeIO { get { return (int)_type; } set { _type = (LineType)value; } }

		/// <summary>
		/// Holds "True" or "False" as produced by bool.ToString. An empty string means the value is
		/// undecided, and GetFix resolves it on the next read.
		/// </summary>
		private string _fix;
		[XmlIgnore]
		public bool Fix
		{
			get
			{
				return GetFix();
			}
			set
			{
				SetFix(value);
			}
		}

		/// <summary>
		/// The getter goes through GetFix, so serialization always writes a resolved value. The
		/// setter stores the raw text, which GetFix parses later.
		/// </summary>
		[XmlElement("AutoAnalysisLine.Fix")]
		public string FixIO { get { return GetFix().ToString(); } set { _fix = value; } }

		private int _targetYAxisIndex;
		[XmlIgnore]
		public int TargetYAxis { get { return _targetYAxisIndex; } set { if (value < 0) { throw new ArgumentOutOfRangeException(); } _targetYAxisIndex = value; } }

		[XmlElement("AutoAnalysisLine.TargetYAxis")]
		public int TargetYAxisIO { get { return _targetYAxisIndex; } set { _targetYAxisIndex = value; } }

		private AutoAnalysisLinePoint _point1;
		[XmlIgnore]
		IAutoAnalysisLinePoint IAutoAnalysisLine.Point1 { get { return _point1; } }

		[XmlIgnore]
		public AutoAnalysisLinePoint Point1 { get { return _point1; } }

		/// <summary>
		/// Both accessors copy the point, so the serializer never shares an instance with this
		/// line.
		/// </summary>
		[XmlElement("AutoAnalysisLine.Point1")]
		public AutoAnalysisLinePoint Point1IO { get { return (AutoAnalysisLinePoint)_point1.Clone(); } set { _point1 = (AutoAnalysisLinePoint)value.Clone(); } }

		private AutoAnalysisLinePoint _point2;
		[XmlIgnore]
		IAutoAnalysisLinePoint IAutoAnalysisLine.Point2 { get { return _point2; } }

		[XmlIgnore]
		public AutoAnalysisLinePoint Point2 { get { return _point2; } }

		[XmlElement("AutoAnalysisLine.Point2")]
		public AutoAnalysisLinePoint Point2IO { get { return (AutoAnalysisLinePoint)_point2.Clone(); } set { _point2 = (AutoAnalysisLinePoint)value.Clone(); } }

		/// <summary>
		/// The expression text is kept apart from its numeric result, which only
		/// SetEvaluatedGradient changes.
		/// </summary>
		private string _gradientExpr;
		private double _evaluatedGradient;

		private string _recalledNumericGradient; // recalled from an old B1506A version(NSC100063523-01-01)

		[XmlElement("AutoAnalysisLine.Gradient")]
		public double Gradient
		{
			get { return _evaluatedGradient; }
			// Setting Gradient leaves the evaluated value unchanged. It stores text that
			// GetGradientExpr falls back to and that the Fix defaults check.
			set { _recalledNumericGradient = value.ToString(); }
		}

		[XmlIgnore]
		public string GradientExpr
		{
			get
			{
				return GetGradientExpr();
			}
			set
			{
				_gradientExpr = value;
			}
		}

		[XmlElement("AutoAnalysisLine.GradientExpr")]
		public string GradientExprIO
		{
			get
			{
				return GetGradientExpr();
			}
			set
			{
				_gradientExpr = value;
			}
		}

		/// <summary>
		/// When no expression is set, falls back first to the text stored through Gradient, then to
		/// the evaluated gradient's text, and caches the result. A fresh instance therefore yields
		/// "0" and keeps it.
		/// </summary>
		private string GetGradientExpr()
		{
			if (_gradientExpr == null)
			{
				if (_recalledNumericGradient != null)
				{
					_gradientExpr = _recalledNumericGradient;
				}
				else
				{
					_gradientExpr = _evaluatedGradient.ToString();
				}
			}
			return _gradientExpr;
		}

		/// <summary>
		/// An empty _fix becomes "True" when nothing was set through Gradient, or "False" when
		/// something was. Text that Boolean.Parse rejects, such as "yes" or null, is overwritten
		/// with "True" and true is returned.
		/// </summary>
		private bool GetFix()
		{
			if (IsThisNewInstance())
			{
				_fix = true.ToString();
			}
			else if (IsThisNewInstanceRecalledFromTheVersionWithoutFix())
			{
				_fix = false.ToString();
			}
			bool result = true;
			try
			{
				result = Boolean.Parse(_fix);
			}
			catch
			{
				_fix = result.ToString();
			}
			return result;
		}

		private void SetFix(bool value)
		{
			_fix = value.ToString();
		}

		private bool IsThisNewInstance()
		{
			// True only while _fix is still the constructor's empty string and Gradient was never
			// set.
			return _fix == string.Empty && _recalledNumericGradient == null;
		}

		private bool IsThisNewInstanceRecalledFromTheVersionWithoutFix()
		{
			return _fix == string.Empty && _recalledNumericGradient != null;
		}

		/// <summary>
		/// Internal method. Sets the given object as the evaluated gradient. Note that the input is evaluated within AutoAnalysisTest before it's given here.
		/// </summary>
		/// <param name="value">Unique gradient value</param>
		public void SetEvaluatedGradient(object value)
		{
			Throw.ForNull(value);
			IQualifiedDouble scalarInput = value as IQualifiedDouble;
			IQualifiedDoubleVectorCollection vectorInput = value as IQualifiedDoubleVectorCollection;

			// Takes a scalar's value, or the first element of the first vector. A collection with
			// zero dimension or zero count, or any other type, stores NaN.
			if (scalarInput != null)
			{
				_evaluatedGradient = scalarInput.Value;
			}
			else if (vectorInput != null && vectorInput.Dimension > 0 && ((ICollection)vectorInput).Count > 0)
			{
				_evaluatedGradient = vectorInput[0][0].Value;
			}
			else
			{
				_evaluatedGradient = Double.NaN;
			}
		}

		#endregion

		#region constructor
		/// <summary>
		/// Initializes a new instance of the AutoAnalysisLine class.
		/// </summary>
		public AutoAnalysisLine()
		{
			_enabled = false;
			_type = LineType.Normal;
			_fix = string.Empty;
			_targetYAxisIndex = 0;
			_point1 = new AutoAnalysisLinePoint();
			_point2 = new AutoAnalysisLinePoint();
			_gradientExpr = null;
			_evaluatedGradient = 0.0;
			_recalledNumericGradient = null;
		}

		/// <summary>
		/// The points are deep-copied so the clone can be edited independently. The remaining
		/// fields are values or strings.
		/// </summary>
		protected AutoAnalysisLine(AutoAnalysisLine org)
		{
			_enabled = org._enabled;
			_type = org._type;
			_fix = org._fix;
			_targetYAxisIndex = org._targetYAxisIndex;
			_point1 = (AutoAnalysisLinePoint)org._point1.Clone();
			_point2 = (AutoAnalysisLinePoint)org._point2.Clone();
			_gradientExpr = org._gradientExpr;
			_evaluatedGradient = org._evaluatedGradient;
			_recalledNumericGradient = org._recalledNumericGradient;
		}
		#endregion

		#region object members
		public object Clone()
		{
			return new AutoAnalysisLine(this);
		}
		#endregion

		#region public members
		internal void Apply(AnalysisLine line, AnalysisSuite suite, bool interpolation, int analysisStartStep)
		{
			// A disabled setting, a null line or a null suite leaves the line untouched without
			// raising an error.
			if (!Enabled || line == null || suite == null)
			{
				return;
			}
			GraphAnalysisSetup setup = suite.Setup.Vector.Graph;
			if (TargetYAxis < 0 || TargetYAxis >= setup.YAxes.Count)
			{
				return;
			}
			try
			{
				IAxisSetup axis = setup.YAxes[TargetYAxis];
				// The line is disabled and unfixed before any change. If a step fails, it stays
				// disabled. An EmptyDataException is swallowed, while other exceptions propagate.
				line.Enabled = false;
				line.Active = false;
				line.Fix = false;
				line.LineYAxisIndex = TargetYAxis;
				switch (Type)
				{
					case LineType.Normal:
						_point1.Apply(line.Cursor1, suite, axis, interpolation, analysisStartStep);
						_point2.Apply(line.Cursor2, suite, axis, interpolation, analysisStartStep);
						break;
					case LineType.Grad:
						_point1.Apply(line.Cursor1, suite, axis, interpolation, analysisStartStep);
						// Uses the value last passed to SetEvaluatedGradient, or 0.0 if it was
						// never called.
						line.SetGradient(_evaluatedGradient);
						break;
					// Places no cursor. Point1's data search moves the marker instead. For
					// example, index 25.5 with partition size 10 gives CurrentIndex 5.5 and
					// CurrentStep 2.
					case LineType.TangentLine:
						AnalysisMarker marker = setup.Operation.Marker;
						double index;
						double partitionSize = suite.Setup.Vector.Stream.PartitionSize;
						_point1.Data.Analyze(suite, interpolation, analysisStartStep, out index);
						if (index < 0)
						{
							throw new AutoAnalysisDataNotFoundException();
						}
						marker.Enabled = true;
						marker.CurrentIndex = index % partitionSize;
						marker.CurrentStep = (int)(index / partitionSize);
						break;
					case LineType.Regression:
						_point1.Apply(line.Cursor1, suite, axis, interpolation, analysisStartStep);
						_point2.Apply(line.Cursor2, suite, axis, interpolation, analysisStartStep);
						AnalysisMarker marker2 = setup.Operation.Marker;
						int partitionSize2 = suite.Setup.Vector.Stream.PartitionSize;
						marker2.Enabled = true;
						// Integer division places the marker at the analysis start: a start of 23
						// with partition size 10 gives CurrentIndex 3 and CurrentStep 2.
						marker2.CurrentIndex = analysisStartStep % partitionSize2;
						marker2.CurrentStep = analysisStartStep / partitionSize2;
						break;
				}
				// Generation runs only after cursors, gradient or marker are set. The line is
				// enabled last.
				line.Generate(Type);
				line.Type = Type;
				line.Fix = GetFix();
				line.Enabled = true;
			}
			catch (EmptyDataException)
			{
			}
		}

		/// <summary>
		/// Writes the resolved Fix and gradient expression rather than the raw fields. Each point
		/// packs itself under its own trait set.
		/// </summary>
		public void Pack(IParameterPack package, AutoAnalysisTransportTraits.ILine traits)
		{
			package.AddParameter(traits.Enabled, 0, Enabled);
			package.AddParameter(traits.Type, 0, (int)Type);
			package.AddParameter(traits.Fix, 0, GetFix().ToString());
			package.AddParameter(traits.YAxis, 0, TargetYAxis);
			_point1.Pack(package, traits.Point1);
			_point2.Pack(package, traits.Point2);
			package.AddParameter(traits.GradientExpr, 0, GetGradientExpr());
		}

		/// <summary>
		/// Each parameter is optional, and a missing one keeps the current value. Fix is the
		/// exception: when it is absent, it is set to "False".
		/// </summary>
		public void Unpack(IParameterPack package, AutoAnalysisTransportTraits.ILine traits)
		{
			Parameter p;

			p = package.Parameters[traits.Enabled];
			if (p != null) { bool value = false; p.GetValue(ref value); Enabled = value; }

			p = package.Parameters[traits.Fix];
			if (p != null) { string value = string.Empty; p.GetValue(ref value); _fix = value; }
			else { _fix = false.ToString(); }// reads shorter version package cast from B1500 and the models released priorly to UC 2.6

			p = package.Parameters[traits.Type];
			if (p != null) { int value = (int)LineType.Normal; p.GetValue(ref value); Type = (LineType)value; }

			p = package.Parameters[traits.YAxis];
			if (p != null) { int value = 0; p.GetValue(ref value); _targetYAxisIndex = value; }

			// trial to unpack the gradient of the old recipe
			p = package.Parameters[traits.Gradient];
			// A numeric gradient parameter is turned into expression text. If a GradientExpr
			// parameter is also present, it overrides this text because it is read next.
			if (p != null) { double value = 0.0; p.GetValue(ref value); _gradientExpr = value.ToString(); } // NSC100063523-01-01

			p = package.Parameters[traits.GradientExpr];
			if (p != null) { string value = string.Empty; p.GetValue(ref value); _gradientExpr = value; }

			// Point parameters are read last, each under its own trait set.
			_point1.Unpack(package, traits.Point1);
			_point2.Unpack(package, traits.Point2);
		}
		#endregion
	}
}
