namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The pointers of a graph.
	/// </summary>
	public interface IGraphPointerSetup
	{
		/// <summary>
		/// Returns the pointers of the plane of the specified Y axis.
		/// </summary>
		/// <param name="yIndex">The Y axis index.</param>
		/// <param name="residual">The pointers of the other planes.</param>
		IPointer[] Point(int yIndex, out IPointer[] residual);

		/// <summary>
		/// Adds a pointer at the marker to the plane of the specified Y axis.
		/// </summary>
		IPointer Add(int yIndex);

		/// <summary>
		/// Removes the pointer.
		/// </summary>
		void Remove(IPointer item);

		/// <summary>
		/// Removes all pointers.
		/// </summary>
		void Clear();
	}
}
