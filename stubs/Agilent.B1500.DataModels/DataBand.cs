// Stand-in for the maker's Agilent.B1500.DataModels assembly: the band (extent) that some data occupy.
using System;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// The band occupied by some values: Infra/Supra are the lowest and highest of them (infinities
	/// included), InfraReal/SupraReal the lowest and highest of the finite ones. NaN values take no
	/// part. A band without values (Empty) has +infinity below and -infinity above.
	/// </summary>
	public struct DataBand
	{
		public static readonly DataBand Empty = new DataBand(
			double.PositiveInfinity, double.NegativeInfinity, double.PositiveInfinity, double.NegativeInfinity);

		private readonly double infra;
		private readonly double supra;
		private readonly double infraReal;
		private readonly double supraReal;

		private DataBand(double infra, double supra, double infraReal, double supraReal)
		{
			this.infra = infra;
			this.supra = supra;
			this.infraReal = infraReal;
			this.supraReal = supraReal;
		}

		public double Infra
		{
			get { return this.infra; }
		}

		public double Supra
		{
			get { return this.supra; }
		}

		public double InfraReal
		{
			get { return this.infraReal; }
		}

		public double SupraReal
		{
			get { return this.supraReal; }
		}

		/// <summary>
		/// This band widened to take the value in (NaN leaves it as it is).
		/// </summary>
		internal DataBand Including(double value)
		{
			if (double.IsNaN(value))
			{
				return this;
			}
			bool finite = !double.IsInfinity(value);
			return new DataBand(
				Math.Min(this.infra, value),
				Math.Max(this.supra, value),
				finite ? Math.Min(this.infraReal, value) : this.infraReal,
				finite ? Math.Max(this.supraReal, value) : this.supraReal);
		}

		/// <summary>
		/// The smallest band that holds both bands.
		/// </summary>
		internal static DataBand Union(DataBand a, DataBand b)
		{
			return new DataBand(
				Math.Min(a.infra, b.infra),
				Math.Max(a.supra, b.supra),
				Math.Min(a.infraReal, b.infraReal),
				Math.Max(a.supraReal, b.supraReal));
		}

		public override bool Equals(object obj)
		{
			if (!(obj is DataBand))
			{
				return false;
			}
			DataBand other = (DataBand)obj;
			return this.infra.Equals(other.infra) && this.supra.Equals(other.supra)
				&& this.infraReal.Equals(other.infraReal) && this.supraReal.Equals(other.supraReal);
		}

		public override int GetHashCode()
		{
			return this.infra.GetHashCode() ^ this.supra.GetHashCode()
				^ this.infraReal.GetHashCode() ^ this.supraReal.GetHashCode();
		}
	}
}
