/*
 * Reads one data sink as a table: rows are samples, columns are located with Descriptors.IndexOf,
 * and rows are grouped into steps of PartitionSize consecutive rows. Public methods cut a column
 * per step, read a value at a fractional row index by linear interpolation, and find minimum and
 * maximum values under optional log and range filters. The nearest-index searches share one
 * pattern: collect exact hits and interpolated crossings, fall back to the closest samples, then
 * pick one candidate. Bad input mostly yields an empty array, -1, null or a shared invalid
 * sentinel rather than an exception.
 */
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using System;
using System.Collections;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Analysis.Methods
{
	public class VectorDataAnalyzer
	{
		public static readonly VectorDataAnalyzer Empty = new VectorDataAnalyzer(DataSink.Empty);
		readonly IDataSink dataSink;

		public VectorDataAnalyzer(IDataSink sink)
		{
			if (sink == null) { throw new ArgumentNullException(); }
			dataSink = sink;
			// The flag is true when the environment variable holds any non-empty text; GetValue
			// reads it to decide whether interpolated results keep the qualifiers of the lower
			// sample.
			bCoarseResolution = !string.IsNullOrEmpty(sCoarseResolution);
		}

		public IDatumDescriptorSet GetDescriptors()
		{
			return dataSink.Descriptors;
		}

		public int GetDataCount()
		{
			return dataSink.Count;
		}

		public int GetDataDimension()
		{
			return dataSink.Dimension;
		}

		public int GetDataPartitionSize()
		{
			return dataSink.PartitionSize;
		}

		public int GetDataMaxStep()
		{
			return dataSink.MaxStep;
		}

		/// <summary>
		/// Returns the last index local to a step, clamped to the partition, or -1 for a step out
		/// of range. Example: Count 25, PartitionSize 10, step 2 gives 25-20-1=4; step 0 gives 24,
		/// clamped to 9.
		/// </summary>
		public int GetDataMaxIndex(int step)
		{
			int nMaxIndex = -1;
			int nPartitionSize = GetDataPartitionSize();

			if (step >= 0 && step <= GetDataMaxStep()) {
				nMaxIndex = GetDataCount() - step * nPartitionSize - 1;

				if (nMaxIndex < 0) {
					nMaxIndex = -1;
				}

				if (nMaxIndex >= nPartitionSize) {
					nMaxIndex = nPartitionSize - 1;
				}
			}

			return nMaxIndex;
		}

		/// <summary>
		/// Finds the step that holds a possibly fractional index and returns that step's full
		/// global row span. Example: index 13.5 with size 10 gives step 1, so 10..19. maxIndex is
		/// not clamped to Count.
		/// </summary>
		public void GetPartitionIndexRange(double index, out int minIndex, out int maxIndex)
		{
			int nPartitionSize = dataSink.PartitionSize;
			int nStep = (int)Math.Floor((index / nPartitionSize));
			if (nStep < 0 || nStep > dataSink.MaxStep) {
				minIndex = -1;
				maxIndex = -1;
			} else {
				minIndex = nStep * nPartitionSize;
				maxIndex = (nStep + 1) * nPartitionSize - 1;
			}
		}

		/// <summary>
		/// Returns the whole column. On an empty sink the end index is -1, so the range check
		/// yields an empty array.
		/// </summary>
		public IQualifiedDouble[] GetVectorData(IDatumDescriptor datum)
		{
			return GetVectorData(datum, 0, GetDataCount() - 1);
		}

		/// <summary>
		/// Converts a step to its global span. Example: Count 25, size 10, step 2 gives start 20
		/// and end 20+4=24.
		/// </summary>
		public IQualifiedDouble[] GetVectorData(IDatumDescriptor datum, int step)
		{
			if (step < 0 || step > GetDataMaxStep()) {
				return new IQualifiedDouble[0];
			}
			int nStartIndex = step * GetDataPartitionSize();
			int nEndIndex = nStartIndex + GetDataMaxIndex(step);
			return GetVectorData(datum, nStartIndex, nEndIndex);
		}

		/// <summary>
		/// A null datum throws. A reversed or out-of-bounds range and a descriptor not in the sink
		/// both return an empty array rather than failing.
		/// </summary>
		IQualifiedDouble[] GetVectorData(IDatumDescriptor datum, int startIndex, int endIndex)
		{
			if (datum == null) {
				throw new ArgumentNullException();
			}

			if (startIndex < 0 || startIndex >= GetDataCount() || endIndex < 0 || endIndex >= GetDataCount() || startIndex > endIndex) {
				return new IQualifiedDouble[0];
			}

			int index = this.dataSink.Descriptors.IndexOf(datum);

			if (index < 0) {
				return new IQualifiedDouble[0];
			}

			IQualifiedDouble[] dataArray = new IQualifiedDouble[endIndex - startIndex + 1];
            for (int i = startIndex; i <= endIndex; i++)
            {
                // The first indexer selects the row (sample) and the second selects the column of
                // this datum.
                dataArray[i - startIndex] = this.dataSink[i][index];
            }

			return dataArray;
		}

		/// <summary>
		/// A single shared NaN value with an invalid qualifier. Every failure path returns this
		/// same instance, so changing it would change later results.
		/// </summary>
		static readonly IQualifiedDouble invalidValue = new QualifiedDouble(double.NaN, 1, 0, new InvalidValidityQualifier());
		/// <summary>
		/// Builds a fresh descriptor from the name. The lookup succeeds only if the sink's IndexOf
		/// treats it as equal to a stored descriptor.
		/// </summary>
		public IQualifiedDouble GetValue(string datumName, double index)
		{
			return GetValue(new DatumDescriptor(datumName), index);
		}

		/// <summary>
		/// Reads a column at a fractional row by linear interpolation between floor(index) and the
		/// next row. Example: rows holding 10 and 14 at index 2.25 give 10+4*0.25=11. An integral
		/// index returns a clone of the stored value.
		/// </summary>
		public IQualifiedDouble GetValue(IDatumDescriptor datum, double index)
		{
			if (datum == null) {
				throw new ArgumentNullException();
			}
			int indexDescr = this.dataSink.Descriptors.IndexOf(datum);
			if (index < 0 || indexDescr < 0 || this.dataSink.Count == 0) {
				return invalidValue;
			}

			// Checking the ceiling, not the floor, ensures row floor+1 exists before a fractional
			// read; an integral index only needs its own row.
			if ((int)Math.Ceiling(index) >= this.dataSink.Count) {
				return invalidValue;
			}

			// index is known non-negative here, so the int cast truncates to the floor.
			IQualifiedDouble v1 = this.dataSink[(int)index][indexDescr];
			IQualifiedDouble result = (IQualifiedDouble)v1.Clone();

			if (index == Math.Floor(index)) {
				result.Value = v1.Value;
			} else {
				IQualifiedDouble v2 = this.dataSink[(int)index + 1][indexDescr];
				// An invalid or NaN value at either end makes interpolation meaningless, so the
				// sentinel is returned.
				if (!v1.Validity.Valid || double.IsNaN(v1.Value) || !v2.Validity.Valid || double.IsNaN(v2.Value)) {
					return invalidValue;
				}

				double delta = this.dataSink[(int)index + 1][indexDescr].Value - this.dataSink[(int)index][indexDescr].Value;
				// In coarse mode the clone of the lower sample keeps its qualifiers with only
				// Value replaced. Otherwise a new QualifiedDouble is built from the bare value.
				if (bCoarseResolution) {
					result.Value = v1.Value + delta * (index - Math.Floor(index));
				} else {
					double resultValue = v1.Value + delta * (index - Math.Floor(index));
					result = new QualifiedDouble(resultValue);
				}
			}

			return result;
		}

		/// <summary>
		/// Strips qualifiers and keeps only Value. A null array maps to null, and each element must
		/// be non-null.
		/// </summary>
		public double[] GetDoubleArray(IQualifiedDouble[] values)
		{
			if (values == null) {
				return null;
			}

			double[] doubleArray = new double[values.Length];
			for (int i=0; i < values.Length; i++) {
				doubleArray[i] = values[i].Value;
			}
			return doubleArray;
		}

		/// <summary>
		/// Maximum over the whole column, infinities included, with no log filtering.
		/// </summary>
		public IQualifiedDouble GetMaxValue(IDatumDescriptor datum)
		{
			return GetMaxValue(datum, false, true, double.NegativeInfinity, double.PositiveInfinity);
		}

		/// <summary>
		/// For axis scaling, infinities are excluded, and zeros are skipped when the axis scale is
		/// logarithmic.
		/// </summary>
		public IQualifiedDouble GetMaxValueForScaleRange(IAxisSetup axis)
		{
			return GetMaxValue(axis.Descriptor, axis.ScaleType.IsLog(), false, double.NegativeInfinity, double.PositiveInfinity);
		}

		public IQualifiedDouble GetMaxValueForScaleRange(IAxisSetup axis, double rangeMin, double rangeMax)
		{
			return GetMaxValue(axis.Descriptor, axis.ScaleType.IsLog(), false, rangeMin, rangeMax);
		}

		/// <summary>
		/// Returns null when the datum is absent or the sink is empty, and the invalid sentinel
		/// when every value is NaN. The stored element instance is returned, not a copy. NaN never
		/// passes the greater-than test, so it is never chosen.
		/// </summary>
		IQualifiedDouble GetMaxValue(IDatumDescriptor datum, bool logScale, bool includeInfinity, double rangeMin, double rangeMax)
		{
			int indexDescr = this.dataSink.Descriptors.IndexOf(datum);
			bool bNanOnly = true;
			if (indexDescr < 0 || this.dataSink.Count == 0) {
				return null;
			}

		    IQualifiedDouble maxValue = NegativeInfinityQd;
            for (int i = 0; i < this.dataSink.Count; i++)
            {
                IQualifiedDouble value = this.dataSink[i][indexDescr];
                // bNanOnly is cleared before the filters run, so a column with real values that
                // are all filtered out is not treated as NaN-only.
                if (bNanOnly && !double.IsNaN(value.Value)) {
                    bNanOnly = false;
                }
				if ((logScale && value.Value == 0) || (value.Value < rangeMin) || (value.Value > rangeMax)) {
					continue;
				}
                if (value.Value > maxValue.Value)
                {
					// The infinity test sits inside the comparison branch. With infinities
					// excluded, +Infinity is skipped, and -Infinity never beats the -Infinity
					// start value.
					if (!includeInfinity && double.IsInfinity(value.Value)) { continue; }
					maxValue = value;
                }
			}

			// If infinities are excluded and nothing passed the filters, the scan still holds the
			// -Infinity start, which is reported as invalid.
			if (bNanOnly || (!includeInfinity && (maxValue.Value == double.NegativeInfinity))) {
				return invalidValue;
			}

            return maxValue;
		}

		public IQualifiedDouble GetMinValue(IDatumDescriptor datum)
		{
			return GetMinValue(datum, false, true, double.NegativeInfinity, double.PositiveInfinity);
		}

		public IQualifiedDouble GetMinValueForScaleRange(IAxisSetup axis)
		{
			return GetMinValue(axis.Descriptor, axis.ScaleType.IsLog(), false, double.NegativeInfinity, double.PositiveInfinity);
		}

		public IQualifiedDouble GetMinValueForScaleRange(IAxisSetup axis, double rangeMin, double rangeMax)
		{
			return GetMinValue(axis.Descriptor, axis.ScaleType.IsLog(), false, rangeMin, rangeMax);
		}

		/// <summary>
		/// Mirror of GetMaxValue: starts at +Infinity, keeps strictly smaller values, and applies
		/// the same null, NaN-only, log, range and infinity rules.
		/// </summary>
		IQualifiedDouble GetMinValue(IDatumDescriptor datum, bool logScale, bool includeInfinity, double rangeMin, double rangeMax)
		{
			int indexDescr = this.dataSink.Descriptors.IndexOf(datum);
			bool bNanOnly = true;
			if (indexDescr < 0 || this.dataSink.Count == 0) {
				return null;
			}

            IQualifiedDouble minValue = PositiveInfinityQd;
            for (int i = 0; i < this.dataSink.Count; i++)
            {
                IQualifiedDouble value = this.dataSink[i][indexDescr];
                if (!double.IsNaN(value.Value))
                {
                    bNanOnly = false;
                }

				if ((logScale && value.Value == 0) || (value.Value < rangeMin) || (value.Value > rangeMax)) {
					continue;
				}
                if (value.Value < minValue.Value)
                {
					if (!includeInfinity && double.IsInfinity(value.Value)) { continue; }
					minValue = value;
                }
			}

			// A result still equal to +Infinity means no value passed the filters when infinities
			// are excluded.
			if (bNanOnly || (!includeInfinity && (minValue.Value == double.PositiveInfinity))) {
				return invalidValue;
			}

            return minValue;
		}

        // Finds the nearest index in array of value(e.g. -3 in [0 -4 -3 -2 -1])
        // by using Linear Interpolation Method.
		public void FindNearestIndex(IDatumDescriptor datum, double findValue, double startAtIndex, out double nearestIndex)
		{
            // -1 is the "not found" result left by every early return.
            nearestIndex = -1;

			int indexDescr = this.dataSink.Descriptors.IndexOf(datum);
			int nPartitionSize = this.dataSink.PartitionSize;
			if (startAtIndex < 0 || double.IsNaN(findValue) || indexDescr < 0 || dataSink.Count == 0 || nPartitionSize == 0) {
				return;
			}

            // With one row per step there is no neighbour to interpolate, so 0 is returned at
            // once.
            if (nPartitionSize == 1)
            {
                nearestIndex = 0;
                return;
            }

			ArrayList nearestIndexList = new ArrayList();

            double prevValue;
            double currValue = double.NaN;

			// The search covers only the step that holds the rounded start index: rows from there
			// to the step end, clamped to Count-1. Example: size 10, start 13.4 gives rows 13..19.
			int startIndex = GetCeilingInPartition(startAtIndex, nPartitionSize);
			int endIndex = Math.Min(GetPartitionEnd(startIndex, nPartitionSize), this.dataSink.Count) - 1;

            for (int i = startIndex; i <= endIndex; i++)
            {
                prevValue = currValue;
                currValue = this.dataSink[i][indexDescr].Value;

                // hit search value
                if (currValue == findValue)
                {
                    nearestIndexList.Add((double)i);
                }

                // Use Linear Interpolation Method
                else if (!double.IsNaN(currValue) && !double.IsInfinity(currValue) && !double.IsNaN(prevValue) && !double.IsInfinity(prevValue) && i % nPartitionSize != 0 && (findValue - prevValue) * (findValue - currValue) < 0)
                {
                    //    v(prev)     investigated value
                    //     /        /
                    // ---- search value
                    //   /               \
                    // v(curr)                dest of wave
                    double rateA = (findValue - prevValue) / (currValue - prevValue);

                    double resultValue = ((double)i - 1) + rateA;
                    nearestIndexList.Add(resultValue);
                }
            }

			// With no hit or crossing, fall back to the row or rows whose value is closest to
			// findValue. A strictly closer row resets the list; an equal distance appends.
			if (nearestIndexList.Count == 0)
			{
				int minIndex = startIndex;
				nearestIndexList.Add((double)minIndex);
				for (int i=startIndex+1; i <= endIndex; i++) {

					if (Math.Abs(findValue - this.dataSink[i][indexDescr].Value) - Math.Abs(findValue - this.dataSink[minIndex][indexDescr].Value) < 0) {
						minIndex = i;
						nearestIndexList.Clear();
						nearestIndexList.Add((double)i);
					}

					if (Math.Abs(findValue - this.dataSink[i][indexDescr].Value) - Math.Abs(findValue - this.dataSink[minIndex][indexDescr].Value) == 0) {
						minIndex = i;
						nearestIndexList.Add((double)i);
					}
				}
			}

            // Candidates are in ascending order, so this picks the first one at or after
            // startAtIndex. Example: candidates 12.3 and 15.5 with start 13 give 15.5. Otherwise
            // the first candidate is used.
            for (int i = 0; i < nearestIndexList.Count; i++)
            {
                if ((double)nearestIndexList[i] >= startAtIndex)
                {
                    nearestIndex = (double)nearestIndexList[i];
                    break;
                }
            }

            if (nearestIndex < 0 && nearestIndexList.Count > 0)
            {
                nearestIndex = (double)nearestIndexList[0];
            }
        }

        // Search near array by comparing datumX with findValueX, also datumY with findValueY.
		public void FindNearestIndex(IDatumDescriptor datum, IQualifiedDoubleVectorCollection values, double startAtIndex, out double nearestIndex)
		{
            nearestIndex = -1;

			int indexDescr = this.dataSink.Descriptors.IndexOf(datum);
			int nPartitionSize = this.dataSink.PartitionSize;
            if (indexDescr < 0 || dataSink.Count == 0 || values.Dimension == 0 || values.Count == 0 || nPartitionSize == 0)
            {
                return;
            }

            if (nPartitionSize == 1)
            {
                nearestIndex = 0;
                return;
            }
            // A one-element second curve is treated as a constant, and the search reduces to the
            // scalar overload.
            if (values.Dimension == 1)
            {
                FindNearestIndex(datum, values[0][0].Value, startAtIndex, out nearestIndex);
                return;
            }

            ArrayList nearestIndexList = new ArrayList();

            double prevValue;
            double currValue = double.NaN;
            double findValue;
            double prevFindValue = double.NaN;

            // X軸のデータ要素数とY軸のデータ要素数のうち、小さい方の値を用いる
            int nStep = (int)startAtIndex / nPartitionSize;
            int nStart = nStep * nPartitionSize;
            // Compares only as many points as the step has rows, the partition allows, and the
            // second curve provides.
            int endIndex = Math.Min(Math.Min(dataSink.Count - nStart, nPartitionSize), values.Dimension);

            for (int i = 0; i < endIndex; i++)
            {
                prevValue = currValue;
                currValue = dataSink[nStart + i][indexDescr].Value;

                findValue = values[nStep][i].Value;

                // hit search value
                if (currValue == findValue)
                {
                    nearestIndexList.Add((double)(nStart + i));
                }

                // Use Linear Approximation
                else if (i != 0 && (prevFindValue - prevValue) * (findValue - currValue) < 0)
                {
                    //    v(prev)     investigated value
                    //     /        /
                    // ---- search value
                    //   /               \
                    // v(curr)                dest of wave
                    double rateA = (prevValue - prevFindValue) / ((findValue - prevFindValue) - (currValue - prevValue));

                    double resultValue = ((double)(nStart + i) - 1) + rateA;
                    nearestIndexList.Add(resultValue);
                }

                prevValue = currValue;
                prevFindValue = findValue;
            }

			// The fallback picks the point or points where the two curves are closest. Because the
			// base row is seeded first, the list is never empty afterwards.
			if (nearestIndexList.Count == 0)
			{
			   int minIndex = 0;
                nearestIndexList.Add((double)nStart);
				for (int i=1; i < endIndex; i++) {

					if ((Math.Abs(values[nStep][i].Value - dataSink[nStart + i][indexDescr].Value) - Math.Abs(values[nStep][minIndex].Value - dataSink[nStart + minIndex][indexDescr].Value)) < 0) {
						minIndex = i;
						nearestIndexList.Clear();
						nearestIndexList.Add((double)(nStart + i));
					}

					if ((Math.Abs(values[nStep][i].Value - dataSink[nStart + i][indexDescr].Value) - Math.Abs(values[nStep][minIndex].Value - dataSink[nStart + minIndex][indexDescr].Value)) == 0) {
						minIndex = i;
						nearestIndexList.Add((double)(nStart + i));
					}
				}
			}

            for (int i = 0; i < nearestIndexList.Count; i++)
            {
                if ((double)nearestIndexList[i] >= startAtIndex)
                {
                    nearestIndex = (double)nearestIndexList[i];
                    break;
                }
            }

            if (nearestIndex < 0)
            {
                nearestIndex = (double)nearestIndexList[0];
            }
        }

		/// <summary>
		/// Searches every step for X hits and crossings, then picks the candidate whose Y value,
		/// read through GetValue at that fractional index, is closest to findValueY. A null datumY
		/// throws through GetValue.
		/// </summary>
		public void FindNearestIndexInAllStep(IDatumDescriptor datumX, double findValueX, IDatumDescriptor datumY, double findValueY, out double nearestIndex)
		{
			nearestIndex = -1;

			int indexDescr = this.dataSink.Descriptors.IndexOf(datumX);
			int nPartitionSize = this.dataSink.PartitionSize;
			if ( double.IsNaN(findValueX) || indexDescr < 0 || dataSink.Count == 0 || nPartitionSize == 0) {
				return;
			}

			if (nPartitionSize == 1) {
				nearestIndex = 0;
				return;
			}

			ArrayList nearestIndexList = new ArrayList();

			double prevValue;
			double currValue = double.NaN;

			int startIndex = 0;
			int endIndex = this.dataSink.Count - 1;

			for (int i = startIndex; i <= endIndex; i++) {
				prevValue = currValue;
				currValue = this.dataSink[i][indexDescr].Value;

				// Resetting prevValue at each step start stops a crossing from being interpolated
				// between the last row of one step and the first row of the next.
				if (i % this.dataSink.PartitionSize == 0)
				{
					prevValue = double.NaN;
				}

				// hit search value
				if (currValue == findValueX) {
					nearestIndexList.Add((double)i);
				}

				// Use Linear Approximation
				else if (!double.IsNaN(currValue) && !double.IsInfinity(currValue) && !double.IsNaN(prevValue) && !double.IsInfinity(prevValue) && i % nPartitionSize != 0 && (findValueX - prevValue) * (findValueX - currValue) < 0) {
					//  v1(prev)      investigated value
					//     /        /
					// ---- search value
					//   /               \
					// v2(curr)                dest of wave
					double rateA = (findValueX - prevValue) / (currValue - prevValue);

					double resultValue = ((double)i - 1) + rateA;
					nearestIndexList.Add(resultValue);
				}
			}

			if (nearestIndexList.Count == 0)
			{
				int minIndex = startIndex;
				nearestIndexList.Add((double)minIndex);
				for (int i=startIndex+1; i <= endIndex; i++) {

					if (Math.Abs(findValueX - this.dataSink[i][indexDescr].Value) - Math.Abs(findValueX - this.dataSink[minIndex][indexDescr].Value) < 0) {
						minIndex = i;
						nearestIndexList.Clear();
						nearestIndexList.Add((double)i);
					}

					if (Math.Abs(findValueX - this.dataSink[i][indexDescr].Value) - Math.Abs(findValueX - this.dataSink[minIndex][indexDescr].Value) == 0) {
						minIndex = i;
						nearestIndexList.Add((double)i);
					}
				}
			}

			double tempIndex = double.MaxValue;
			int indexDescrForY = this.dataSink.Descriptors.IndexOf(datumY);

			for (int i = 0; i < nearestIndexList.Count; i++)
			{
				double index = (double)nearestIndexList[i];
				double resultValueY = GetValue(datumY, index).Value;
				double distance = Math.Abs(findValueY - resultValueY);

				// Strict comparison keeps the earliest of equally close candidates. A NaN
				// distance, from an invalid Y read, never wins.
				if (tempIndex > distance)
				{
					nearestIndex = index;
					tempIndex = distance;
				}
			}

			// When every Y distance was NaN, the first X candidate is returned.
			if (nearestIndex < 0 && nearestIndexList.Count > 0) {
				nearestIndex = (double)nearestIndexList[0];
			}
		}

        private bool bCoarseResolution = false;
		/// <summary>
		/// Read once per process when the type is initialised; changing the variable later has no
		/// effect.
		/// </summary>
		private static string sCoarseResolution = System.Environment.GetEnvironmentVariable("EE_DATA_ANALYSIS_COARSE_RESOLUTION");

		/// <summary>
		/// Ceiling and rounding differ only when the rounded value is one lower, and then their
		/// remainders differ for any size above 1. So this returns Math.Round(index), which rounds
		/// halves to even. Examples: 13.4 gives 13, 13.6 gives 14.
		/// </summary>
		static int GetCeilingInPartition(double index, int partitionSize)
		{
			int nMinIndex = (int)Math.Round(index);
			int nCeilingIndex = (int)Math.Ceiling(index);
			if (nCeilingIndex % partitionSize != nMinIndex % partitionSize) {
				return nMinIndex;
			}
			return nCeilingIndex;
		}

		/// <summary>
		/// Exclusive end of the step containing index. Example: index 13, size 10 gives 20.
		/// </summary>
		static int GetPartitionEnd(int index, int partitionSize)
		{
			return ((index / partitionSize) + 1) * partitionSize;
		}

        /// <summary>
        /// Valid-qualified start values for the min and max scans. When infinities are allowed and
        /// nothing replaces them, they are returned as the result.
        /// </summary>
        static readonly QualifiedDouble PositiveInfinityQd = new QualifiedDouble(double.PositiveInfinity, 1, 0, new ValidValidityQualifier());
        static readonly QualifiedDouble NegativeInfinityQd = new QualifiedDouble(double.NegativeInfinity, 1, 0, new ValidValidityQualifier());
    }
}
