namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The text annotations of a graph.
	/// </summary>
	public interface IGraphAnnotationSetup
	{
		/// <summary>
		/// Returns the annotations of the plane of the specified Y axis.
		/// </summary>
		/// <param name="yIndex">The Y axis index.</param>
		/// <param name="residual">The annotations of the other planes.</param>
		IPointAnnotation[] Annotate(int yIndex, out IPointAnnotation[] residual);

		/// <summary>
		/// Adds an annotation to the plane of the specified Y axis.
		/// </summary>
		IPointAnnotation Add(int yIndex);

		/// <summary>
		/// Removes the annotation.
		/// </summary>
		void Remove(IPointAnnotation item);

		/// <summary>
		/// Removes all annotations.
		/// </summary>
		void Clear();
	}
}
