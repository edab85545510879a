// Stand-in for the maker's Agilent.B1500.DataModels assembly: a range of two live qualified bounds.
using System;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A range whose MinValue and MaxValue are the stored bound objects themselves, so that
	/// writing range.MinValue.Value changes the range. The constructor copies its arguments;
	/// Clone copies the bounds. XML-serializable.
	/// </summary>
	public class QualifiedDoubleRange : IQualifiedDoubleRange, ICloneable
	{
		private QualifiedDouble minValue;
		private QualifiedDouble maxValue;

		public QualifiedDoubleRange()
		{
			this.minValue = new QualifiedDouble();
			this.maxValue = new QualifiedDouble();
		}

		public QualifiedDoubleRange(IQualifiedDouble minValue, IQualifiedDouble maxValue)
		{
			this.minValue = new QualifiedDouble(minValue);
			this.maxValue = new QualifiedDouble(maxValue);
		}

		public QualifiedDouble MinValue
		{
			get { return this.minValue; }
			set { this.minValue = value; }
		}

		public QualifiedDouble MaxValue
		{
			get { return this.maxValue; }
			set { this.maxValue = value; }
		}

		IQualifiedDouble IQualifiedDoubleRange.MinValue
		{
			get { return this.minValue; }
		}

		IQualifiedDouble IQualifiedDoubleRange.MaxValue
		{
			get { return this.maxValue; }
		}

		public object Clone()
		{
			return new QualifiedDoubleRange(this.minValue, this.maxValue);
		}
	}
}
