using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The list section of an analysis setup: the data columns shown in the list, in order.
	/// </summary>
	public interface IListAnalysisSetup
	{
		/// <summary>
		/// Replaces the columns with those of the given descriptors that the data provide.
		/// </summary>
		void SetValues(IDatumDescriptor[] values);

		/// <summary>
		/// Gets the descriptors of the columns shown.
		/// </summary>
		IDatumDescriptor[] Descriptors { get; }

		/// <summary>
		/// Gets the descriptors of the columns the data provide.
		/// </summary>
		IDatumDescriptorSet SinkDescriptors { get; }

		/// <summary>
		/// Returns true when the target shows the same columns in the same order.
		/// </summary>
		bool IsEquivalentDescriptors(IListAnalysisSetup target);
	}
}
