/*
 * Builds a tree of dotted name strings rooted at "Analysis." and exposes each name twice: as a
 * public const on a nested class, and as a getter on an interface that the same class implements
 * explicitly. Each nested class forms its Scope by appending one segment and ScopeDelimiter to its
 * parent's Scope; leaf names append a final segment with no delimiter. Interface getters lead from
 * ISetup down to child objects held in static readonly fields, so both routes give the same
 * string. Nothing changes after type initialization, and no call order is required.
 */
using System;

namespace Agilent.B1500.Analysis.Methods {

  /// <summary>
  /// Outer holder for the whole name tree and for the interfaces at its end. Its only instance
  /// member is the parameterless constructor; everything else is const, static, or a nested type,
  /// so the names are reached through the nested classes or the interfaces, not through an instance
  /// of this class.
  /// </summary>
  public class AnalysisSuiteTransportTraits {
    /// <summary>
    /// Every Scope in the tree ends with this delimiter, and the leaf names rely on that. For
    /// example, Setup.Title is Setup.Scope + "Title", which is "Analysis.Setup.Title". If a Scope
    /// lost its trailing delimiter, segments would run together ("Analysis.SetupTitle"). Changing
    /// the value here changes every name below it at once.
    /// </summary>
    public const string ScopeDelimiter = ".";
    /// <summary>
    /// The root prefix is the literal "Analysis" plus the delimiter, not the class name, so every
    /// name in the tree starts with "Analysis.". Because these are const, C# bakes the resulting
    /// strings into any code compiled against them, and a change here reaches that code only after
    /// it is rebuilt.
    /// </summary>
    public const string Scope = "Analysis" + ScopeDelimiter;
    /// <summary>
    /// Entry point for interface-based navigation. Each getter returns either a name string or a
    /// child object whose getters continue the path. For example, setup.Vector.Graph.XAxis.Name on
    /// a Setup yields "Analysis.Setup.Vector.Graph.XAxis.Name".
    /// </summary>
    public interface ISetup {
      IVector Vector { get; }
      IScalar Scalar { get; }
      string Title { get; }
      string DeviceID { get; }
      IAnalysisPreference Preference { get; }
    }
    /// <summary>
    /// Root node of the name tree. Its own Scope is "Analysis.Setup.", and its children Vector,
    /// Scalar and AnalysisPreference extend that prefix. The ISetup members are implemented
    /// explicitly, so they are visible only through an ISetup reference, while the consts of the
    /// same names are reached through the type.
    /// </summary>
    public class Setup : ISetup {
      /// <summary>
      /// This const hides the outer AnalysisSuiteTransportTraits.Scope inside Setup, which is why
      /// the right-hand side names the outer one in full. The result is "Analysis.Setup.".
      /// </summary>
      public const string Scope = AnalysisSuiteTransportTraits.Scope + "Setup" + ScopeDelimiter;
      /// <summary>
      /// Resolves to "Analysis.Setup.Title". The comment on this line names a different prefix; the
      /// value actually built is the one given here.
      /// </summary>
      public const string Title                     = Scope + "Title"; //"AnalysisSuiteTransportTraits.Setup.Title";
      /// <summary>
      /// Resolves to "Analysis.Setup.DeviceID", a leaf directly under the Setup scope.
      /// </summary>
      public const string DeviceID                  = Scope + "DeviceID"; //"AnalysisSuiteTransportTraits.Setup.DeviceID";
      /// <summary>
      /// One Vector instance shared by every Setup instance. It carries no per-instance data, so
      /// sharing it is equivalent to creating a new one on each access.
      /// </summary>
      static readonly IVector vector = new Vector();
      /// <summary>
      /// Explicit implementation lets the interface property share the name Vector with the nested
      /// class Vector without a clash.
      /// </summary>
      IVector ISetup.Vector { get { return vector; } }
      /// <summary>
      /// Shared Scalar child. Its names live under "Analysis.Setup.Scalar.".
      /// </summary>
      static readonly IScalar scalar = new Scalar();
      IScalar ISetup.Scalar { get { return scalar; } }
      /// <summary>
      /// A class cannot declare a const and a property with the same name, so the ISetup.Title
      /// getter is implemented explicitly and just returns the const Title.
      /// </summary>
      string ISetup.Title { get { return Title; } }
      string ISetup.DeviceID { get { return DeviceID; } }
      /// <summary>
      /// Shared AnalysisPreference child, whose names start with "Analysis.Setup.Preference.". That
      /// prefix differs from the graph preferences under "Analysis.Setup.Vector.Graph.Preference.",
      /// so the two sets do not overlap.
      /// </summary>
      static readonly IAnalysisPreference preference = new AnalysisPreference();
      IAnalysisPreference ISetup.Preference { get { return preference; } }
      /// <summary>
      /// Groups the graph and list names under "Analysis.Setup.Vector.". It holds no leaf names of
      /// its own, only the two child objects.
      /// </summary>
      public class Vector : IVector {
        /// <summary>
        /// Resolves to "Analysis.Setup.Vector."; note that it is built from Setup.Scope, not from
        /// the outer root Scope.
        /// </summary>
        public const string Scope = AnalysisSuiteTransportTraits.Setup.Scope + "Vector" + ScopeDelimiter; //"AnalysisSuiteTransportTraits.Setup.Vector.Scope";
        /// <summary>
        /// Static readonly fields are set when Vector's type initializer runs, which is no later
        /// than the first access of Vector's static fields. At that point the Graph instance and
        /// its own children are created as well.
        /// </summary>
        static readonly IGraph graph = new Graph();
        IGraph IVector.Graph { get { return graph; } }
        /// <summary>
        /// Shared List child, whose names start with "Analysis.Setup.Vector.List.".
        /// </summary>
        static readonly IList list = new List();
        IList IVector.List { get { return list; } }
        /// <summary>
        /// The largest subtree. It holds six leaf names directly under
        /// "Analysis.Setup.Vector.Graph." plus six child objects (two axes, operation, annotation,
        /// pointer and preference). Each child extends this Scope with its own segment.
        /// </summary>
        public class Graph :IGraph {
          /// <summary>
          /// Resolves to "Analysis.Setup.Vector.Graph."; every child scope in this class starts
          /// with this value.
          /// </summary>
          public const string Scope        = AnalysisSuiteTransportTraits.Setup.Vector.Scope + "Graph" + ScopeDelimiter ; //"AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope";
          /// <summary>
          /// "Analysis.Setup.Vector.Graph.Enabled". Other Enabled names in the tree (Marker,
          /// Cursor, Line1, Line2) differ because their scopes differ, not because of the segment.
          /// </summary>
          public const string Enabled      = Scope + "Enabled"      ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Enabled
          public const string ActiveYAxis  = Scope + "ActiveYAxis"  ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.ActiveYAxis
          /// <summary>
          /// "Analysis.Setup.Vector.Graph.LeftYAxis" and, on the next line, "...RightYAxis". These
          /// names sit at graph level and are separate from the per-axis names under XAxis and
          /// YAxis.
          /// </summary>
          public const string LeftYAxis    = Scope + "LeftYAxis"    ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.LeftYAxis
          public const string RightYAxis   = Scope + "RightYAxis"   ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.RightYAxis
          public const string Notes        = Scope + "Notes"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Notes
          /// <summary>
          /// "Analysis.Setup.Vector.Graph.SetupInfo", the last leaf directly under the Graph scope.
          /// </summary>
          public const string SetupInfo    = Scope + "SetupInfo"    ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.SetupInfo
          /// <summary>
          /// Each IGraph string getter returns the const of the same name, so code holding an
          /// IGraph gets exactly the strings the consts give.
          /// </summary>
          string IGraph.Enabled     { get { return Enabled;     } }
          string IGraph.ActiveYAxis { get { return ActiveYAxis; } }
          string IGraph.LeftYAxis   { get { return LeftYAxis;   } }
          string IGraph.RightYAxis  { get { return RightYAxis;  } }
          string IGraph.Notes       { get { return Notes;       } }
          string IGraph.SetupInfo   { get { return SetupInfo;   } }
          /// <summary>
          /// Both axis objects are exposed as IAxis, so one routine can read the names of either
          /// axis. The XAxis/YAxis difference appears only in the scope segment and in how
          /// LeftBottom and RightTop map.
          /// </summary>
          static readonly IAxis xAxis = new XAxis();
          IAxis IGraph.XAxis { get { return xAxis; } }
          static readonly IAxis yAxis = new YAxis();
          IAxis IGraph.YAxis { get { return yAxis; } }
          /// <summary>
          /// Operation groups the marker, the plain cursor and the two lines; each is a separate
          /// shared instance created when Graph's statics initialize.
          /// </summary>
          static readonly IOperation operation = new Operation();
          IOperation IGraph.Operation { get { return operation; } }
          /// <summary>
          /// The annotation and pointer subtrees each contain a Plane and a Point type of their
          /// own, so those simple names must be qualified with Annotation or Pointer when used from
          /// outside.
          /// </summary>
          static readonly IAnnotation annotation = new Annotation();
          IAnnotation IGraph.Annotation { get { return annotation; } }
          static readonly IPointer pointer = new Pointer();
          IPointer IGraph.Pointer { get { return pointer; } }
          /// <summary>
          /// Graph-level preference names, rooted at "Analysis.Setup.Vector.Graph.Preference.".
          /// </summary>
          static readonly IGraphPreference preference = new Preference();
          IGraphPreference IGraph.Preference { get { return preference; } }
          /// <summary>
          /// Names for the horizontal axis, under "Analysis.Setup.Vector.Graph.XAxis.". Its extent
          /// names are Left and Right, which IAxis exposes as LeftBottom and RightTop.
          /// </summary>
          public class XAxis : IAxis {
            /// <summary>
            /// Resolves to "Analysis.Setup.Vector.Graph.XAxis.".
            /// </summary>
            public const string Scope            = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope + "XAxis" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis
            /// <summary>
            /// "Analysis.Setup.Vector.Graph.XAxis.Name"; the five names Name through Scale use the
            /// same segments as YAxis, so the two axes differ only by the XAxis/YAxis segment.
            /// </summary>
            public const string Name             = Scope + "Name"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.Name
            public const string GroupName        = Scope + "GroupName"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.GroupName
            public const string RunTimeAutoScale = Scope + "RunTimeAutoScale" ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.RunTimeAutoScale
            public const string Unit             = Scope + "Unit"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.Unit
            public const string Scale            = Scope + "Scale"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.Scale
            /// <summary>
            /// "Analysis.Setup.Vector.Graph.XAxis.Left" and, on the next line, "...XAxis.Right".
            /// The segments are the literal words Left and Right, not LeftBottom or RightTop.
            /// </summary>
            public const string Left             = Scope + "Left"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.Left
            public const string Right            = Scope + "Right"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.XAxis.Right
            string IAxis.Name { get { return Name; } }
            string IAxis.GroupName { get { return GroupName; } }
            string IAxis.RunTimeAutoScale { get { return RunTimeAutoScale; } }
            string IAxis.Unit { get { return Unit; } }
            string IAxis.Scale { get { return Scale; } }
            /// <summary>
            /// IAxis.LeftBottom maps to Left here and to Bottom in YAxis. Code that reads axis
            /// extents through IAxis gets the right name for either axis without checking its type.
            /// </summary>
            string IAxis.LeftBottom { get { return Left; } }
            string IAxis.RightTop { get { return Right; } }
          }
          /// <summary>
          /// Names for the vertical axis under "Analysis.Setup.Vector.Graph.YAxis.", with Bottom
          /// and Top in place of Left and Right.
          /// </summary>
          public class YAxis : IAxis {
            /// <summary>
            /// Resolves to "Analysis.Setup.Vector.Graph.YAxis.".
            /// </summary>
            public const string Scope            = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope + "YAxis" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis
            public const string Name             = Scope + "Name"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.Name
            public const string GroupName        = Scope + "GroupName"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.GroupName
            public const string RunTimeAutoScale = Scope + "RunTimeAutoScale" ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.RunTimeAutoScale
            public const string Unit             = Scope + "Unit"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.Unit
            public const string Scale            = Scope + "Scale"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.Scale
            /// <summary>
            /// "Analysis.Setup.Vector.Graph.YAxis.Bottom" and "...YAxis.Top". Through IAxis they
            /// appear as LeftBottom and RightTop respectively.
            /// </summary>
            public const string Bottom           = Scope + "Bottom"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.Bottom
            public const string Top              = Scope + "Top"              ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.YAxis.Top
            string IAxis.Name { get { return Name; } }
            string IAxis.GroupName { get { return GroupName; } }
            string IAxis.RunTimeAutoScale { get { return RunTimeAutoScale; } }
            string IAxis.Unit { get { return Unit; } }
            string IAxis.Scale { get { return Scale; } }
            /// <summary>
            /// LeftBottom returns Bottom and RightTop returns Top, mirroring XAxis's Left and Right
            /// mapping.
            /// </summary>
            string IAxis.LeftBottom { get { return Bottom; } }
            string IAxis.RightTop { get { return Top; } }
          }
          /// <summary>
          /// Container for the marker, the plain cursor and two lines under
          /// "Analysis.Setup.Vector.Graph.Operation.". It defines no leaf names itself.
          /// </summary>
          public class Operation : IOperation {
            /// <summary>
            /// Resolves to "Analysis.Setup.Vector.Graph.Operation.".
            /// </summary>
            public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope + "Operation" + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Scope
            static readonly IMarker marker = new Marker();
            IMarker IOperation.Marker { get { return marker; } }
            /// <summary>
            /// The property and class are named PureCursor, but the names this object returns use
            /// the segment "Cursor" (see PureCursor.This).
            /// </summary>
            static readonly ICursor pureCursor = new PureCursor();
            ICursor IOperation.PureCursor { get { return pureCursor; } }
            /// <summary>
            /// Line1 and Line2 are both exposed as ILine, and their classes mirror each other
            /// except for the This segment. Each line carries its own Cursor1 and Cursor2.
            /// </summary>
            static readonly ILine line1 = new Line1();
            ILine IOperation.Line1 { get { return line1; } }
            static readonly ILine line2 = new Line2();
            ILine IOperation.Line2 { get { return line2; } }
            /// <summary>
            /// Marker names under "Analysis.Setup.Vector.Graph.Operation.Marker.".
            /// </summary>
            public class Marker : IMarker {
              public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Scope + "Marker" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Marker
              public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Marker.Enabled
              public const string Interpolation  = Scope + "Interpolation"    ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Marker.Interpolation
              /// <summary>
              /// Example: "Analysis.Setup.Vector.Graph.Operation.Marker.Index". Step follows the
              /// same pattern with the segment "Step".
              /// </summary>
              public const string Index          = Scope + "Index"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Marker.Index
              public const string Step           = Scope + "Step"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Marker.Step
              string IMarker.Enabled { get { return Enabled; } }
              string IMarker.Interpolation { get { return Interpolation; } }
              string IMarker.Index { get { return Index; } }
              string IMarker.Step { get { return Step; } }
            }
            /// <summary>
            /// Standalone cursor at operation level. The class name is not used in the keys; This
            /// supplies the segment "Cursor".
            /// </summary>
            public class PureCursor : ICursor {
              /// <summary>
              /// Used as the segment in Scope below. Renaming the class leaves the keys unchanged,
              /// but changing this value moves every PureCursor name.
              /// </summary>
              public const string This           = "Cursor"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor
              /// <summary>
              /// Resolves to "Analysis.Setup.Vector.Graph.Operation.Cursor.".
              /// </summary>
              public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Scope + This + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor.Scope
              public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor.Enabled
              public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor.Active
              public const string Validity       = Scope + "Validity"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor.Validity
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Operation.Cursor.NormalX"; NormalY differs only in
              /// its last segment.
              /// </summary>
              public const string NormalX        = Scope + "NormalX"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor.NormalX
              public const string NormalY        = Scope + "NormalY"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Cursor.NormalY
              /// <summary>
              /// The same five ICursor getters appear in Line1.Cursor1, Line1.Cursor2,
              /// Line2.Cursor1 and Line2.Cursor2, so code written against ICursor handles all five
              /// cursors alike.
              /// </summary>
              string ICursor.Enabled { get { return Enabled; } }
              string ICursor.Active { get { return Active; } }
              string ICursor.Validity { get { return Validity; } }
              string ICursor.NormalX { get { return NormalX; } }
              string ICursor.NormalY { get { return NormalY; } }
            }
            /// <summary>
            /// First line under "Analysis.Setup.Vector.Graph.Operation.Line1.", with eight leaf
            /// names and two nested cursors.
            /// </summary>
            public class Line1 : ILine {
              /// <summary>
              /// These static fields sit above the consts, but that order does not matter. Consts
              /// are compile-time values, and static field order only affects other static fields.
              /// </summary>
              static readonly ICursor cursor1 = new Cursor1();
              ICursor ILine.Cursor1 { get { return cursor1; } }
              static readonly ICursor cursor2 = new Cursor2();
              ICursor ILine.Cursor2 { get { return cursor2; } }
              /// <summary>
              /// Segment for this line's scope; Line2 uses "Line2" with otherwise identical names.
              /// </summary>
              public const string This           = "Line1"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1
              /// <summary>
              /// Resolves to "Analysis.Setup.Vector.Graph.Operation.Line1.".
              /// </summary>
              public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Scope + This + ScopeDelimiter;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Scope
              /// <summary>
              /// Example: "Analysis.Setup.Vector.Graph.Operation.Line1.Type". The seven names after
              /// it follow the same pattern.
              /// </summary>
              public const string Type           = Scope + "Type"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Type
              public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Enabled
              public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Active
              public const string Fix            = Scope + "Fix"              ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Fix
              public const string Gradient       = Scope + "Gradient"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Gradient
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Operation.Line1.YAxisIndex". This name only labels an
              /// entry; nothing here checks which y-axis values are valid.
              /// </summary>
              public const string YAxisIndex     = Scope + "YAxisIndex"       ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.YAxisIndex
              public const string LastIndex      = Scope + "LastIndex"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.LastIndex
              public const string LastStep       = Scope + "LastStep"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.LastStep
              string ILine.Type { get { return Type; } }
              string ILine.Enabled { get { return Enabled; } }
              string ILine.Active { get { return Active; } }
              string ILine.Fix { get { return Fix; } }
              string ILine.Gradient { get { return Gradient; } }
              string ILine.YAxisIndex { get { return YAxisIndex; } }
              string ILine.LastIndex { get { return LastIndex; } }
              string ILine.LastStep { get { return LastStep; } }
              /// <summary>
              /// First cursor of Line1. Its names sit one level below the line, so they do not
              /// collide with the operation-level Cursor names.
              /// </summary>
              public class Cursor1 : ICursor {
                /// <summary>
                /// Segment "Cursor1". The class Line2.Cursor1 uses the same segment but sits under
                /// Line2's scope.
                /// </summary>
                public const string This           = "Cursor1"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1
                /// <summary>
                /// Built from Line1.Scope, giving
                /// "Analysis.Setup.Vector.Graph.Operation.Line1.Cursor1.".
                /// </summary>
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Scope + This + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1.Scope
                public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1.Enabled
                public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1.Active
                public const string Validity       = Scope + "Validity"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1.Validity
                /// <summary>
                /// Example: "Analysis.Setup.Vector.Graph.Operation.Line1.Cursor1.NormalX".
                /// </summary>
                public const string NormalX        = Scope + "NormalX"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1.NormalX
                public const string NormalY        = Scope + "NormalY"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor1.NormalY
                string ICursor.Enabled { get { return Enabled; } }
                string ICursor.Active { get { return Active; } }
                string ICursor.Validity { get { return Validity; } }
                string ICursor.NormalX { get { return NormalX; } }
                string ICursor.NormalY { get { return NormalY; } }
              }
              /// <summary>
              /// Second cursor of Line1, under
              /// "Analysis.Setup.Vector.Graph.Operation.Line1.Cursor2.".
              /// </summary>
              public class Cursor2 : ICursor {
                public const string This           = "Cursor2"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Operation.Line1.Cursor2.".
                /// </summary>
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Scope + This + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2.Scope
                public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2.Enabled
                public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2.Active
                public const string Validity       = Scope + "Validity"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2.Validity
                public const string NormalX        = Scope + "NormalX"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2.NormalX
                public const string NormalY        = Scope + "NormalY"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line1.Cursor2.NormalY
                string ICursor.Enabled { get { return Enabled; } }
                string ICursor.Active { get { return Active; } }
                string ICursor.Validity { get { return Validity; } }
                string ICursor.NormalX { get { return NormalX; } }
                string ICursor.NormalY { get { return NormalY; } }
              }
            }
            /// <summary>
            /// Mirror of Line1 under "Analysis.Setup.Vector.Graph.Operation.Line2.". Edits to one
            /// line class have to be repeated in the other for the two to stay parallel.
            /// </summary>
            public class Line2 : ILine {
              static readonly ICursor cursor1 = new Cursor1();
              ICursor ILine.Cursor1 { get { return cursor1; } }
              static readonly ICursor cursor2 = new Cursor2();
              ICursor ILine.Cursor2 { get { return cursor2; } }
              /// <summary>
              /// Segment "Line2"; this is the only difference from Line1 in how the line's own
              /// names are built.
              /// </summary>
              public const string This           = "Line2"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2
              /// <summary>
              /// Resolves to "Analysis.Setup.Vector.Graph.Operation.Line2.".
              /// </summary>
              public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Scope + This + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Scope
              public const string Type           = Scope + "Type"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Type
              public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Enabled
              public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Active
              public const string Fix            = Scope + "Fix"              ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Fix
              public const string Gradient       = Scope + "Gradient"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Gradient
              public const string YAxisIndex     = Scope + "YAxisIndex"       ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.YAxisIndex
              public const string LastIndex      = Scope + "LastIndex"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.LastIndex
              public const string LastStep       = Scope + "LastStep"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.LastStep
              string ILine.Type { get { return Type; } }
              string ILine.Enabled { get { return Enabled; } }
              string ILine.Active { get { return Active; } }
              string ILine.Fix { get { return Fix; } }
              string ILine.Gradient { get { return Gradient; } }
              string ILine.YAxisIndex { get { return YAxisIndex; } }
              string ILine.LastIndex { get { return LastIndex; } }
              string ILine.LastStep { get { return LastStep; } }
              /// <summary>
              /// Nested inside Line2, so inside this class the simple name Cursor1 means
              /// Line2.Cursor1, not Line1.Cursor1.
              /// </summary>
              public class Cursor1 : ICursor {
                public const string This           = "Cursor1"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1
                /// <summary>
                /// Built from Line2.Scope, giving
                /// "Analysis.Setup.Vector.Graph.Operation.Line2.Cursor1.".
                /// </summary>
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Scope + This + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1.Scope
                public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1.Enabled
                public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1.Active
                public const string Validity       = Scope + "Validity"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1.Validity
                public const string NormalX        = Scope + "NormalX"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1.NormalX
                public const string NormalY        = Scope + "NormalY"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor1.NormalY
                string ICursor.Enabled { get { return Enabled; } }
                string ICursor.Active { get { return Active; } }
                string ICursor.Validity { get { return Validity; } }
                string ICursor.NormalX { get { return NormalX; } }
                string ICursor.NormalY { get { return NormalY; } }
              }
              /// <summary>
              /// Second cursor of Line2, under
              /// "Analysis.Setup.Vector.Graph.Operation.Line2.Cursor2.".
              /// </summary>
              public class Cursor2 : ICursor {
                public const string This           = "Cursor2"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Operation.Line2.Cursor2.".
                /// </summary>
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Scope + This + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2.Scope
                public const string Enabled        = Scope + "Enabled"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2.Enabled
                public const string Active         = Scope + "Active"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2.Active
                public const string Validity       = Scope + "Validity"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2.Validity
                public const string NormalX        = Scope + "NormalX"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2.NormalX
                public const string NormalY        = Scope + "NormalY"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Operation.Line2.Cursor2.NormalY
                string ICursor.Enabled { get { return Enabled; } }
                string ICursor.Active { get { return Active; } }
                string ICursor.Validity { get { return Validity; } }
                string ICursor.NormalX { get { return NormalX; } }
                string ICursor.NormalY { get { return NormalY; } }
              }
            }
          }
          /// <summary>
          /// Annotation names under "Analysis.Setup.Vector.Graph.Annotation.", split into a plane
          /// child and a point child.
          /// </summary>
          public class Annotation  : IAnnotation {
            /// <summary>
            /// Resolves to "Analysis.Setup.Vector.Graph.Annotation.".
            /// </summary>
            public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope + "Annotation" + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation
            /// <summary>
            /// Shared instances as elsewhere. Point is exposed as IPointAnnotation, which adds text
            /// and appearance names that the pointer's point does not have.
            /// </summary>
            static readonly IPlane plane = new Plane();
            IPlane IAnnotation.Plane { get { return plane; } }
            static readonly IPointAnnotation point = new Point();
            IPointAnnotation IAnnotation.Point { get { return point; } }
            /// <summary>
            /// Implements IPlane for annotations. Pointer.Plane implements the same interface under
            /// the pointer scope, so IPlane readers work with either.
            /// </summary>
            public class Plane  : IPlane {
              /// <summary>
              /// Resolves to "Analysis.Setup.Vector.Graph.Annotation.Plane.".
              /// </summary>
              public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Scope + "Plane" + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Plane
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Annotation.Plane.XAxis". Inside this class the name
              /// XAxis refers to this const, which hides the Graph.XAxis class.
              /// </summary>
              public const string XAxis          = Scope + "XAxis"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Plane.XAxis
              public const string YAxis          = Scope + "YAxis"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Plane.YAxis
              public const string YIndex         = Scope + "YIndex"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Plane.YIndex
              /// <summary>
              /// The getters name the consts as Annotation.Plane.XAxis and so on. Plain XAxis would
              /// resolve to the same const, because lookup starts with the innermost class's
              /// members.
              /// </summary>
              string IPlane.XAxis { get { return Annotation.Plane.XAxis; } }
              string IPlane.YAxis { get { return Annotation.Plane.YAxis; } }
              string IPlane.YIndex { get { return Annotation.Plane.YIndex; } }
            }
            /// <summary>
            /// Point annotation names under "Analysis.Setup.Vector.Graph.Annotation.Point.".
            /// </summary>
            public class Point  : IPointAnnotation {
              public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Scope + "Point" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Annotation.Point.X"; Y, Text and Framing follow the
              /// same pattern.
              /// </summary>
              public const string X              = Scope + "X"                ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.X
              public const string Y              = Scope + "Y"                ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.Y
              public const string Text           = Scope + "Text"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.Text
              public const string Framing        = Scope + "Framing"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.Framing
              string IPointAnnotation.X { get { return X; } }
              string IPointAnnotation.Y { get { return Y; }}
              string IPointAnnotation.Text { get { return Text; }}
              string IPointAnnotation.Framing { get { return Framing; }}
              /// <summary>
              /// The only child of Point; its names start with
              /// "Analysis.Setup.Vector.Graph.Annotation.Point.TextAppearance.".
              /// </summary>
              static readonly ITextPreference textAppearance = new TextAppearance();
              ITextPreference IPointAnnotation.TextAppearance { get { return textAppearance; }}
              /// <summary>
              /// Colours plus a nested font for annotation text, exposed as ITextPreference.
              /// </summary>
              public class TextAppearance : ITextPreference {
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Annotation.Point.TextAppearance.".
                /// </summary>
                public const string Scope             = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.Scope + "TextAppearance" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance
                /// <summary>
                /// "...Annotation.Point.TextAppearance.ForeColor"; BackColor follows the same
                /// pattern.
                /// </summary>
                public const string ForeColor         = Scope + "ForeColor"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.ForeColor
                public const string BackColor         = Scope + "BackColor"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.BackColor
                string ITextPreference.ForeColor { get { return ForeColor; } }
                string ITextPreference.BackColor { get { return BackColor; } }
                /// <summary>
                /// Shared Font child. The IFontPreference shape is reused by the three graph text
                /// fonts under Preference.Text.
                /// </summary>
                static readonly IFontPreference font = new Font();
                IFontPreference ITextPreference.Font { get { return font; } }
                /// <summary>
                /// The deepest scope in the tree, seven segments after "Analysis".
                /// </summary>
                public class Font : IFontPreference {
                  /// <summary>
                  /// Resolves to
                  /// "Analysis.Setup.Vector.Graph.Annotation.Point.TextAppearance.Font.".
                  /// </summary>
                  public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.Scope + "Font" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.Font
                  public const string FontName       = Scope + "FontName"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.Font.FontName
                  public const string RelativeSize   = Scope + "RelativeSize"     ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.Font.RelativeSize
                  /// <summary>
                  /// Example:
                  /// "Analysis.Setup.Vector.Graph.Annotation.Point.TextAppearance.Font.Size".
                  /// RelativeSize and Size are separate names.
                  /// </summary>
                  public const string Size           = Scope + "Size"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Annotation.Point.TextAppearance.Font.Size
                  string IFontPreference.FontName { get { return FontName; } }
                  string IFontPreference.RelativeSize { get { return RelativeSize; } }
                  string IFontPreference.Size { get { return Size; } }
                }
              }
            }
          }
          /// <summary>
          /// Pointer names under "Analysis.Setup.Vector.Graph.Pointer.", with its own Plane and a
          /// Point exposed as IPointPointer.
          /// </summary>
          public class Pointer : IPointer {
            /// <summary>
            /// Resolves to "Analysis.Setup.Vector.Graph.Pointer.".
            /// </summary>
            public const string Scope         = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope + "Pointer" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer
            static readonly IPlane plane = new Plane();
            IPlane IPointer.Plane { get { return plane; } }
            /// <summary>
            /// The field is typed IPointPointer, which adds Index, Shape, Label and a Description
            /// child in place of the annotation point's text names.
            /// </summary>
            static readonly IPointPointer point = new Point();
            IPointPointer IPointer.Point { get { return point; } }
            /// <summary>
            /// Same three segments as Annotation.Plane, under the pointer scope, so the names
            /// differ only in "Annotation" versus "Pointer".
            /// </summary>
            public class Plane : IPlane {
              public const string Scope       = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Scope + "Plane" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Plane
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Pointer.Plane.XAxis".
              /// </summary>
              public const string XAxis       = Scope + "XAxis"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Plane.XAxis
              public const string YAxis       = Scope + "YAxis"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Plane.YAxis
              public const string YIndex      = Scope + "YIndex"           ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Plane.YIndex
              /// <summary>
              /// XAxis and YAxis are qualified with Pointer.Plane while YIndex is not. Both forms
              /// resolve to this class's consts, so the results match.
              /// </summary>
              string IPlane.XAxis { get { return Pointer.Plane.XAxis; } }
              string IPlane.YAxis { get { return Pointer.Plane.YAxis; } }
              string IPlane.YIndex { get { return YIndex; } }
            }
            /// <summary>
            /// Pointer point names under "Analysis.Setup.Vector.Graph.Pointer.Point.".
            /// </summary>
            public class Point : IPointPointer {
              public const string Scope       = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Scope + "Point" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Pointer.Point.Index"; Shape and Label follow the same
              /// pattern.
              /// </summary>
              public const string Index       = Scope + "Index"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Index
              public const string Shape       = Scope + "Shape"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Shape
              public const string Label       = Scope + "Label"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Label
              string IPointPointer.Index { get { return Index; } }
              string IPointPointer.Shape { get { return Shape; } }
              string IPointPointer.Label { get { return Label; } }
              /// <summary>
              /// Nested description of the pointed point. Its segment is "Description", not the
              /// class name PointDescription.
              /// </summary>
              public class PointDescription : IPointDescription {
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Pointer.Point.Description.".
                /// </summary>
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Scope + "Description" + ScopeDelimiter ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Description
                /// <summary>
                /// "Analysis.Setup.Vector.Graph.Pointer.Point.Description.X"; Y differs only in its
                /// last segment.
                /// </summary>
                public const string X       = Scope + "X"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Description.X
                public const string Y       = Scope + "Y"            ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Pointer.Point.Description.Y
                string IPointDescription.X { get { return X; } }
                string IPointDescription.Y { get { return Y; } }
              }
              /// <summary>
              /// Declared after the nested class it instantiates, which C# allows because member
              /// order does not affect name lookup.
              /// </summary>
              static readonly IPointDescription description = new PointDescription();
              IPointDescription IPointPointer.Description { get { return description; } }
            }
          }
          /// <summary>
          /// Graph display settings under "Analysis.Setup.Vector.Graph.Preference.": a flat list of
          /// names plus three children for plots, text fonts and scale.
          /// </summary>
          public class Preference : IGraphPreference {
            /// <summary>
            /// Resolves to "Analysis.Setup.Vector.Graph.Preference.".
            /// </summary>
            public const string Scope                   = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Scope + "Preference" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference
            /// <summary>
            /// Example: "Analysis.Setup.Vector.Graph.Preference.BackgroundColor". Every const
            /// through AddsVerticalMargin is this Scope plus its own name.
            /// </summary>
            public const string BackgroundColor         = Scope + "BackgroundColor"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.BackgroundColor
            public const string TransparentColor        = Scope + "TransparentColor"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.TransparentColor
            public const string TextColor               = Scope + "TextColor"               ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.TextColor
            public const string GridColor               = Scope + "GridColor"               ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GridColor
            public const string DisabledGridColor       = Scope + "DisabledGridColor"       ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.DisabledGridColor
            public const string GridStyle               = Scope + "GridStyle"               ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GridStyle
            public const string Var2LabelStyle          = Scope + "Var2LabelStyle"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Var2LabelStyle
            public const string CursorColor             = Scope + "CursorColor"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.CursorColor
            public const string ActiveCursorColor       = Scope + "ActiveCursorColor"       ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.ActiveCursorColor
            public const string LineColor               = Scope + "LineColor"               ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.LineColor
            public const string ActiveLineColor         = Scope + "ActiveLineColor"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.ActiveLineColor
            public const string Var2LabelColor          = Scope + "Var2LabelColor"          ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Var2LabelColor
            public const string ChangeToColor           = Scope + "ChangeToColor"           ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.ChangeToColor
            public const string LineStyle               = Scope + "LineStyle"               ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.LineStyle
            public const string YAxisColor              = Scope + "YAxisColor"              ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.YAxisColor
            /// <summary>
            /// The names ending in Visible or Enabled sit next to the colour and style names in the
            /// same scope; their segments are all distinct, which keeps the full names distinct.
            /// </summary>
            public const string LogoVisible             = Scope + "LogoVisible"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.LogoVisible
            public const string GridVisible             = Scope + "GridVisible"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GridVisible
            public const string SetupSummaryVisible     = Scope + "SetupSummaryVisible"     ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.SetupSummaryVisible
            public const string MarkerGuideLineVisible  = Scope + "MarkerGuideLineVisible"  ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.MarkerGuideLineVisible
            public const string UnitSymbolAdditional    = Scope + "UnitSymbolAdditional"    ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.UnitSymbolAdditional
            public const string ActiveSideIndicatorVisible = Scope + "ActiveSideIndicatorVisible" ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.ActiveSideIndicatorVisible
            public const string ChangeColorEnabled      = Scope + "ChangeColorEnabled"      ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.ChangeColorEnabled
            public const string DeviceIdVisible         = Scope + "DeviceIdVisible"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.DeviceIdVisible
            public const string SetupNameVisible        = Scope + "SetupNameVisible"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.SetupNameVisible
            public const string MinorTicksValueVisible  = Scope + "MinorTicksValueVisible"  ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.MinorTicksValueVisible
            /// <summary>
            /// The Format/Digits pairs for cursor, marker and intercept are separate names. Only
            /// the names are defined here, with no values or ranges.
            /// </summary>
            public const string CursorFormat            = Scope + "CursorFormat"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.CursorFormat
            public const string CursorDigits            = Scope + "CursorDigits"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.CursorDigits
            public const string MarkerFormat            = Scope + "MarkerFormat"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.MarkerFormat
            public const string MarkerDigits            = Scope + "MarkerDigits"            ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.MarkerDigits
            public const string InterceptFormat         = Scope + "InterceptFormat"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.InterceptFormat
            public const string InterceptDigits         = Scope + "InterceptDigits"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.InterceptDigits
            public const string Var2LabelVisible        = Scope + "Var2LabelVisible"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Var2LabelVisible
            public const string ParametersVisible       = Scope + "ParametersVisible"       ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.ParametersVisible
            public const string GridNumberFixity        = Scope + "GridNumberFixity"        ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GridNumberFixity
            public const string AddsVerticalMargin      = Scope + "AddsVerticalMargin"      ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.AddsVerticalMargin

            /// <summary>
            /// These fields are typed with the concrete classes, unlike most fields in the tree,
            /// but the getters still hand them out as interfaces.
            /// </summary>
            static readonly PlotSet plotSet = new PlotSet();
            IPlotSet IGraphPreference.PlotSet { get { return plotSet; } }
            static readonly GraphTextPreference text = new GraphTextPreference();
            IGraphTextPreference IGraphPreference.Text { get { return text; } }
            static readonly GraphScalePreference scale = new GraphScalePreference();
            IGraphScalePreference IGraphPreference.Scale { get { return scale; } }
            /// <summary>
            /// The getters follow a different order from the consts above. Each one is matched by
            /// member name, so the order of either list has no effect.
            /// </summary>
            string IGraphPreference.BackgroundColor { get { return BackgroundColor; } }
            string IGraphPreference.TransparentColor { get { return TransparentColor; } }
            string IGraphPreference.TextColor { get { return TextColor; } }
            string IGraphPreference.GridColor { get { return GridColor; } }
            string IGraphPreference.DisabledGridColor { get { return DisabledGridColor; } }
            string IGraphPreference.GridStyle { get { return GridStyle; } }
            string IGraphPreference.Var2LabelStyle { get { return Var2LabelStyle; } }
            string IGraphPreference.CursorColor { get { return CursorColor; } }
            string IGraphPreference.ActiveCursorColor { get { return ActiveCursorColor; } }
            string IGraphPreference.LineColor { get { return LineColor; } }
            string IGraphPreference.LineStyle { get { return LineStyle; } }
            string IGraphPreference.ActiveLineColor { get { return ActiveLineColor; } }
            string IGraphPreference.Var2LabelColor { get { return Var2LabelColor; } }
            string IGraphPreference.ChangeToColor { get { return ChangeToColor; } }
            string IGraphPreference.YAxisColor { get { return YAxisColor; } }
            string IGraphPreference.LogoVisible { get { return LogoVisible; } }
            string IGraphPreference.GridVisible { get { return GridVisible; } }
            string IGraphPreference.SetupSummaryVisible { get { return SetupSummaryVisible; } }
            string IGraphPreference.MarkerGuideLineVisible { get { return MarkerGuideLineVisible; } }
            string IGraphPreference.UnitSymbolAdditional { get { return UnitSymbolAdditional; } }
            string IGraphPreference.ActiveSideIndicatorVisible { get { return ActiveSideIndicatorVisible; } }
            string IGraphPreference.ChangeColorEnabled { get { return ChangeColorEnabled; } }
            string IGraphPreference.DeviceIdVisible { get { return DeviceIdVisible; } }
            string IGraphPreference.SetupNameVisible { get { return SetupNameVisible; } }
            string IGraphPreference.MinorTicksValueVisible { get { return MinorTicksValueVisible; } }
            string IGraphPreference.CursorFormat { get { return CursorFormat; } }
            string IGraphPreference.CursorDigits { get { return CursorDigits; } }
            string IGraphPreference.MarkerFormat { get { return MarkerFormat; } }
            string IGraphPreference.MarkerDigits { get { return MarkerDigits; } }
            string IGraphPreference.InterceptFormat { get { return InterceptFormat; } }
            string IGraphPreference.InterceptDigits { get { return InterceptDigits; } }
            string IGraphPreference.Var2LabelVisible { get { return Var2LabelVisible; } }
            string IGraphPreference.ParametersVisible { get { return ParametersVisible; } }
            string IGraphPreference.GridNumberFixity { get { return GridNumberFixity; } }
            string IGraphPreference.AddsVerticalMargin { get { return AddsVerticalMargin; } }
            /// <summary>
            /// Names for up to eight y-series plots. The class is PlotSet, but its scope segment is
            /// "Plots".
            /// </summary>
            public class PlotSet : IPlotSet {
              /// <summary>
              /// Resolves to "Analysis.Setup.Vector.Graph.Preference.Plots.".
              /// </summary>
              public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Scope + "Plots" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Preference.Plots.Name", the only leaf directly under
              /// the Plots scope.
              /// </summary>
              public const string Name   = Scope + "Name"         ;  // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Name
              /// <summary>
              /// Eight shared plot objects, Y1 through Y8, each exposed as IPlot so a caller can
              /// loop over them with the same four getters.
              /// </summary>
              static readonly Y1Plot y1 = new Y1Plot();
              IPlot IPlotSet.Y1 { get { return y1; } }
              static readonly Y2Plot y2 = new Y2Plot();
              IPlot IPlotSet.Y2 { get { return y2; } }
              static readonly Y3Plot y3 = new Y3Plot();
              IPlot IPlotSet.Y3 { get { return y3; } }
              static readonly Y4Plot y4 = new Y4Plot();
              IPlot IPlotSet.Y4 { get { return y4; } }
              static readonly Y5Plot y5 = new Y5Plot();
              IPlot IPlotSet.Y5 { get { return y5; } }
              static readonly Y6Plot y6 = new Y6Plot();
              IPlot IPlotSet.Y6 { get { return y6; } }
              static readonly Y7Plot y7 = new Y7Plot();
              IPlot IPlotSet.Y7 { get { return y7; } }
              static readonly Y8Plot y8 = new Y8Plot();
              IPlot IPlotSet.Y8 { get { return y8; } }
              string IPlotSet.Name { get { return Name; } }
              /// <summary>
              /// First plot; the Y1Plot class name is not used in the keys, only the segment "Y1".
              /// </summary>
              public class Y1Plot : IPlot {
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Preference.Plots.Y1.".
                /// </summary>
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y1" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y1
                /// <summary>
                /// Example: "Analysis.Setup.Vector.Graph.Preference.Plots.Y1.Visible"; PlotColor,
                /// Thickness and PlotStyle follow the same pattern.
                /// </summary>
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y1.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y1.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y1.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y1.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Same four names as Y1, under the segment "Y2".
              /// </summary>
              public class Y2Plot : IPlot {
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Preference.Plots.Y2.".
                /// </summary>
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y2" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y2
                public const string Visible = Scope + "Visible" ;         //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y2.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y2.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y2.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y2.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Same pattern under "Y3"; the eight plot classes differ only in that segment.
              /// </summary>
              public class Y3Plot : IPlot {
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y3" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y3
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y3.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y3.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y3.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y3.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Same pattern under "Y4".
              /// </summary>
              public class Y4Plot : IPlot {
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y4" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y4
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y4.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y4.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y4.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y4.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Same pattern under "Y5".
              /// </summary>
              public class Y5Plot : IPlot {
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y5" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y5
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y5.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y5.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y5.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y5.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Same pattern under "Y6".
              /// </summary>
              public class Y6Plot : IPlot {
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y6" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y6
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y6.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y6.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y6.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y6.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Same pattern under "Y7".
              /// </summary>
              public class Y7Plot : IPlot {
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y7" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y7
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y7.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y7.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y7.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y7.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
              /// <summary>
              /// Last plot, under "Y8". IPlotSet declares exactly eight plots, so adding a ninth
              /// would mean changing the interface as well.
              /// </summary>
              public class Y8Plot : IPlot {
                /// <summary>
                /// Resolves to "Analysis.Setup.Vector.Graph.Preference.Plots.Y8.".
                /// </summary>
                public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.PlotSet.Scope + "Y8" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y8
                public const string Visible = Scope + "Visible"  ;        //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y8.Visible
                public const string PlotColor = Scope + "PlotColor"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y8.PlotColor
                public const string Thickness = Scope + "Thickness"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y8.Thickness
                public const string PlotStyle = Scope + "PlotStyle"  ;    //  AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Plots.Y8.PlotStyle
                string IPlot.Visible { get { return Visible; } }
                string IPlot.PlotColor { get { return PlotColor; } }
                string IPlot.Thickness { get { return Thickness; } }
                string IPlot.PlotStyle { get { return PlotStyle; } }
              }
            }
            /// <summary>
            /// Fonts for three graph text roles. The scope segment is "Text", not the class name.
            /// </summary>
            public class GraphTextPreference : IGraphTextPreference {
              /// <summary>
              /// Resolves to "Analysis.Setup.Vector.Graph.Preference.Text.".
              /// </summary>
              public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Scope + "Text" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text
              /// <summary>
              /// The three font objects share the IFontPreference shape with the annotation font,
              /// so one routine can read any of the four.
              /// </summary>
              static readonly IFontPreference axisTitle = new AxisTitle();
              IFontPreference IGraphTextPreference.AxisTitle { get { return axisTitle; } }
              static readonly IFontPreference scaleText = new ScaleText();
              IFontPreference IGraphTextPreference.ScaleText { get { return scaleText; } }
              static readonly IFontPreference legend = new Legend();
              IFontPreference IGraphTextPreference.Legend { get { return legend; } }
              /// <summary>
              /// Font names for axis titles, under "...Preference.Text.AxisTitle.".
              /// </summary>
              public class AxisTitle : IFontPreference {
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GraphTextPreference.Scope + "AxisTitle" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.AxisTitle
                /// <summary>
                /// "Analysis.Setup.Vector.Graph.Preference.Text.AxisTitle.FontName"; RelativeSize
                /// and Size follow the same pattern.
                /// </summary>
                public const string FontName       = Scope + "FontName"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.AxisTitle.FontName
                public const string RelativeSize   = Scope + "RelativeSize"     ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.AxisTitle.RelativeSize
                public const string Size           = Scope + "Size"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.AxisTitle.Size
                string IFontPreference.FontName { get { return FontName; } }
                string IFontPreference.RelativeSize { get { return RelativeSize; } }
                string IFontPreference.Size { get { return Size; } }
              }
              /// <summary>
              /// Font names for scale text, under "...Preference.Text.ScaleText.".
              /// </summary>
              public class ScaleText : IFontPreference {
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GraphTextPreference.Scope + "ScaleText" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.ScaleText
                public const string FontName       = Scope + "FontName"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.ScaleText.FontName
                public const string RelativeSize   = Scope + "RelativeSize"     ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.ScaleText.RelativeSize
                public const string Size           = Scope + "Size"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.ScaleText.Size
                string IFontPreference.FontName { get { return FontName; } }
                string IFontPreference.RelativeSize { get { return RelativeSize; } }
                string IFontPreference.Size { get { return Size; } }
              }
              /// <summary>
              /// Font names for the legend, under "...Preference.Text.Legend.".
              /// </summary>
              public class Legend : IFontPreference {
                public const string Scope          = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.GraphTextPreference.Scope + "Legend" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.Legend
                public const string FontName       = Scope + "FontName"         ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.Legend.FontName
                public const string RelativeSize   = Scope + "RelativeSize"     ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.Legend.RelativeSize
                public const string Size           = Scope + "Size"             ; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Text.Legend.Size
                string IFontPreference.FontName { get { return FontName; } }
                string IFontPreference.RelativeSize { get { return RelativeSize; } }
                string IFontPreference.Size { get { return Size; } }
              }
            }
            /// <summary>
            /// Scale settings under the segment "Scale". This is distinct from the per-axis Scale
            /// names because it sits under Preference.
            /// </summary>
            public class GraphScalePreference : IGraphScalePreference {
              public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Scope + "Scale" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Scale
              /// <summary>
              /// "Analysis.Setup.Vector.Graph.Preference.Scale.LogTickedDecadeCount", the only name
              /// in this scope.
              /// </summary>
              public const string LogTickedDecadeCount   = Scope + "LogTickedDecadeCount"; // AnalysisSuiteTransportTraits.Setup.Vector.Graph.Preference.Scale.LogTickedDecadeCount
              string IGraphScalePreference.LogTickedDecadeCount { get { return LogTickedDecadeCount; } }
            }
          }
        }
        /// <summary>
        /// List names under "Analysis.Setup.Vector.List.", with a single Datum child.
        /// </summary>
        public class List : IList {
          /// <summary>
          /// Resolves to "Analysis.Setup.Vector.List.".
          /// </summary>
          public const string Scope        = AnalysisSuiteTransportTraits.Setup.Vector.Scope + "List" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.List
          static readonly IListDatum datum = new Datum();
          IListDatum IList.Datum { get { return datum; } }
          /// <summary>
          /// This is List.Datum, a different type from Scalar.Datum. Outside this class the two
          /// must be qualified.
          /// </summary>
          public class Datum : IListDatum {
            public const string Scope  = AnalysisSuiteTransportTraits.Setup.Vector.List.Scope + "Datum" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Vector.List.Datum
            /// <summary>
            /// "Analysis.Setup.Vector.List.Datum.Name"; Unit gives "...List.Datum.Unit". Unlike the
            /// scalar datum, there is no Value name here.
            /// </summary>
            public const string Name = Scope + "Name" ; // AnalysisSuiteTransportTraits.Setup.Vector.List.Datum.Name
            public const string Unit = Scope + "Unit" ; // AnalysisSuiteTransportTraits.Setup.Vector.List.Datum.Unit
            string IListDatum.Name { get { return Name; } }
            string IListDatum.Unit { get { return Unit; } }
          }
        }
      }
      /// <summary>
      /// Scalar names under "Analysis.Setup.Scalar.", a sibling of Vector directly below Setup.
      /// </summary>
      public class Scalar : IScalar {
        /// <summary>
        /// Resolves to "Analysis.Setup.Scalar.".
        /// </summary>
        public const string Scope        = AnalysisSuiteTransportTraits.Setup.Scope + "Scalar" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Scalar
        static readonly IScalarDatum datum = new Datum();
        IScalarDatum IScalar.Datum { get { return datum; } }
        /// <summary>
        /// Scalar datum with Name, Value and Unit, exposed as IScalarDatum.
        /// </summary>
        public class Datum : IScalarDatum {
          public const string Scope    = AnalysisSuiteTransportTraits.Setup.Scalar.Scope + "Datum" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Scalar.Datum
          public const string Name     = Scope + "Name"  ;      // AnalysisSuiteTransportTraits.Setup.Scalar.Datum.Name
          /// <summary>
          /// "Analysis.Setup.Scalar.Datum.Value"; Name and Unit follow the same pattern.
          /// </summary>
          public const string Value    = Scope + "Value" ;      // AnalysisSuiteTransportTraits.Setup.Scalar.Datum.Value
          public const string Unit     = Scope + "Unit" ;       // AnalysisSuiteTransportTraits.Setup.Scalar.Datum.Unit
          string IScalarDatum.Name { get { return Name; } }
          string IScalarDatum.Value { get { return Value; } }
          string IScalarDatum.Unit { get { return Unit; } }
        }
      }
      /// <summary>
      /// Setup-level visibility names under "Analysis.Setup.Preference.". This is a different scope
      /// from the graph preferences.
      /// </summary>
      public class AnalysisPreference : IAnalysisPreference {
        /// <summary>
        /// Resolves to "Analysis.Setup.Preference.".
        /// </summary>
        public const string Scope        = AnalysisSuiteTransportTraits.Setup.Scope + "Preference" + ScopeDelimiter; // AnalysisSuiteTransportTraits.Setup.Preference
        /// <summary>
        /// "Analysis.Setup.Preference.GraphVisible". Each const here is followed by its getter;
        /// ListVisible and ScalarVisible follow the same pattern.
        /// </summary>
        public const string GraphVisible = Scope + "GraphVisible";
        string IAnalysisPreference.GraphVisible { get { return GraphVisible; } }
        public const string ListVisible  = Scope + "ListVisible";
        string IAnalysisPreference.ListVisible { get { return ListVisible; } }
        public const string ScalarVisible= Scope + "ScalarVisible";
        string IAnalysisPreference.ScalarVisible { get { return ScalarVisible; } }
      }
    }
    // AnalysisSuiteTransportTraits
    public AnalysisSuiteTransportTraits() : base() {}
    /// <summary>
    /// Interfaces from here on describe only navigation and name getters. Every string member
    /// returns a name from the tree, never a setting's value.
    /// </summary>
    public interface IVector {
      IGraph Graph { get; }
      IList List { get; }
    }
    /// <summary>
    /// Six name getters plus six child getters. The string members return leaf names under the
    /// Graph scope, and the child members lead into deeper scopes.
    /// </summary>
    public interface IGraph {
      string Enabled { get; }
      string ActiveYAxis { get; }
      string LeftYAxis { get; }
      string RightYAxis { get; }
      string Notes { get; }
      string SetupInfo { get; }
      IAxis XAxis { get; }
      IAxis YAxis { get; }
      IOperation Operation { get; }
      IAnnotation Annotation { get; }
      IPointer Pointer { get; }
      IGraphPreference Preference { get; }
    }
    /// <summary>
    /// Shared by both axes, so the extent names are abstracted as LeftBottom and RightTop.
    /// </summary>
    public interface IAxis {
      // Define all axis common members
      string Name              { get; } // "Name"
      string GroupName         { get; } // "GroupName"
      string RunTimeAutoScale  { get; } // "RunTimeAutoScale"
      string Unit              { get; } // "Unit"
      string Scale             { get; } // "Scale"
      /// <summary>
      /// Returns the Left name for the x-axis and the Bottom name for the y-axis; RightTop does the
      /// same with Right and Top.
      /// </summary>
      string LeftBottom        { get; }
      string RightTop          { get; }
    }
    /// <summary>
    /// Groups the four operation children; there are no string members at this level.
    /// </summary>
    public interface IOperation {
      IMarker Marker { get; }
      /// <summary>
      /// Returned names use the segment "Cursor", not "PureCursor".
      /// </summary>
      ICursor PureCursor { get; }
      ILine Line1 { get; }
      ILine Line2 { get; }
    }
    /// <summary>
    /// Four leaf names for the graph marker.
    /// </summary>
    public interface IMarker {
      string Enabled { get; }       // Enabled
      string Interpolation { get; } // Interpolation
      string Index { get; }         // Index
      string Step { get; }          // Step
    }
    /// <summary>
    /// Implemented by five classes: the plain cursor and the two cursors on each of the two lines.
    /// </summary>
    public interface ICursor {
      string Enabled { get; }       // Enabled
      string Active { get; }        // Active
      string Validity { get; }      // Validity
      string NormalX { get; }       // NormalX
      string NormalY { get; }       // NormalY
    }
    /// <summary>
    /// Implemented by Line1 and Line2. Both also expose two cursors whose names sit under the
    /// line's scope.
    /// </summary>
    public interface ILine {
      string Type { get; }          // Type
      string Enabled { get; }       // Enabled
      string Active { get; }        // Active
      string Fix { get; }           // Fix
      string Gradient { get; }      // Gradient
      string YAxisIndex { get; }    // YAxisIndex
      string LastIndex { get; }     // LastIndex
      string LastStep { get; }      // LastStep
      /// <summary>
      /// Cursor1 and Cursor2 return the objects nested in the implementing line, so the names for
      /// line1.Cursor1 and line2.Cursor1 differ.
      /// </summary>
      ICursor Cursor1 { get; }
      ICursor Cursor2 { get; }
    }
    /// <summary>
    /// Groups the annotation plane and the annotation point.
    /// </summary>
    public interface IAnnotation {
      IPlane Plane { get; }
      IPointAnnotation Point { get; }
    }
    /// <summary>
    /// Shared by Annotation.Plane and Pointer.Plane; which prefix the returned names carry depends
    /// on the implementing instance.
    /// </summary>
    public interface IPlane {
      string XAxis { get; }
      string YAxis { get; }
      string YIndex { get; }
    }
    /// <summary>
    /// Point annotation: four leaf names plus a text-appearance child.
    /// </summary>
    public interface IPointAnnotation {
      string X { get; }
      string Y { get; }
      string Text { get; }
      string Framing { get; }
      ITextPreference TextAppearance { get; }
    }
    /// <summary>
    /// Pointer counterpart to IAnnotation, with a different point shape.
    /// </summary>
    public interface IPointer {
      IPlane Plane { get; }
      IPointPointer Point { get; }
    }
    /// <summary>
    /// Pointer point: three leaf names plus a description child.
    /// </summary>
    public interface IPointPointer {
      string Index { get; }
      string Shape { get; }
      string Label { get; }
      IPointDescription Description { get; }
    }
    /// <summary>
    /// Two leaf names for the pointed point's description.
    /// </summary>
    public interface IPointDescription {
      string X { get; }
      string Y { get; }
    }
    /// <summary>
    /// Flat list of graph preference names plus three child getters. The implementing Preference
    /// class pairs each string getter with a const of the same name.
    /// </summary>
    public interface IGraphPreference {
      string BackgroundColor { get; }
      string TransparentColor { get; }
      string TextColor { get; }
      string GridColor { get; }
      string GridStyle { get; }
      string Var2LabelStyle { get; }
      string DisabledGridColor { get; }
      string CursorColor { get; }
      string ActiveCursorColor { get; }
      string LineColor { get; }
      string Var2LabelColor { get; }
      string ChangeToColor { get; }
      string LineStyle { get; }
      string ActiveLineColor { get; }
      string YAxisColor { get; }
      string LogoVisible { get; }
      string GridVisible { get; }
      string SetupSummaryVisible { get; }
      string MarkerGuideLineVisible { get; }
      string UnitSymbolAdditional { get; }
      string ActiveSideIndicatorVisible { get; }
      string ChangeColorEnabled { get; }
      string DeviceIdVisible { get; }
      string SetupNameVisible { get; }
      string MinorTicksValueVisible { get; }
      string CursorFormat { get; }
      string CursorDigits { get; }
      string MarkerFormat { get; }
      string MarkerDigits { get; }
      string InterceptFormat { get; }
      string InterceptDigits { get; }
      string Var2LabelVisible { get; }
      string ParametersVisible { get; }
      string GridNumberFixity { get; }
      string AddsVerticalMargin { get; }
      /// <summary>
      /// Children whose scope segments are "Plots", "Text" and "Scale" respectively.
      /// </summary>
      IPlotSet PlotSet { get; }
      IGraphTextPreference Text { get; }
      IGraphScalePreference Scale { get; }
    }
    /// <summary>
    /// Eight plot children plus one leaf name.
    /// </summary>
    public interface IPlotSet {
      IPlot Y1 { get; }
      IPlot Y2 { get; }
      IPlot Y3 { get; }
      IPlot Y4 { get; }
      IPlot Y5 { get; }
      IPlot Y6 { get; }
      IPlot Y7 { get; }
      IPlot Y8 { get; }
      string Name { get; }
    }
    /// <summary>
    /// Four leaf names shared by the eight plot classes.
    /// </summary>
    public interface IPlot {
      string Visible { get; }
      string PlotColor { get; }
      string Thickness { get; }
      string PlotStyle { get; }
    }
    /// <summary>
    /// Three font children for axis titles, scale text and legend.
    /// </summary>
    public interface IGraphTextPreference {
      IFontPreference AxisTitle { get; }
      IFontPreference ScaleText { get; }
      IFontPreference Legend { get; }
    }
    /// <summary>
    /// Single leaf name under the Preference.Scale scope.
    /// </summary>
    public interface IGraphScalePreference {
      string LogTickedDecadeCount   { get; }
    }
    /// <summary>
    /// The list subtree has only one child.
    /// </summary>
    public interface IList {
      IListDatum Datum { get; }
    }
    /// <summary>
    /// Name and Unit for a list entry.
    /// </summary>
    public interface IListDatum {
      string Name { get; }
      string Unit { get; }
    }
    /// <summary>
    /// The scalar subtree has only one child.
    /// </summary>
    public interface IScalar {
      IScalarDatum Datum { get; }
    }
    /// <summary>
    /// Name, Value and Unit for a scalar entry.
    /// </summary>
    public interface IScalarDatum {
      string Name { get; }
      string Value { get; }
      string Unit { get; }
    }
    /// <summary>
    /// Setup-level visibility names for graph, list and scalar.
    /// </summary>
    public interface IAnalysisPreference {
      string GraphVisible { get; }
      string ListVisible { get; }
      string ScalarVisible { get; }
    }
    /// <summary>
    /// Two colour names plus a font child, used by the point annotation.
    /// </summary>
    public interface ITextPreference {
      string ForeColor { get; }
      string BackColor { get; }
      IFontPreference Font { get; }
    }
    /// <summary>
    /// Font name, relative size and size. Implemented by the annotation font and the three graph
    /// text fonts.
    /// </summary>
    public interface IFontPreference {
      string FontName { get; }
      string RelativeSize { get; }
      string Size { get; }
    }
  }
}
