// Stand-in for the maker's Agilent.B1500.DataModels assembly: a measured value with its quality.
using System;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A double value qualified by its significant digits, resolution and validity.
	/// </summary>
	public interface IQualifiedDouble : ICloneable
	{
		double Value { get; set; }
		int SignificantDigits { get; }
		double Resolution { get; }
		ValidityQualifier Validity { get; }
	}
}
