// Stand-in for the maker's Agilent.B1500.Transport assembly: one stored parameter.
using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// A stored value (bool, int, double or string) with its name and index. GetValue writes the value,
	/// converted to the variable's type, and leaves the variable unchanged when it cannot be converted.
	/// Text is read and written in the invariant culture.
	/// </summary>
	public class Parameter
	{
		private readonly string name;
		private readonly int index;
		private object value;

		internal Parameter(string name, int index, object value)
		{
			this.name = name;
			this.index = index;
			this.value = value;
		}

		internal string Name
		{
			get { return this.name; }
		}

		internal object Value
		{
			set { this.value = value; }
		}

		public int Index
		{
			get { return this.index; }
		}

		public void GetValue(ref bool value)
		{
			bool parsed;
			if (this.value is bool)
			{
				value = (bool)this.value;
			}
			else if (this.value is string && bool.TryParse(((string)this.value).Trim(), out parsed))
			{
				value = parsed;
			}
		}

		public void GetValue(ref int value)
		{
			int parsed;
			if (this.value is int)
			{
				value = (int)this.value;
			}
			else if (this.value is double)
			{
				double d = (double)this.value;
				if (d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue)
				{
					value = (int)d;
				}
			}
			else if (this.value is string
				&& int.TryParse((string)this.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
			{
				value = parsed;
			}
		}

		public void GetValue(ref double value)
		{
			double parsed;
			if (this.value is double)
			{
				value = (double)this.value;
			}
			else if (this.value is int)
			{
				value = (int)this.value;
			}
			else if (this.value is string
				&& double.TryParse((string)this.value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
			{
				value = parsed;
			}
		}

		public void GetValue(ref string value)
		{
			if (this.value is string)
			{
				value = (string)this.value;
			}
			else if (this.value is double)
			{
				value = ((double)this.value).ToString("R", CultureInfo.InvariantCulture);
			}
			else if (this.value is int)
			{
				value = ((int)this.value).ToString(CultureInfo.InvariantCulture);
			}
			else if (this.value is bool)
			{
				value = ((bool)this.value).ToString();
			}
		}
	}
}
