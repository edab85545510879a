namespace Agilent.B1500.Analysis.Methods {
	using System;
	using System.Xml.Serialization;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Runtime.Remoting;

	using Agilent.B1500.DataModels;
	using Agilent.B1500.Transport;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;


	/// <summary>
	/// ScalarAnalysisSetup contains <see cref="NumericScalarDatumSetup">scalar data</see> reduction setups.
	/// </summary>
	[ XmlRoot( "ScalarAnalysisSetup", Namespace=AnalysisMethodsVersion.XmlNamespace ) ]
	public class ScalarAnalysisSetup : AutoMarshalByRefObject, IScalarAnalysisSetup, ICloneable
	{
		object               exclusive;
		ArrayList            items;
		IdentifiableScriptObjectPool pool;
		NamedScalarSet       scalarDataSet;
		NamedVectorSet       vectorDataSet;
		// internal
		AnalysisMarker			marker;		// Analysis Marker Fix for CQ-52943

		/// <summary>
		/// Default constructor
		/// </summary>
		public ScalarAnalysisSetup()
		{
			exclusive     = new object();
			items         = new ArrayList();
			scalarDataSet = NamedScalarSet.Empty;
			vectorDataSet = NamedVectorSet.Empty;
			pool          = new IdentifiableScriptObjectPool();
			marker        = null;				// Analysis Marker Fix for CQ-52943
		}
		/// <summary>
		/// Protected Copy Constructor
		/// </summary>
		protected ScalarAnalysisSetup( ScalarAnalysisSetup org )
		{
			exclusive     = new object();
			items         = new ArrayList();
			foreach ( NumericScalarDatumSetup item in org.items )
			{
				// A copied item gets only a cloned descriptor and SnapValueIO. The data sets and
				// pool start empty, as with the default constructor.
				NumericScalarDatumSetup copy = new NumericScalarDatumSetup( item.Descriptor.Clone() );
				copy.SnapValueIO = item.SnapValueIO;
				items.Add( copy );
			}
			scalarDataSet = NamedScalarSet.Empty;
			vectorDataSet = NamedVectorSet.Empty;
			
			pool          = new IdentifiableScriptObjectPool();
		}
		#region IScalarDataSetup interface

		/// <summary>
		/// Setup for the data at the given <paramref name="index"/>
		/// </summary>
		[ XmlIgnore ]
		public INumericScalarDatumSetup this[ int index ]
		{
			get 
			{
				INumericScalarDatumSetup result;
				lock ( exclusive ) { result = (INumericScalarDatumSetup) items[ index ]; }
				return result;
			}
		}
		
		/// <summary>
		/// Array of setups for all the scalar data
		/// </summary>
		[ XmlIgnore ]
		public NumericScalarDatumSetup[] Items
		{
			get 
			{
				NumericScalarDatumSetup[] result;
				// This returns a snapshot array: later Add or Remove calls do not change it, but
				// its elements are the stored setups themselves.
				lock ( exclusive ) { result = (NumericScalarDatumSetup[]) items.ToArray( typeof( NumericScalarDatumSetup ) ); }
				return result;
			}
		}

		/// <summary>
		/// Serialization interface
		/// </summary>
		[ XmlArrayItem( typeof( NumericScalarDatumSetup ) ) ]
		public NumericScalarDatumSetup[] ItemsIO
		{
			get 
			{
				NumericScalarDatumSetup[] result;
				lock ( exclusive ) 
				{ 
					// Reading ItemsIO rebuilds the object pool, so serialization can throw
					// DuplicateDatumNameException.
					UpdateObjectPool();
					result = (NumericScalarDatumSetup[]) items.ToArray( typeof( NumericScalarDatumSetup ) ); 
				}
				return result;
			}
			set 
			{ 
				lock ( exclusive ) 
				{ 
					if ( value == null )
					{
						throw new ArgumentNullException();
					}
					items = new ArrayList();
					for ( int i = 0; i < value.Length; i++ )
					{
						items.Add( value[ i ] );
					}
				}
			}
		}
		
		[ XmlIgnore ]
		IDatumDescriptor [] IScalarAnalysisSetup.Descriptors
		{
			get 
			{ 
				ArrayList result;
				lock ( exclusive ) 
				{
					result = new ArrayList();
					for ( int i = 0; i < items.Count; i++ )
					{
						NumericScalarDatumSetup setup = items[ i ] as NumericScalarDatumSetup;
						if ( setup != null )
						{
							// Entries that are not NumericScalarDatumSetup are skipped, and each
							// descriptor returned is a copy.
							result.Add( new DatumDescriptor( setup.Descriptor ) );
						}
					}
				}
				return (IDatumDescriptor[]) result.ToArray( typeof( IDatumDescriptor ) ); 
			}
		}

		#endregion
		#region ICloneable Members

		/// <summary>
		/// Creates a copy of this setup
		/// </summary>
		public object Clone()
		{
			return new ScalarAnalysisSetup( this );
		}

		#endregion
		/// <summary>
		/// The number of scalar datum setups in this collection
		/// </summary>
		public int Count
		{
			get { lock ( exclusive ) { return items.Count; } }
		}

		/// <summary>
		/// Returns the index of the requested 
		/// </summary>
		public int IndexOf( INumericScalarDatumSetup argSetup )
		{
			lock ( exclusive ) 
			{ 
				return items.IndexOf( argSetup ); 
			}
		}

		/// <summary>
		/// true if IndexOf() >= 0
		/// </summary>
		public bool Contains( INumericScalarDatumSetup argSetup )
		{
			lock ( exclusive ) 
			{ 
				// The nested lock inside IndexOf is allowed because Monitor locks are reentrant on
				// the same thread.
				return ( IndexOf( argSetup ) >= 0 ); 
			}
		}

		/// <summary>
		/// Add a scalar datum setup
		/// </summary>
		public int Add( NumericScalarDatumSetup datum )
		{
			lock ( exclusive ) 
			{
				// A new setup gets the current marker so it matches the setups already updated by
				// SetMarker.
				datum.SetMarker( marker );			// Analysis Marker Fix for CQ-52943
				return items.Add( datum );
			}
		}

		/// <summary>
		/// Adds a scalar datum setup for the datum defined by descriptor
		/// </summary>
		public int Add( DatumDescriptor descriptor )
		{
			lock ( exclusive ) 
			{
				NumericScalarDatumSetup datum = new NumericScalarDatumSetup( descriptor );
				datum.SetMarker( marker );			// Analysis Marker Fix for CQ-52943
				return items.Add( datum );
			}
		}

		/// <summary>
		/// To remove scalar data setup from the list
		/// </summary>
		/// <param name="argIndex">index of the scalar data setup to be removed</param>
		public void RemoveAt( int argIndex )
		{
			lock ( exclusive ) 
			{
				items.RemoveAt( argIndex );
			}
		}

		/// <summary>
		/// remove all items (clear)
		/// </summary>
		public void Clear()
		{
			lock ( exclusive ) 
			{
				items.Clear();
			}
		}
		
		/// <summary>
		/// sets the new values for this collection of scalars
		/// </summary>
		void IScalarAnalysisSetup.SetValues( IDatumDescriptor[] values )
		{
			lock ( exclusive ) 
			{
				Throw.ForNull( values );
				// The descriptor set includes the current items' descriptors, so it must be built
				// before Clear. Values not found there are dropped, and a value given twice yields
				// two setups.
				IDatumDescriptorSet descriptors = GetDataSetDescriptors();
				items.Clear();
				for ( int i = 0; i < values.Length; i++ )
				{
					int index = descriptors.IndexOf( values[ i ] );
					if ( index >= 0 )
					{
						DatumDescriptor descriptor = new DatumDescriptor( descriptors[ index ] );
						NumericScalarDatumSetup setup = new NumericScalarDatumSetup( descriptor );
						setup.SetMarker( marker );		// Analysis Marker Fix for CQ-52943
						items.Add( setup );
					}
				}
			}		
		}
		
		/// <summary>
		/// Obtains the scalar data descriptors available for analysis
		/// </summary>
		public IDatumDescriptorSet GetDataSetDescriptors()
		{
			IDatumDescriptorSet result;
			lock ( exclusive ) 
			{
				DatumDescriptorSet set = new DatumDescriptorSet();
				// Items come first, then vectors, then scalars; for an equal descriptor only the
				// first occurrence is kept.
				foreach ( NumericScalarDatumSetup datum in items )
				{
					if ( !set.Contains( datum.Descriptor ) )
					{
						set.Add( new DatumDescriptor( datum.Descriptor ) );
					}
				}
				foreach ( IDatumDescriptor descriptor in vectorDataSet.Descriptors )
					if ( !set.Contains( descriptor ) )
						set.Add( new DatumDescriptor( descriptor ) );
				
				foreach ( IDatumDescriptor descriptor in scalarDataSet.Descriptors )
				{
					if ( !set.Contains( descriptor ) )
					{
						set.Add( new DatumDescriptor( descriptor ) );
					}
				}
				result = set;
			}
			return result;
		}

		// Analysis Marker Fix for CQ-52943
		/// <summary>
		/// Sets the marker for the analyzed data.
		/// </summary>
		/// <param name="marker">the current marker</param>
		internal void SetMarker( AnalysisMarker marker )
		{
			lock ( exclusive ) 
			{
				this.marker = marker;
				foreach ( NumericScalarDatumSetup setup in items )
					setup.SetMarker( marker );
			}
		}
		#region Internal

		internal NamedVectorSet VectorDataSet
		{
			get 
			{
				NamedVectorSet result;
				lock ( exclusive ) { result = vectorDataSet; }
				return result;
			}
			set
			{
				lock ( exclusive )
				{
					// Null is replaced by Empty so that later enumerations need no null check. The
					// field is assigned before UpdateObjectPool runs, so it keeps the new value
					// even if that call throws.
					vectorDataSet = ( value != null ) ? value : NamedVectorSet.Empty;
					UpdateObjectPool();
				}
			}

		}

		internal NamedScalarSet ScalarDataSet
		{
			get 
			{ 
				NamedScalarSet result;
				lock ( exclusive ) { result = scalarDataSet; }
				return result;
			}
			set 
			{ 
				lock ( exclusive ) 
				{ 
					scalarDataSet = ( value != null ) ? value : NamedScalarSet.Empty; 
					UpdateObjectPool();
				}
			}
		}

		void IScalarAnalysisSetup.CollectData()
		{
			lock ( exclusive ) 
			{
				UpdateObjectPool();
			}
		}

		void UpdateObjectPool()
		{
			// Each rebuild starts a fresh pool from a copy of the built-in script objects, so
			// removed data does not stay in the pool.
			pool = new IdentifiableScriptObjectPool( (IdentifiableScriptObjectPool) IdentifiableScriptObjectPool.CreateBuiltinScriptObjectPool() );

			StringCollection nameList = new StringCollection();
			ArrayList duplicateNameList = new ArrayList();

			// check for duplicate names
			// no duplicate names should be within those vectors to be used as source for the evaluation
			// one of the vectors must have unique names
			foreach ( IDatumDescriptor descriptor in vectorDataSet.Descriptors )
			{
				// A name that appears in both the vector and scalar sets counts as a duplicate. A
				// name seen three times is listed twice in the exception.
				if ( nameList.Contains( descriptor.Name ) )
				{
					duplicateNameList.Add( descriptor.Name );
				}
				nameList.Add( descriptor.Name );
			}
			foreach ( IDatumDescriptor descriptor in scalarDataSet.Descriptors )
			{
				if ( nameList.Contains( descriptor.Name ) )
				{
					duplicateNameList.Add( descriptor.Name );
				}
				nameList.Add( descriptor.Name );
			}
			if ( duplicateNameList.Count > 0 )
			{
				// This throws after the pool field has been reset to the built-in objects only,
				// and before any item receives the new pool.
				throw new DuplicateDatumNameException( (string[])duplicateNameList.ToArray( typeof( string ) ) );
			}

			// fill the object pool
			foreach ( IDatumDescriptor descriptor in vectorDataSet.Descriptors )
			{
				// Vectors enter the pool as named Constants, while scalars are added as their own
				// objects.
				pool.Add( new Constant( descriptor.Name, (ScriptDataType)vectorDataSet[ descriptor ] ) );
			}
			foreach ( IDatumDescriptor descriptor in scalarDataSet.Descriptors )
			{
				pool.Add( (IdentifiableScriptObject)scalarDataSet[ descriptor ] );
			}

			foreach ( NumericScalarDatumSetup setup in items )
			{
				setup.SetObjectPool( pool );
			}
		}
		public void Pack( IParameterPack package, AnalysisSuiteTransportTraits.IScalar traits )
		{
			// Each item is packed with its position as its index.
			for( int i = 0; i < items.Count; i++ )
				Items[ i ].Pack( package, traits.Datum, i );
		}

		public void Unpack( IParameterPack package, AnalysisSuiteTransportTraits.IScalar traits )
		{
			// Unpack replaces all current items. Add gives each unpacked setup the current marker.
			Clear();
			int[] allIndices = package.Parameters.IndicesOf( traits.Datum.Name );
			for( int i = 0; i < allIndices.Length; i++ )
			{	
				// The stored parameter index is used, not the loop counter, so the original
				// indices survive gaps.
				int index = package.Parameters[ allIndices[ i ] ].Index;
				NumericScalarDatumSetup datum = new NumericScalarDatumSetup();
				datum.Unpack( package, traits.Datum, index );
				Add( datum );
			}
		}

		#endregion

	} // class ScalarAnalysisSetup
} // namespace Agilent.B1500.Analysis.Methods
