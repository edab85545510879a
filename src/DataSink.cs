using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using IDataSink = Agilent.B1500.Analysis.Methods.ServiceInterface.IDataSink;

namespace Agilent.B1500.Analysis.Methods
{
	/// <remarks>
	/// Although this class is exposed as a public class and has a public default ctor, it is intended to be used only the product modules in headless.
	/// So the public ctor is used only when it is needed to instantiate this object in the product modules by the reflection mechanism.
	/// You never have to instantiate this class directly in product modules and let users instantiate it.
	/// To use this class, you should instantiate from ISystemConfigurator interface.
	/// </remarks>
	public class DataSink: AutoMarshalByRefObject, IDataSink
	{
		/// <summary>
		/// Empty has no buffer, so Add does nothing, Count is 0 and MaxStep is -1.
		/// </summary>
		public static readonly DataSink Empty = new DataSink(0, 0);

		private QualifiedDoubleVectorCollection buffer;
		private IDatumDescriptorSet descriptors;
		private int partitionSize;

		public DataSink(int dimension, int partitionSize)
			: this(CreateDefaultDescriptorSet(dimension), partitionSize)
		{
		}

		private static DatumDescriptorSet CreateDefaultDescriptorSet(int dimension)
		{
			DatumDescriptorSet ret = new DatumDescriptorSet();
			for (int i=0; i<dimension; i++)
			{
				// Descriptors are named by position; dimension 3 gives "0", "1" and "2".
				ret.Add(new DatumDescriptor(i.ToString()));
			}
			return ret;
		}

		public DataSink(IDatumDescriptorSet argDescriptors, int argPartitionSize)
		{
			if (argDescriptors == null)
			{
				throw new System.ArgumentNullException();
			}
			if (argPartitionSize < 0)
			{
				throw new System.ArgumentException();
			}

			descriptors = argDescriptors;
			partitionSize = argPartitionSize;
			// With no buffer, Add and AddRange discard data, the indexer returns null, and Count
			// stays 0, so MaxStep never divides by a zero partitionSize.
			if ((partitionSize == 0) || (descriptors.Count == 0))
			{
				buffer = null;
			}
			else
			{
				buffer = new QualifiedDoubleVectorCollection(descriptors.Count);
			}
		}

		public IDatumDescriptorSet Descriptors
		{
			get { return descriptors; }
		}

		public IQualifiedDouble [] this[int index]
		{
			get
			{
				// A copy of the array is returned, so callers cannot replace values held in the
				// buffer.
				return (buffer != null)? ( IQualifiedDouble [] )buffer[index].Clone() : null ;
			}
		}

		public int Count
		{
			get	{ return buffer != null ? buffer.Count : 0; }
		}

		public int Dimension
		{
			get	{ return buffer != null ? buffer.Dimension : 0 ; }
		}

		public int PartitionSize
		{
			get	{ return partitionSize; }
		}

		public int MaxStep
		{
			// This is the step that holds the last record. For partitionSize 10 and Count 25:
			// (25-1)/10 = 2.
			get { return (Count > 0)? (Count-1)/partitionSize : -1; }
		}

		public int GetMaxIndex(int step)
		{
			if ((step < 0) || (step > MaxStep))
			{
				return -1;
			}

			// This is the last index within the step, capped at partitionSize-1. For Count 25 and
			// partitionSize 10, step 0 gives 9 and step 2 gives 25-20-1 = 4.
			int ret = Count - step * partitionSize - 1;
			if (ret < 0)
			{
				ret = -1;
			}
			if (ret >= partitionSize)
			{
				ret = partitionSize - 1;
			}

			return ret;
		}

		public void Add(IQualifiedDouble [] argData)
		{
			if ( buffer != null )
			{
				buffer.Add( argData ) ;
			}
		}

		public void AddRange(IQualifiedDouble [][] argData)
		{
			if ( buffer != null )
			{
				buffer.AddRange( argData ) ;
			}
		}
	}
}
