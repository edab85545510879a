using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A partitioned stream of data rows.
	/// </summary>
	public interface IDataStream
	{
		IDataSink DataSink { get; }

		int Dimension { get; }

		int PartitionSize { get; }

		int ReadIndex { get; }

		bool Sealed { get; }

		/// <summary>
		/// Marks the end of writing.
		/// </summary>
		void Seal();

		/// <summary>
		/// Moves the read pointer back to the beginning.
		/// </summary>
		void Reset();

		/// <summary>
		/// Reads the unread rows up to the end of the current partition; null when nothing is unread.
		/// </summary>
		IQualifiedDouble[][] Read();

		/// <summary>
		/// True if the last read stopped at a partition boundary.
		/// </summary>
		bool Partitioning { get; }

		/// <summary>
		/// Gets rows without moving the read pointer; null if offset is beyond the data.
		/// </summary>
		IQualifiedDouble[][] GetData(int offset, int count);

		/// <summary>
		/// Gets the rows read so far.
		/// </summary>
		IQualifiedDouble[][] GetReadData();
	}
}
