/*
 * Builds the dot-separated key strings that name the settings of an auto-analysis setup: two
 * lines, each with two points, plus a marker and three top-level values. Each object prepends its
 * parent's scope and its own segment, so every key reads as a path such as "A.Line1.Point1.XY.X"
 * for prefix "A". All scopes are computed once in the constructors and then only read. Callers
 * reach the keys through the ILine, IPoint, IXYCoordinate, IDataCondition and IMarker interfaces,
 * because the key properties on the classes are explicit interface implementations.
 */
using System;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// AutoAnalysisTransportTraits class
	/// </summary>
	public class AutoAnalysisTransportTraits
	{
		/// <summary>
		/// Joins every scope segment to the next; each scope string built below ends with this
		/// delimiter, so appending a bare name yields a complete key.
		/// </summary>
		private const string ScopeDelimiter = @".";

		private readonly string scope = "";
		public AutoAnalysisTransportTraits() : this(string.Empty) { }
		/// <summary>
		/// The prefix must not be null, since its Length is read; the scope is computed before the
		/// three children are built because each one takes it as its parent scope.
		/// </summary>
		public AutoAnalysisTransportTraits(string prefix)
		{
			// The delimiter is added only for a non-empty prefix, so prefix "A" gives "A." while
			// an empty prefix gives "" and keys start directly with "Line1." rather than with a
			// stray ".".
			this.scope = prefix.Length > 0 ? prefix + AutoAnalysisTransportTraits.ScopeDelimiter : string.Empty;
			this.line1 = new Line1(this.scope);
			this.line2 = new Line2(this.scope);
			this.marker = new Marker(this.scope);
		}

		/// <summary>
		/// Each property returns a full key, scope plus name, not a setting value.
		/// </summary>
		public interface ILine
		{
			string Enabled { get; }
			string Type { get; }
			string Fix { get; }
			string YAxis { get; }
			string Gradient { get; }
			string GradientExpr { get; }
			IPoint Point1 { get; }
			IPoint Point2 { get; }
		}
		public interface IMarker
		{
			string Enabled { get; }
			IDataCondition Data { get; }
		}
		public interface IPoint
		{
			string Type { get; }
			IXYCoordinate XY { get; }
			IDataCondition Data { get; }
		}
		public interface IXYCoordinate
		{
			string X { get; }
			string Y { get; }
		}
		public interface IDataCondition
		{
			string Var { get; }
			string Condition { get; }
			string Start { get; }
			string StartVar { get; }
			string StartCondition { get; }
		}

		/// <summary>
		/// Holds the bare key names as constants and turns them into full keys by prepending the
		/// Scope supplied by Line1 or Line2; the subclasses also supply the two points.
		/// </summary>
		public abstract class Line : ILine
		{
			public const string Enabled = @"Enabled";
			public const string Type = @"Type";
			public const string Fix = @"Fix";
			public const string YAxis = @"YAxis";
			public const string Gradient = "Gradient";
			public const string GradientExpr = "GradientExpr";
			protected abstract string Scope { get; }
			/// <summary>
			/// Inside these explicit implementations the simple name Enabled resolves to the
			/// constant, since explicit interface members cannot be reached by simple name, so the
			/// result is scope plus "Enabled".
			/// </summary>
			string ILine.Enabled { get { return this.Scope + Enabled; } }
			string ILine.Type { get { return this.Scope + Type; } }
			string ILine.Fix { get { return this.Scope + Fix; } }
			string ILine.YAxis { get { return this.Scope + YAxis; } }
			string ILine.Gradient { get { return this.Scope + Gradient; } }
			string ILine.GradientExpr { get { return this.Scope + GradientExpr; } }
			IPoint ILine.Point1 { get { return this.GetPoint1(); } }
			IPoint ILine.Point2 { get { return this.GetPoint2(); } }

			protected Line() { }
			protected abstract IPoint GetPoint1();
			protected abstract IPoint GetPoint2();
		}
		/// <summary>
		/// Thisname is the segment the concrete subclasses append to their parent scope; X and Y
		/// are then appended to that scope.
		/// </summary>
		private abstract class XYCoordinate : IXYCoordinate
		{
			protected abstract string Scope { get; }
			public const string Thisname = "XY";
			public const string X = "X";
			public const string Y = "Y";
			string IXYCoordinate.X { get { return this.Scope + X; } }
			string IXYCoordinate.Y { get { return this.Scope + Y; } }
			protected XYCoordinate() { }
		}
		/// <summary>
		/// Same scheme as XYCoordinate with the segment "Data", giving five keys under each point
		/// or the marker.
		/// </summary>
		private abstract class DataCondition : IDataCondition
		{
			protected abstract string Scope { get; }
			public const string Thisname = "Data";
			public const string Var = "Var";
			public const string Condition = "Condition";
			public const string Start = "Start";
			public const string StartVar = "StartVar";
			public const string StartCondition = "StartCondition";
			string IDataCondition.Var { get { return this.Scope + Var; } }
			string IDataCondition.Condition { get { return this.Scope + Condition; } }
			string IDataCondition.Start { get { return this.Scope + Start; } }
			string IDataCondition.StartVar { get { return this.Scope + StartVar; } }
			string IDataCondition.StartCondition { get { return this.Scope + StartCondition; } }
			protected DataCondition() { }
		}
		/// <summary>
		/// Type is built from the scope here, while XY and Data stay public abstract so each
		/// concrete point returns its own child objects.
		/// </summary>
		private abstract class Point : IPoint
		{
			public const string Type = "Type";
			protected abstract string Scope { get; }
			string IPoint.Type { get { return this.Scope + Type; } }
			public abstract IXYCoordinate XY { get; }
			public abstract IDataCondition Data { get; }
			protected Point() { }
		}
		/// <summary>
		/// Trace for prefix "A": the scope is "A.Line1.", Point1's scope "A.Line1.Point1.", and its
		/// data Var key "A.Line1.Point1.Data.Var".
		/// </summary>
		public class Line1 : Line
		{
			private readonly string scope;
			private readonly Point1 point1;
			private readonly Point2 point2;
			/// <summary>
			/// The scope must be assigned before the points are created, because each point builds
			/// its own scope from this.scope.
			/// </summary>
			public Line1(string parentScope)
			{
				this.scope = parentScope + "Line1" + ScopeDelimiter;
				this.point1 = new AutoAnalysisTransportTraits.Line1.Point1(this.scope);
				this.point2 = new AutoAnalysisTransportTraits.Line1.Point2(this.scope);
			}
			protected override string Scope { get { return this.scope; } }
			protected override AutoAnalysisTransportTraits.IPoint GetPoint1() { return this.point1; }
			protected override AutoAnalysisTransportTraits.IPoint GetPoint2() { return this.point2; }
			/// <summary>
			/// Within this class the nested XYCoordinate and DataCondition types hide the outer
			/// ones of the same names, so the fields below hold the nested types.
			/// </summary>
			private class Point1 : Point, IPoint
			{
				private readonly string scope;
				private readonly XYCoordinate xy;
				private readonly DataCondition data;
				public Point1(string parentScope)
				{
					this.scope = parentScope + "Point1" + ScopeDelimiter;
					this.xy = new AutoAnalysisTransportTraits.Line1.Point1.XYCoordinate(this.scope);
					this.data = new AutoAnalysisTransportTraits.Line1.Point1.DataCondition(this.scope);
				}
				protected override string Scope { get { return this.scope; } }
				public override IXYCoordinate XY { get { return this.xy; } }
				public override IDataCondition Data { get { return this.data; } }
				/// <summary>
				/// Because this class hides the outer XYCoordinate, its base has to be named fully
				/// qualified.
				/// </summary>
				private class XYCoordinate : AutoAnalysisTransportTraits.XYCoordinate
				{
					private readonly string scope;
					public XYCoordinate(string parentScope)
					{
						// For parent scope "A.Line1.Point1." this gives "A.Line1.Point1.XY.", so
						// the Y key is "A.Line1.Point1.XY.Y".
						this.scope = parentScope + AutoAnalysisTransportTraits.XYCoordinate.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
				private class DataCondition : AutoAnalysisTransportTraits.DataCondition
				{
					private readonly string scope;
					public DataCondition(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.DataCondition.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
			}
			/// <summary>
			/// Mirrors Point1; only the segment "Point2" differs, so its keys never collide with
			/// Point1's.
			/// </summary>
			private class Point2 : Point, IPoint
			{
				private readonly string scope;
				private readonly XYCoordinate xy;
				private readonly DataCondition data;
				public Point2(string parentScope)
				{
					this.scope = parentScope + "Point2" + ScopeDelimiter;
					this.xy = new AutoAnalysisTransportTraits.Line1.Point2.XYCoordinate(this.scope);
					this.data = new AutoAnalysisTransportTraits.Line1.Point2.DataCondition(this.scope);
				}
				protected override string Scope { get { return this.scope; } }
				public override IXYCoordinate XY { get { return this.xy; } }
				public override IDataCondition Data { get { return this.data; } }
				private class XYCoordinate : AutoAnalysisTransportTraits.XYCoordinate
				{
					private readonly string scope;
					public XYCoordinate(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.XYCoordinate.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
				private class DataCondition : AutoAnalysisTransportTraits.DataCondition
				{
					private readonly string scope;
					public DataCondition(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.DataCondition.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
			}
		}
		/// <summary>
		/// Mirrors Line1 with the segment "Line2", giving keys such as "A.Line2.Point2.XY.X".
		/// </summary>
		public class Line2 : Line
		{
			private readonly string scope;
			private readonly Point1 point1;
			private readonly Point2 point2;
			public Line2(string parentScope)
			{
				this.scope = parentScope + "Line2" + ScopeDelimiter;
				this.point1 = new AutoAnalysisTransportTraits.Line2.Point1(this.scope);
				this.point2 = new AutoAnalysisTransportTraits.Line2.Point2(this.scope);
			}
			protected override string Scope { get { return this.scope; } }
			protected override AutoAnalysisTransportTraits.IPoint GetPoint1() { return this.point1; }
			protected override AutoAnalysisTransportTraits.IPoint GetPoint2() { return this.point2; }
			private class Point1 : Point, IPoint
			{
				private readonly string scope;
				private readonly XYCoordinate xy;
				private readonly DataCondition data;
				public Point1(string parentScope)
				{
					this.scope = parentScope + "Point1" + ScopeDelimiter;
					this.xy = new AutoAnalysisTransportTraits.Line2.Point1.XYCoordinate(this.scope);
					this.data = new AutoAnalysisTransportTraits.Line2.Point1.DataCondition(this.scope);
				}
				protected override string Scope { get { return this.scope; } }
				public override IXYCoordinate XY { get { return this.xy; } }
				public override IDataCondition Data { get { return this.data; } }
				private class XYCoordinate : AutoAnalysisTransportTraits.XYCoordinate
				{
					private readonly string scope;
					public XYCoordinate(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.XYCoordinate.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
				private class DataCondition : AutoAnalysisTransportTraits.DataCondition
				{
					private readonly string scope;
					public DataCondition(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.DataCondition.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
			}
			private class Point2 : Point, IPoint
			{
				private readonly string scope;
				private readonly XYCoordinate xy;
				private readonly DataCondition data;
				public Point2(string parentScope)
				{
					this.scope = parentScope + "Point2" + ScopeDelimiter;
					this.xy = new AutoAnalysisTransportTraits.Line2.Point2.XYCoordinate(this.scope);
					this.data = new AutoAnalysisTransportTraits.Line2.Point2.DataCondition(this.scope);
				}
				protected override string Scope { get { return this.scope; } }
				public override IXYCoordinate XY { get { return this.xy; } }
				public override IDataCondition Data { get { return this.data; } }
				private class XYCoordinate : AutoAnalysisTransportTraits.XYCoordinate
				{
					private readonly string scope;
					public XYCoordinate(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.XYCoordinate.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
				private class DataCondition : AutoAnalysisTransportTraits.DataCondition
				{
					private readonly string scope;
					public DataCondition(string parentScope)
					{
						this.scope = parentScope + AutoAnalysisTransportTraits.DataCondition.Thisname + ScopeDelimiter;
					}
					protected override string Scope { get { return this.scope; } }
				}
			}
		}

		/// <summary>
		/// Implements IMarker directly with no abstract base; it has only an Enabled key and a data
		/// condition, for example "A.Marker.Enabled" and "A.Marker.Data.Start".
		/// </summary>
		public class Marker : IMarker
		{
			public const string Enabled = @"Enabled";
			private readonly string scope;
			private readonly DataCondition data;
			public Marker(string parentScope)
			{
				// The scope is set first because the data condition is built from it.
				this.scope = parentScope + "Marker" + ScopeDelimiter;
				this.data = new AutoAnalysisTransportTraits.Marker.DataCondition(this.scope);
			}
			private string Scope { get { return this.scope; } }
			string IMarker.Enabled { get { return this.Scope + Enabled; } }
			IDataCondition IMarker.Data { get { return this.data; } }
			private class DataCondition : AutoAnalysisTransportTraits.DataCondition
			{
				private readonly string scope;
				public DataCondition(string parentScope)
				{
					this.scope = parentScope + AutoAnalysisTransportTraits.DataCondition.Thisname + ScopeDelimiter;
				}
				protected override string Scope { get { return this.scope; } }
			}
		}

		/// <summary>
		/// These top-level names sit directly under the scope, for example "A.Interpolation", or
		/// plain "Interpolation" for an empty prefix.
		/// </summary>
		public const string Interpolation = "Interpolation";
		public const string Var2StepCount = "Var2StepCount";
		public const string Var2StepScript = "Var2StepScript";

		/// <summary>
		/// Held as interfaces because the key properties are explicit implementations and are
		/// reachable only through these types.
		/// </summary>
		private readonly ILine line1; private readonly ILine line2;
		private readonly IMarker marker;

		public ILine Line1Traits { get { return this.line1; } }
		public ILine Line2Traits { get { return this.line2; } }
		public IMarker MarkerTraits { get { return this.marker; } }
		public string InterpolationTraits { get { return this.scope + Interpolation; } }
		public string Var2StepCountTraits { get { return this.scope + Var2StepCount; } }
		public string Var2StepScriptTraits { get { return this.scope + Var2StepScript; } }
	}
}
