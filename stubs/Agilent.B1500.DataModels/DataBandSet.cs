// Stand-in for the maker's Agilent.B1500.DataModels assembly: the bands of some data, whole and by sign.
using System.Collections.Generic;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// The distribution of some values, as measured by the code that has them: Envelope is the band
	/// of all of them, Positive the band of those above zero, Negative the band of those below zero
	/// (each DataBand.Empty when there are none). NaN values are left out.
	/// </summary>
	public class DataBandSet
	{
		private DataBand envelope;
		private DataBand positive;
		private DataBand negative;

		public DataBandSet(IEnumerable<double> values)
		{
			this.envelope = DataBand.Empty;
			this.positive = DataBand.Empty;
			this.negative = DataBand.Empty;
			foreach (double value in values)
			{
				this.envelope = this.envelope.Including(value);
				if (value > 0)
				{
					this.positive = this.positive.Including(value);
				}
				else if (value < 0)
				{
					this.negative = this.negative.Including(value);
				}
			}
		}

		private DataBandSet(DataBand envelope, DataBand positive, DataBand negative)
		{
			this.envelope = envelope;
			this.positive = positive;
			this.negative = negative;
		}

		public DataBand Envelope
		{
			get { return this.envelope; }
		}

		public DataBand Positive
		{
			get { return this.positive; }
		}

		public DataBand Negative
		{
			get { return this.negative; }
		}

		/// <summary>
		/// The bands of the two sets of values taken together.
		/// </summary>
		public static DataBandSet Union(DataBandSet a, DataBandSet b)
		{
			return new DataBandSet(
				DataBand.Union(a.envelope, b.envelope),
				DataBand.Union(a.positive, b.positive),
				DataBand.Union(a.negative, b.negative));
		}
	}
}
