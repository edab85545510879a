// Stand-in for the maker's Agilent.B1500.DataModels assembly: rounding to significant digits.
using System;
using System.Globalization;

namespace Agilent.B1500.DataModels
{
	public static class DecimalConverter
	{
		/// <summary>
		/// Rounds a value to the given number of significant digits (half away from zero);
		/// zero, NaN and infinities are returned as they are.
		/// </summary>
		public static double Round(double value, int digits)
		{
			if (digits < 1)
			{
				throw new ArgumentOutOfRangeException("digits");
			}
			if (value == 0.0 || double.IsNaN(value) || double.IsInfinity(value))
			{
				return value;
			}
			string text = value.ToString("E" + (Math.Min(digits, 17) - 1).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
