/*
 * Maps a range onto 0..1 and back linearly; deltas are divided by the same span.
 */
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Linear mapping of [min, max] onto 0..1.
	/// </summary>
	public class LinearNormalizer : INormalizer
	{
		private readonly double min;
		private readonly double max;

		public LinearNormalizer(double min, double max)
		{
			this.min = min;
			this.max = max;
		}

		public double Normalize(double real)
		{
			// For min 2 and max 10, (6 - 2) / 8 = 0.5; values outside the range fall outside 0..1.
			return (real - this.min) / (this.max - this.min);
		}

		public double Denormalize(double normal)
		{
			return this.min + normal * (this.max - this.min);
		}

		public double GetNormalDelta(double delta)
		{
			return delta / (this.max - this.min);
		}
	}
}
