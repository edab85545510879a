/*
 * Describes one endpoint of an analysis line: either a fixed X/Y pair or a point found by
 * searching measured data, with Type choosing which one is used. Both sub-settings are kept
 * whatever Type is, and Pack writes both, so switching Type does not lose the other. Apply turns
 * the chosen point into coordinates on a cursor against a given Y axis. For a data point, it asks
 * the data search for an index and reads X and Y at that index from the suite's analyzer.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	[XmlRoot("AutoAnalysisLinePoint", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class AutoAnalysisLinePoint : AutoMarshalByRefObject, IAutoAnalysisLinePoint, ICloneable
	{
		#region fields
		private AutoAnalysisPointType _type;
		[XmlIgnore]
		public AutoAnalysisPointType Type { get { return _type; } set { _type = value; } }
		[XmlElement("AutoAnalysisLinePoint.Type")]
		public int TypeIO { get { return (int)_type; } set { _type = (AutoAnalysisPointType)value; } }

		private AutoAnalysisPointByXY _xy;
		[XmlIgnore]
		IAutoAnalysisPointByXY IAutoAnalysisLinePoint.XY { get { return _xy; } }
		[XmlIgnore]
		public AutoAnalysisPointByXY XY { get { return _xy; } }
		[XmlElement("AutoAnalysisLinePoint.XY")]
		public AutoAnalysisPointByXY XYIO { get { return (AutoAnalysisPointByXY)_xy.Clone(); } set { _xy = (AutoAnalysisPointByXY)value.Clone(); } }

		private AutoAnalysisPointByData _data;
		[XmlIgnore]
		IAutoAnalysisPointByData IAutoAnalysisLinePoint.Data { get { return _data; } }
		[XmlIgnore]
		public AutoAnalysisPointByData Data { get { return _data; } }
		[XmlElement("AutoAnalysisLinePoint.Data")]
		public AutoAnalysisPointByData DataIO { get { return (AutoAnalysisPointByData)_data.Clone(); } set { _data = (AutoAnalysisPointByData)value.Clone(); } }
		#endregion

		#region constructor
		public AutoAnalysisLinePoint()
		{
			_type = AutoAnalysisPointType.XY;
			_xy = new AutoAnalysisPointByXY();
			_data = new AutoAnalysisPointByData();
		}

		/// <summary>
		/// Type stays XY as set by the parameterless constructor.
		/// </summary>
		public AutoAnalysisLinePoint(string x, string y)
			: this()
		{
			_xy.X = x;
			_xy.Y = y;
		}

		public AutoAnalysisLinePoint(string datum, string value, string startAtDatum, string startAtValue)
			: this()
		{
			// Switches Type to Data. The XY part keeps its defaults from the parameterless
			// constructor.
			_type = AutoAnalysisPointType.Data;
			_data.Datum = datum;
			_data.Value = value;
			_data.StartAtDatum = startAtDatum;
			_data.StartAtValue = startAtValue;
		}

		/// <summary>
		/// Both sub-settings are cloned, so a copied point shares no objects with the original.
		/// </summary>
		protected AutoAnalysisLinePoint(AutoAnalysisLinePoint org)
		{
			_type = org._type;
			_xy = (AutoAnalysisPointByXY)org._xy.Clone();
			_data = (AutoAnalysisPointByData)org._data.Clone();
		}
		#endregion

		#region object members
		public object Clone()
		{
			return new AutoAnalysisLinePoint(this);
		}
		#endregion

		#region public members
		internal void Apply(AnalysisCursor cursor, AnalysisSuite suite, IAxisSetup targetYAxis, bool interpolation, int analysisStartStep)
		{
			// Unlike the line and marker Apply methods, this one throws on missing input instead
			// of returning quietly.
			if (cursor == null || suite == null || targetYAxis == null)
			{
				throw new ArgumentNullException();
			}
			// A Type that is neither XY nor Data leaves the cursor unchanged.
			if (Type.Equals(AutoAnalysisPointType.XY))
			{
				cursor.SetPoint(XY.EvalX, XY.EvalY, targetYAxis);
			}
			if (Type.Equals(AutoAnalysisPointType.Data))
			{
				double index;
				try
				{
					Data.Analyze(suite, interpolation, analysisStartStep, out index);
				}
				catch
				{
					throw;
				}
				// A negative index from the search means no matching data point was found.
				if (index < 0)
				{
					throw new AutoAnalysisDataNotFoundException();
				}
				// X is read through the graph's X-axis descriptor and Y through the target axis's
				// descriptor, so one index yields a point plotted on the line's own axis.
				IDatumDescriptor dx = suite.Setup.Vector.Graph.XAxis.Descriptor;
				IDatumDescriptor dy = targetYAxis.Descriptor;
				cursor.SetPoint(suite.Setup.Vector.Analyzer.GetValue(dx, index).Value, suite.Setup.Vector.Analyzer.GetValue(dy, index).Value, targetYAxis);
			}
		}

		/// <summary>
		/// Writes both the XY and the data settings, all at index 0, regardless of Type.
		/// </summary>
		public void Pack(IParameterPack package, AutoAnalysisTransportTraits.IPoint traits)
		{
			package.AddParameter(traits.Type, 0, (int)Type);
			package.AddParameter(traits.XY.X, 0, _xy.X);
			package.AddParameter(traits.XY.Y, 0, _xy.Y);
			package.AddParameter(traits.Data.Var, 0, _data.Datum);
			package.AddParameter(traits.Data.Condition, 0, _data.Value);
			package.AddParameter(traits.Data.Start, 0, _data.StartAt);
			package.AddParameter(traits.Data.StartVar, 0, _data.StartAtDatum);
			package.AddParameter(traits.Data.StartCondition, 0, _data.StartAtValue);
		}

		/// <summary>
		/// Every parameter is optional, and a missing one leaves the current value in place.
		/// </summary>
		public void Unpack(IParameterPack package, AutoAnalysisTransportTraits.IPoint traits)
		{
			Parameter p;

			p = package.Parameters[traits.Type];
			if (p != null) { var value = default(int); p.GetValue(ref value); Type = (AutoAnalysisPointType)value; }

			p = package.Parameters[traits.XY.X];
			if (p != null) { var value = string.Empty; p.GetValue(ref value); _xy.X = value; }
			p = package.Parameters[traits.XY.Y];
			if (p != null) { var value = string.Empty; p.GetValue(ref value); _xy.Y = value; }
			
			p = package.Parameters[traits.Data.Var];
			if (p != null) { var value = string.Empty; p.GetValue(ref value); _data.Datum = value; }
			p = package.Parameters[traits.Data.Condition];
			if (p != null) { var value = string.Empty; p.GetValue(ref value); _data.Value = value; }
			p = package.Parameters[traits.Data.Start];
			if (p != null) { var value = default(bool); p.GetValue(ref value); _data.StartAt = value; }
			p = package.Parameters[traits.Data.StartVar];
			if (p != null) { var value = string.Empty; p.GetValue(ref value); _data.StartAtDatum = value; }
			p = package.Parameters[traits.Data.StartCondition];
			if (p != null) { var value = string.Empty; p.GetValue(ref value); _data.StartAtValue = value; }
		}
		#endregion
	}
}
