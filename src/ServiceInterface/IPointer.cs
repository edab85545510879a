using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A pointer on a data point of the graph.
	/// </summary>
	public interface IPointer
	{
		/// <summary>
		/// Gets the X and Y data at the pointer.
		/// </summary>
		void GetData(out IQualifiedDouble x, out IQualifiedDouble y);

		/// <summary>
		/// Moves the pointer by the specified offset in data index.
		/// </summary>
		void MoveOffset(double offsetIndex);

		/// <summary>
		/// Gets or sets the shape of the pointer.
		/// </summary>
		PointerShape Shape { get; set; }

		/// <summary>
		/// Gets or sets the label string.
		/// </summary>
		string Label { get; set; }

		/// <summary>
		/// Gets the description.
		/// </summary>
		IPointDescription Description { get; }
	}
}
