using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Remoting;

using Agilent.B1500.DataModels;
using Agilent.B1500.Transport;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface; 

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// class <c>VectorAnalysisSetup</c> implements a container for Vector Analysis Setups.
	/// </summary>
	[ XmlRoot( "VectorAnalysisSetup", Namespace=AnalysisMethodsVersion.XmlNamespace ) ]
	public class VectorAnalysisSetup : AutoMarshalByRefObject, IVectorAnalysisSetup, ICloneable
	{
		// internal
		NamedDataStream      stream;
		NamedVectorSet       vectorSet;

		// the two main sections of the VectorAnalysisSetup
		GraphAnalysisSetup   graph;
		ListAnalysisSetup    list;

		VectorDataAnalyzer analyzer;

		/// <summary>
		/// Dafault constructor.
		/// </summary>
		public VectorAnalysisSetup() : base()
		{
			// Starts on empty data so graph and list never see a null analyzer; real data arrive
			// through SetDataStream.
			stream    = NamedDataStream.Empty;
			vectorSet = NamedVectorSet.Empty;
			analyzer  = VectorDataAnalyzer.Empty;
			graph     = new GraphAnalysisSetup( analyzer );
			list      = new ListAnalysisSetup();
		}

		/// <summary>
		/// Protected copy constructor.
		/// </summary>
		/// <param name="org">origin to copy from.</param>
		protected VectorAnalysisSetup( VectorAnalysisSetup org ) : base()
		{
			// Only the graph and list sections are copied; the clone holds no data until
			// SetDataStream is called on it.
			stream    = NamedDataStream.Empty;
			vectorSet = NamedVectorSet.Empty;
			analyzer  = VectorDataAnalyzer.Empty;
			graph     = (GraphAnalysisSetup) org.graph.Clone();
			list      = (ListAnalysisSetup)  org.list.Clone();
		}
		/// <summary>
		/// Clone method.
		/// </summary>
		/// <returns>a copy of this VectorAnalysisSetup.</returns>
		public object Clone()
		{
			return new VectorAnalysisSetup( this );
		}

		INamedDataStream IVectorAnalysisSetup.GetStream()
		{
			return stream;
		}

		/// <summary>
		/// Named DataStream
		/// </summary>
		[ XmlIgnore ]
		public NamedDataStream Stream
		{
			get { return stream; }
		}

		internal void SetDataStream( NamedDataStream argStream )
		{
			// Null maps to the empty stream so Stream never returns null. The analyzer is built
			// before both sections are assigned to it, so they read the same sink.
			stream = ( argStream != null ) ? argStream : NamedDataStream.Empty;
			analyzer = new VectorDataAnalyzer( stream.DataSink );
			graph.Assign( analyzer );
			list.Assign( analyzer );
		}

		internal NamedVectorSet VectorDataSet
		{
			get { return vectorSet; }
			// Null is stored as the empty set, so the getter never returns null.
			set { vectorSet = ( value != null ) ? value : NamedVectorSet.Empty; }
		}

		internal VectorDataAnalyzer Analyzer
		{
			get { return analyzer; }
		}
		/// <summary>
		/// Graph Section (class GraphAnalysisSetup).
		/// </summary>
		[ XmlIgnore ]
		public GraphAnalysisSetup Graph
		{
			get { return graph; }
		}

		[ XmlIgnore ]
		IGraphAnalysisSetup IVectorAnalysisSetup.Graph { get { return graph; } }

		/// <summary>
		/// Alternative graph section for Serialization.
		/// </summary>
		[ XmlElement( "VectorAnalysisSetup.Graph" ) ]
		public GraphAnalysisSetup GraphIO
		{
			get 
			{ 
				return graph; 
			}
			set
			{
				// Cloning needed for setting properties via VB in sytem test under some circumstances...
				graph = (GraphAnalysisSetup) value.Clone();
				// Axes are synced after every replacement of the graph, here and in Unpack. A null
				// value throws in the line above.
				graph.SyncAxes();
			}
		}

		[ XmlIgnore ]
		IGraphPreferenceSetup IVectorAnalysisSetup.GraphPreference
		{
			get { return graph.Preferences; }
		}

		/// <summary>
		/// List Section (class ListAnalysisSetup).
		/// </summary>
		[ XmlIgnore ]
		public ListAnalysisSetup List
		{
			get 
			{ 
				return list; 
			}
		}

		[ XmlIgnore ]
		IListAnalysisSetup IVectorAnalysisSetup.List { get { return list; } }

		/// <summary>
		/// Alternative List section for Serialization.
		/// </summary>
		[ XmlElement( "VectorAnalysisSetup.List" ) ]
		public ListAnalysisSetup ListIO
		{
			get
			{
				return list;
			}
			set
			{
				// Cloning needed for setting properties via VB in sytem test under some circumstances...
				list = (ListAnalysisSetup) value.Clone();
			}
		}

		public void Pack( IParameterPack package, AnalysisSuiteTransportTraits.IVector traits )
		{
			graph.Pack( package, traits.Graph );
			list.Pack( package, traits.List );
		}

		public void Unpack( IParameterPack package, AnalysisSuiteTransportTraits.IVector traits )
		{
			// Sections are read in the order Pack writes them: graph, then list.
			graph.Unpack( package, traits.Graph );
			graph.SyncAxes();
			list.Unpack( package, traits.List );
		}
	}
}
