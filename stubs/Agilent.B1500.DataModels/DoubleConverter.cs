// Stand-in for the maker's Agilent.B1500.DataModels assembly: rounding to a resolution.
using System;

namespace Agilent.B1500.DataModels
{
	public static class DoubleConverter
	{
		/// <summary>
		/// Rounds a value to the nearest multiple of the resolution (half away from zero);
		/// a resolution that is not a positive number leaves the value as it is.
		/// </summary>
		public static double Round(double value, double resolution)
		{
			if (!(resolution > 0.0) || double.IsInfinity(resolution) || double.IsNaN(value) || double.IsInfinity(value))
			{
				return value;
			}
			double steps = Math.Round(value / resolution, MidpointRounding.AwayFromZero);
			return DecimalConverter.Round(steps * resolution, 15);
		}
	}
}
