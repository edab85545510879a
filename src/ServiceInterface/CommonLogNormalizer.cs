using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Common logarithmic mapping of [min, max] onto 0..1. Both bounds have the same sign; a negative
	/// range is mapped by the absolute values.
	/// </summary>
	public class CommonLogNormalizer : INormalizer
	{
		private readonly double sign;
		private readonly double logMin;
		private readonly double logMax;

		public CommonLogNormalizer(double min, double max)
		{
			this.sign = (min < 0) ? -1 : 1;
			this.logMin = Math.Log10(Math.Abs(min));
			this.logMax = Math.Log10(Math.Abs(max));
		}

		public double Normalize(double real)
		{
			return (Math.Log10(Math.Abs(real)) - this.logMin) / (this.logMax - this.logMin);
		}

		public double Denormalize(double normal)
		{
			return this.sign * Math.Pow(10, this.logMin + normal * (this.logMax - this.logMin));
		}

		public double GetNormalDelta(double delta)
		{
			return delta / (this.logMax - this.logMin);
		}
	}
}
