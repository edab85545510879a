/*
 * Names the non-logarithmic scale; the base class makes it equal to every other instance and
 * reports IsLinear as true.
 */
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The linear scale.
	/// </summary>
	public class LinearScaleDescriptor : ScaleDescriptorBase
	{
		public LinearScaleDescriptor()
		{
		}

		public override string Name
		{
			get { return "Linear"; }
		}

		public override bool IsLog()
		{
			return false;
		}
	}
}
