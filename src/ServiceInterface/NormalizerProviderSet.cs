using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Gives the normalizer of a scale and range.
	/// </summary>
	public class NormalizerProviderSet
	{
		public NormalizerProviderSet()
		{
		}

		/// <summary>
		/// Returns the normalizer that maps [min, max] of the scale onto 0..1.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The range cannot be drawn: a bound is NaN or
		/// infinite, min equals max, or a log range touches or crosses zero.</exception>
		public INormalizer GetNormalizer(ScaleDescriptorBase scale, double min, double max)
		{
			if (double.IsNaN(min) || double.IsInfinity(min) || double.IsNaN(max) || double.IsInfinity(max) || min == max)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (scale.IsLog())
			{
				if (Math.Sign(min) * Math.Sign(max) <= 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				return new CommonLogNormalizer(min, max);
			}
			return new LinearNormalizer(min, max);
		}
	}
}
