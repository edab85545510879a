using System;
using System.Collections.Generic;
using System.Threading;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

using Agilent.B1500.Scripting;
using System.Xml.Serialization;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Analysis suite data stream class.
	/// This class has been designed for class inheriting.
	/// </summary>
	public class DataStream: AutoMarshalByRefObject, IDataStream
	{
		/// <summary>
		/// Upper bound on the number of rows returned by a single Read call.
		/// </summary>
		private const int maxReadCount = 8192;

		public static readonly DataStream Empty;
		/// <summary>
		/// A shared, already sealed stream, so any write to it throws.
		/// </summary>
		static DataStream() { Empty = new DataStream(); Empty.Seal(); }

		private DataStream():this( Agilent.B1500.Analysis.Methods.DataSink.Empty ) { }


		public DataStream( int dimension, int partitionSize ):this( new DataSink(dimension,partitionSize) )
		{
		}

		protected DataStream( DataSink argDataSink )
		{
			if ( argDataSink == null )
			{
				throw new ArgumentNullException();
			}
			this.mutex = new Mutex();
			this.readIndex = 0;
			this.isSealed = false;
			this.partitioning = false;
			this.dataSink = argDataSink;
		}

		/// <summary>
		/// Return the class that holds actual data
		/// </summary>
		[XmlIgnore]
		public IDataSink DataSink
		{
			get
			{
				return this.dataSink;
			}
		}

		/// <summary>
		/// Returns actual sink
		/// </summary>
		/// <returns>DataSink instance for read/write</returns>
		protected DataSink GetDataSink()
		{
			return dataSink;
		}

		private DataSink dataSink = null;
		private Mutex mutex;
		private int readIndex;
		private bool partitioning;
		private volatile bool isSealed;

		/// <summary>
		/// Replaces the sink outright. Array.Clone copies only the outer array, so the row arrays
		/// are still shared with the caller.
		/// </summary>
		protected void SetDataSuite( IQualifiedDouble[][] argBuffer, IDatumDescriptorSet argDescriptors, int argPartitionSize )
		{
			try 
			{
				this.dataSink = new DataSink( argDescriptors, argPartitionSize );
				this.dataSink.AddRange( (IQualifiedDouble[][]) argBuffer.Clone() );
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Takes no lock.
		/// </summary>
		protected void GetDataSuite( out IQualifiedDouble[][] argBuffer, out IDatumDescriptorSet argDescriptors, out int argPartitionSize )
		{
			IQualifiedDouble[][] buffer = new IQualifiedDouble[ this.dataSink.Count ][];
			for ( int index = 0; index < this.dataSink.Count; index++ )
			{
				buffer[ index ] = this.dataSink[ index ];
			}
			argBuffer = buffer;
			argDescriptors = this.dataSink.Descriptors;
			argPartitionSize = this.dataSink.PartitionSize;
		}

		/// <summary>
		/// Stream's dimension
		/// </summary>
		[XmlIgnore]
		public int Dimension
		{
			get
			{
				return this.dataSink.Dimension;
			}
		}

		/// <summary>
		/// Stream's partition size
		/// </summary>
		[XmlIgnore]
		public int PartitionSize
		{
			get
			{
				return this.dataSink.PartitionSize;
			}
		}

		/// <summary>
		/// Last read index
		/// </summary>
		[XmlIgnore]
		public int ReadIndex
		{
			get
			{
				return this.readIndex;
			}
		}

		/// <summary>
		/// Flag to indicate a method that pushes data into this stream
		/// finished data writing; This flag is recommended for data sender
		/// to show it ends jobs for data-cooronation.
		/// </summary>
		[XmlIgnore]
		public bool Sealed
		{
			get
			{
				return this.isSealed;
			}
		}

		/// <summary>
		/// The flag is volatile, so other threads see it without taking the mutex.
		/// </summary>
		public void Seal()
		{
			this.isSealed = true;
		}

		/// <summary>
		/// Only rewinds the read position; the stored data is kept.
		/// </summary>
		public void Reset()
		{
			this.mutex.WaitOne();
			try
			{
				this.readIndex = 0;
				this.partitioning = false;
			}
			finally
			{
				this.mutex.ReleaseMutex();
			}
		}

		public Lock CreateLock()
		{
			return new Lock( this.mutex );
		}

		/// <summary>
		/// Read data from this stream. This method reads data from readIndex,
		/// so subsequent invoking of this method reads data beginning from the last read index.
		/// Method generally returns data object array
		/// whose number of elements array indicates the number of accummulated data at that time.
		/// If this stream is sealed and null data come from this stream read, reaching the end,
		/// this stream returns null data array.
		/// </summary>
		/// <returns>reading array of data: null if all of the data is consumed</returns>
		public IQualifiedDouble[][] Read()
		{
			this.partitioning = false;
            if (this.readIndex >= this.dataSink.Count)
            {
                return null;
            }
            if (this.mutex.WaitOne())
			{
				try 
				{
					IQualifiedDouble[][] data = null;
					int readCount = 0;
					bool isInAWindow = false;
					// A read never crosses a partition boundary. With PartitionSize 4, readIndex 2
					// and Count 10, rows 2 and 3 are returned, the read stops at index 4, and
					// Partitioning becomes true. A following read from 4 returns rows 4 to 7.
					for ( int stemp = this.readIndex; readCount < maxReadCount; readCount++ )
					{
						// The boundary check comes before the end check. A read that ends exactly
						// at Count on a partition boundary therefore still sets Partitioning.
						if ( ( ( stemp ) % this.PartitionSize ) == 0 )
						{
							if ( isInAWindow )
							{
								this.partitioning = true;
								break;
							}
						}
						if ( stemp == this.dataSink.Count )
						{
							break;
						}
						if ( ( ( stemp + 1 ) % this.PartitionSize ) == 0 )
						{
							isInAWindow = true; // maturing to the next window
						}
						stemp++;
					}
					data = new IQualifiedDouble[ readCount ][];
					for ( int i = 0; i < readCount; i++ )
					{
						data[ i ] = new IQualifiedDouble[ this.Dimension ];
						for ( int j = 0; j < this.Dimension; j++ )
						{
							// Each row is copied into a new array of Dimension elements.
							data[ i ][ j ] = this.dataSink[ i + this.readIndex ][ j ];
						}
					}
					// The read position only advances while the mutex is held.
					this.readIndex += readCount;
					return data;
				}
				finally
				{
					this.mutex.ReleaseMutex();
				}
			}
			return null;
		}

		/// <summary>
		/// True if the last read stopped at a partition boundary.
		/// </summary>
		public bool Partitioning
		{
			get
			{
				return this.partitioning;
			}
		}

		/// <summary>
		/// Get data without reading.
		/// </summary>
		/// <returns>IQualifiedDouble data array array</returns>
		[Obsolete("Use GetData( int offset, int count ) instead of this.",false)]
		public IQualifiedDouble[][] GetData()
		{
			int count = this.dataSink.Count;
			IQualifiedDouble[][] data = new IQualifiedDouble[ count ][];
			this.partitioning = false;
			if ( this.mutex.WaitOne() )
			{
				try
				{
					for ( int i = 0; i < count; i++ )
					{
						data[ i ] = new IQualifiedDouble[ this.Dimension ];
						for ( int j = 0; j < this.Dimension; j++ )
						{
							data[ i ][ j ] = this.dataSink[ i ][ j ];
						}
					}
				}
				finally
				{
					this.mutex.ReleaseMutex();
				}
			}
			return data;
		}

		/// <summary>
		/// To get this sink's data with no effect to read pointer.
		/// </summary>
		/// <param name="offset">offset of data; supoose 0 comes the data beginning from the tip</param>
		/// <param name="count">retrieval count of data</param>
		/// <returns>data rows, or null if offset is beyond the data</returns>
		public IQualifiedDouble[][] GetData( int offset, int count )
		{
			this.mutex.WaitOne();
			try 
			{
				// Validation happens inside the try, so the mutex is still released when this
				// throws.
				if ( offset < 0 || count < 0 )
				{
					throw new ArgumentException();
				}
				this.partitioning = false;
				int available = this.dataSink.Count - offset;
				if ( available <= 0 )
				{
					return null;
				}
				// Count is clipped to the rows available. With Count 10, offset 7 and count 5,
				// three rows are returned. A count of 0 yields an empty array.
				IQualifiedDouble[][] data = new IQualifiedDouble[ count < available ? count : available ][];
				for ( int i = 0; i < data.Length; i++ )
				{
					// Unlike Read, rows are not copied element by element here.
					data[ i ] = this.dataSink[ offset + i ];
				}
				return data;
			}
			finally
			{
				this.mutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// To reder previously readed data into array.
		/// </summary>
		/// <returns>data array array lefted with readIndex</returns>
		public IQualifiedDouble[][] GetReadData()
		{
			// Returns rows 0 to readIndex-1; after Reset this is an empty array.
			IQualifiedDouble[][] data = new IQualifiedDouble[ this.readIndex ][];
			this.partitioning = false;
			if ( this.mutex.WaitOne() )
			{
				try
				{
					for ( int i = 0; i < this.readIndex; i++ )
					{
						data[ i ] = new IQualifiedDouble[ this.Dimension ];
						for ( int j = 0; j < this.Dimension; j++ )
						{
							data[ i ][ j ] = this.dataSink[ i ][ j ];
						}
					}
				}
				finally
				{
					this.mutex.ReleaseMutex();
				}
			}
			return data;
		}

		protected void WriteImpl( IQualifiedDouble[] argData )
		{
			// The sealed check runs first, so writing to a sealed stream throws even when the data
			// is null.
			if ( this.Sealed )
			{
				throw new InvalidSealedStreamOperationException();
			}
			if ( argData == null )
			{
				throw new ArgumentNullException();
			}
			this.mutex.WaitOne();
			try
			{
				this.dataSink.Add( argData );
			}
			finally
			{
				this.mutex.ReleaseMutex();
			}
		}

		protected void WriteImpl( IQualifiedDouble[][] argData )
		{
			if ( this.Sealed )
			{
				throw new InvalidSealedStreamOperationException();
			}
			if ( argData == null )
			{
				throw new ArgumentNullException();
			}
			this.mutex.WaitOne();
			try
			{
				this.dataSink.AddRange( argData );
			}
			finally
			{
				this.mutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Holds the stream's mutex from construction until Dispose. A Mutex is owned by a thread,
		/// so Dispose must run on the thread that created the lock. The same thread may still call
		/// the stream's locking methods, because a Mutex can be re-acquired by its owner.
		/// </summary>
		public class Lock: IDisposable
		{
			private Mutex mutex;

			public Lock( Mutex mutex )
			{
				Throw.ForNull(this.mutex = mutex);
				this.mutex.WaitOne();
			}

			void IDisposable.Dispose()
			{
				mutex.ReleaseMutex();
			}
		}
	}
}
