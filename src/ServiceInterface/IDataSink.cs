using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The rows of measured data behind a data stream. One row holds one value per datum;
	/// PartitionSize rows make one sweep step.
	/// </summary>
	public interface IDataSink
	{
		IDatumDescriptorSet Descriptors { get; }

		/// <summary>
		/// Gets a copy of the row at the given index.
		/// </summary>
		IQualifiedDouble[] this[int index] { get; }

		int Count { get; }

		int Dimension { get; }

		int PartitionSize { get; }

		/// <summary>
		/// Gets the 0-based index of the last step holding data, or -1 without data.
		/// </summary>
		int MaxStep { get; }
	}
}
