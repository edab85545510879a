using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The scalar section of an analysis setup: an ordered list of scalar datum setups.
	/// </summary>
	public interface IScalarAnalysisSetup
	{
		/// <summary>
		/// Gets the setup at the given index.
		/// </summary>
		INumericScalarDatumSetup this[int index] { get; }

		int Count { get; }

		int IndexOf(INumericScalarDatumSetup argSetup);

		bool Contains(INumericScalarDatumSetup argSetup);

		void RemoveAt(int argIndex);

		void Clear();

		/// <summary>
		/// Gets copies of the descriptors of the scalar data analysed.
		/// </summary>
		IDatumDescriptor[] Descriptors { get; }

		/// <summary>
		/// Replaces the scalar data analysed with those of the given descriptors that are available.
		/// </summary>
		void SetValues(IDatumDescriptor[] values);

		/// <summary>
		/// Gets the descriptors of the data available for scalar analysis.
		/// </summary>
		IDatumDescriptorSet GetDataSetDescriptors();

		/// <summary>
		/// Collects the current vector and scalar data for the evaluation.
		/// </summary>
		void CollectData();
	}
}
