namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The common (base 10) logarithmic scale.
	/// </summary>
	public class CommonLogScaleDescriptor : ScaleDescriptorBase
	{
		public CommonLogScaleDescriptor()
		{
		}

		public override string Name
		{
			get { return "Log"; }
		}

		public override bool IsLog()
		{
			return true;
		}
	}
}
