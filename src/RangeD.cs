/*
 * Holds a closed interval of doubles whose min is never above its max, with set-style helpers.
 */
using System;

namespace Agilent.B1500.Analysis.Methods
{
	public struct RangeD
	{
		private double min;
		private double max;

        public RangeD(Double min, Double max)
		{
			if (min > max)
			{
                throw new System.ArgumentException();
			}
			this.min = min;
			this.max = max;
		}

        public Double  Min
		{
			get
			{
				return min;
			}
		}

        public Double  Max
		{
			get
			{
				return max;
			}
		}

        public Double  Length
		{
			get
			{
				return max - min ;
			}
		}

		public bool Empty
		{
			get
			{
				return IsEmpty(this) ;
			}
		}

		public static RangeD Invert(RangeD target)
		{
            // Negates and swaps the ends: [1, 3] becomes [-3, -1].
            RangeD ret = new RangeD(Math.Abs(target.max) * (Math.Sign(target.max) * -1), Math.Abs(target.min) * (Math.Sign(target.min) * -1));

			return ret;
		}

		public static RangeD Intersect(RangeD lhs, RangeD rhs)
		{
			if (lhs.max < rhs.max)
			{
				if (lhs.max < rhs.min)
				{
                    // Without overlap, returns the default range (0, 0), which IsEmpty reports as
                    // empty. With overlap, for example, [0, 5] and [3, 8] give [3, 5].
                    return new RangeD();
				}
				return new RangeD((lhs.min<rhs.min)?rhs.min : lhs.min, lhs.max);
			}
			else
			{
				if (rhs.max < lhs.min)
				{
                    return new RangeD();
				}
				return new RangeD((lhs.min<rhs.min)?rhs.min : lhs.min, rhs.max);
			}
		}

		public static bool IsEmpty(RangeD target)
		{
			// A real range of [0, 0] also counts as empty.
			return Convert.ToBoolean((target.min==0) && (target.max==0));
		}

		public static RangeD Union(RangeD lhs, RangeD rhs)
		{
			// Spans both inputs, including any gap: [0, 1] and [5, 6] give [0, 6].
			return new RangeD(Math.Min(lhs.min, rhs.min), Math.Max(lhs.max, rhs.max));
		}
	}
}
