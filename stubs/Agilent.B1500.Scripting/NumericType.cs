// Stand-in for the maker's Agilent.B1500.Scripting assembly: a scalar script value.
using System;

using Agilent.B1500.DataModels;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A scalar script value; it is itself the qualified double it holds.
	/// </summary>
	public class NumericType : ScriptDataType, IQualifiedDouble
	{
		private readonly IQualifiedDouble value;

		public NumericType(double value)
			: this(new QualifiedDouble(value))
		{
		}

		public NumericType(IQualifiedDouble value)
		{
			this.value = (IQualifiedDouble)value.Clone();
		}

		public double Value
		{
			get
			{
				return this.value.Value;
			}
			set
			{
				this.value.Value = value;
			}
		}

		public int SignificantDigits
		{
			get
			{
				return this.value.SignificantDigits;
			}
		}

		public double Resolution
		{
			get
			{
				return this.value.Resolution;
			}
		}

		public ValidityQualifier Validity
		{
			get
			{
				return this.value.Validity;
			}
		}

		public object Clone()
		{
			return new NumericType(this.value);
		}

		/// <summary>
		/// Gives the value in the current culture, readable back by <see cref="Double.Parse(string)"/>.
		/// </summary>
		public override string ToString()
		{
			return this.value.Value.ToString("R");
		}
	}
}
