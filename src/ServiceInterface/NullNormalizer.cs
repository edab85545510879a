namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The normalizer of an axis without data: maps [0, span] linearly onto 0..1 and never throws.
	/// </summary>
	public class NullNormalizer : INormalizer
	{
		private readonly double span;

		public NullNormalizer(double span)
		{
			this.span = span;
		}

		public double Normalize(double real)
		{
			return real / this.span;
		}

		public double Denormalize(double normal)
		{
			return normal * this.span;
		}

		public double GetNormalDelta(double delta)
		{
			return delta / this.span;
		}
	}
}
