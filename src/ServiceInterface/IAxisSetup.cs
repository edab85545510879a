using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The setup of one axis of a graph.
	/// </summary>
	public interface IAxisSetup
	{
		string[] GroupNames { get; }

		string GroupName { get; set; }

		bool RunTimeAutoScale { get; set; }

		IDatumDescriptor Descriptor { get; set; }

		ScaleDescriptorBase ScaleType { get; set; }

		/// <summary>
		/// Gets a copy of the range, or sets its values.
		/// </summary>
		IQualifiedDoubleRange Range { get; set; }

		/// <summary>
		/// Gets the normalizer of the current scale and range.
		/// </summary>
		INormalizer Normalizer { get; }

		IPlaneKey PlaneKey { get; }

		/// <summary>
		/// Makes a log range drawable and fits it to whole decades.
		/// </summary>
		void ConformRange();

		/// <summary>
		/// Returns true when the axis can be drawn.
		/// </summary>
		bool IsValid();

		/// <summary>
		/// Throws InvalidScaleTypeException or InvalidAxisValueRangeException when the axis cannot be drawn.
		/// </summary>
		void Verify();

		/// <summary>
		/// Creates a new axis setup of the same kind.
		/// </summary>
		IAxisSetup CreateSetup();
	}
}
