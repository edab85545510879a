// Stand-in for the maker's Agilent.B1500.DataModels assembly: a double with digits, resolution and validity.
using System.Xml.Serialization;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A double value qualified by its significant digits (int.MaxValue: unlimited), its resolution
	/// (smallest step) and its validity. XML-serializable; equal when the values are equal.
	/// </summary>
	public class QualifiedDouble : IQualifiedDouble
	{
		private double value;
		private int significantDigits;
		private double resolution;
		private ValidityQualifier validity;

		public QualifiedDouble()
			: this(0.0)
		{
		}

		public QualifiedDouble(double value)
			: this(value, int.MaxValue, 0.0, new ValidityQualifier())
		{
		}

		public QualifiedDouble(IQualifiedDouble source)
			: this(source.Value, source.SignificantDigits, source.Resolution, source.Validity)
		{
		}

		public QualifiedDouble(double value, int significantDigits, double resolution, ValidityQualifier validity)
		{
			this.value = value;
			this.significantDigits = significantDigits;
			this.resolution = resolution;
			this.validity = validity != null ? validity : new ValidityQualifier();
		}

		public double Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		public int SignificantDigits
		{
			get { return this.significantDigits; }
			set { this.significantDigits = value; }
		}

		public double Resolution
		{
			get { return this.resolution; }
			set { this.resolution = value; }
		}

		[XmlIgnore]
		public ValidityQualifier Validity
		{
			get { return this.validity; }
		}

		public object Clone()
		{
			return new QualifiedDouble(this);
		}

		public override bool Equals(object obj)
		{
			IQualifiedDouble other = obj as IQualifiedDouble;
			return other != null && this.value.Equals(other.Value);
		}

		public override int GetHashCode()
		{
			return this.value.GetHashCode();
		}
	}
}
