/*
 * Locates a data point by search and moves the suite graph's analysis marker there. Apply enables
 * the marker and runs the search. It then either splits the found index into a partition step and
 * a remainder, or disables the marker and throws when nothing is found. AutoAnalysisLine.Apply
 * reaches the marker through the same setup path for tangent and regression lines.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	[XmlRoot("AutoAnalysisMarker", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class AutoAnalysisMarker : AutoMarshalByRefObject, IAutoAnalysisMarker, ICloneable
	{
		#region fields
		/// <summary>
		/// Apply does not read this flag, so the caller decides whether to call Apply or Disable.
		/// </summary>
		private bool _enabled;
		[XmlElement("AutoAnalysisMarker.Enabled")]
		public bool Enabled { get { return _enabled; } set { _enabled = value; } }

		private AutoAnalysisPointByData _data;
		[XmlIgnore]
		IAutoAnalysisPointByData IAutoAnalysisMarker.Data { get { return _data; } }
		[XmlIgnore]
		public AutoAnalysisPointByData Data { get { return _data; } }
		[XmlElement("AutoAnalysisMarker.Data")]
		public AutoAnalysisPointByData DataIO { get { return (AutoAnalysisPointByData)_data.Clone(); } set { _data = (AutoAnalysisPointByData)value.Clone(); } }
		#endregion

		#region constructor
		public AutoAnalysisMarker()
		{
			_enabled = false;
			_data = new AutoAnalysisPointByData();
		}

		/// <summary>
		/// The data search setting is cloned so the copy can be edited independently.
		/// </summary>
		protected AutoAnalysisMarker(AutoAnalysisMarker org)
		{
			_enabled = org._enabled;
			_data = (AutoAnalysisPointByData)org._data.Clone();
		}
		#endregion

		#region object members
		public object Clone()
		{
			return new AutoAnalysisMarker(this);
		}
		#endregion

		#region public members
		internal void Apply(AnalysisSuite suite, bool interpolation, int analysisStartStep)
		{
			// A null suite is ignored rather than reported.
			if (suite == null)
			{
				return;
			}
			AnalysisMarker marker = suite.Setup.Vector.Graph.Operation.Marker;
			marker.Enabled = true;
			double index;
			double partitionSize = suite.Setup.Vector.Stream.PartitionSize;
			Data.Analyze(suite, interpolation, analysisStartStep, out index);
			if (index<0)
			{
				marker.Enabled = false;
				throw new AutoAnalysisDataNotFoundException();
			}
			// The index is split by partition size: index 47 with partition size 20 gives
			// CurrentIndex 7 and CurrentStep 2.
			marker.CurrentIndex = index % partitionSize;
			marker.CurrentStep = (int)(index / partitionSize);
		}

		internal void Disable(AnalysisSuite suite)
		{
			if (suite == null)
			{
				return;
			}
			AnalysisMarker marker = suite.Setup.Vector.Graph.Operation.Marker;
			marker.Enabled = false;
		}

		/// <summary>
		/// All values are written at index 0, using the same data trait names as a line point.
		/// </summary>
		public void Pack(IParameterPack package, AutoAnalysisTransportTraits.IMarker traits)
		{
			package.AddParameter(traits.Enabled, 0, _enabled);
			package.AddParameter(traits.Data.Var, 0, _data.Datum);
			package.AddParameter(traits.Data.Condition, 0, _data.Value);
			package.AddParameter(traits.Data.Start, 0, _data.StartAt);
			package.AddParameter(traits.Data.StartVar, 0, _data.StartAtDatum);
			package.AddParameter(traits.Data.StartCondition, 0, _data.StartAtValue);
		}

		public void Unpack(IParameterPack package, AutoAnalysisTransportTraits.IMarker traits)
		{
			// A null package is rejected before any field changes, and a missing parameter keeps
			// the current value.
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			Parameter p;

			p = package.Parameters[traits.Enabled];
			if (p != null) { bool value = false; p.GetValue(ref value); _enabled = value; }

			p = package.Parameters[traits.Data.Var];
			if (p != null) { string value = string.Empty; p.GetValue(ref value); _data.Datum = value; }
			p = package.Parameters[traits.Data.Condition];
			if (p != null) { string value = string.Empty; p.GetValue(ref value); _data.Value = value; }
			p = package.Parameters[traits.Data.Start];
			if (p != null) { bool value = false; p.GetValue(ref value); _data.StartAt = value; }
			p = package.Parameters[traits.Data.StartVar];
			if (p != null) { string value = string.Empty; p.GetValue(ref value); _data.StartAtDatum = value; }
			p = package.Parameters[traits.Data.StartCondition];
			if (p != null) { string value = string.Empty; p.GetValue(ref value); _data.StartAtValue = value; }
		}
		#endregion
	}
}
