using System;
using System.Linq;
using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Static helpers that change axis ranges and scales. Each works on a clone of the axis range
    /// and assigns it back once complete.
    /// </summary>
    public class AnalysisFunctions
    {
        /// <summary>
        /// Zoom to rectangle defined by (x1, y1) - (x2, y2).
        /// </summary>
        /// <param name="x1">x for first corner of rectangle</param>
        /// <param name="y1">y for first corner of rectangle</param>
        /// <param name="x2">x for second corner of rectangle</param>
        /// <param name="y2">y for second corner of rectangle</param>
        /// <param name="xAxis">The x axis of the AnalysisScreen.</param>
        /// <param name="yAxis">The y axis of the AnalysisScreen.</param>
        /// <returns>True if the x-Axis/y-Axis setting has been changed; otherwise, false.</returns>
        public static bool ZoomToRect(float x1, float y1, float x2, float y2, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            float[] arr = { x1, y1, x2, y2 };

            bool isChanged = false;

            for (int i = 0; i < arrAxis.Length; i++)
            {
                bool prev = isChanged;

                IAxisScaleSetup axis = arrAxis[i];
                // Edits go to a clone; the axis is unchanged until the assignment below.
                QualifiedDoubleRange r = (QualifiedDoubleRange)axis.Range.Clone();
                QualifiedDoubleRange prevR = (QualifiedDoubleRange)r.Clone();

                if (axis.ScaleType.IsLog())
                {
                    // rangeExponent is the axis span in decades, rounded to a whole number. It is
                    // 6 for 1e-3..1e3 and -6 when the same axis is reversed.
                    double rangeExponent = Math.Floor(Math.Log10(r.MaxValue.Value / r.MinValue.Value) + 0.5);
                    double minValue = r.MinValue.Value;
                    double maxValue = r.MaxValue.Value;

                    if (rangeExponent > 0)
                    {
                        // The corners are fractions of the span and are snapped to whole decades.
                        // For 1e-3..1e3 with corners 0.2 and 0.6, the rates are 1.2 and 3.6,
                        // giving 1e-2..1e1.
                        float minRate = arr[i] * (float)rangeExponent;
                        float maxRate = arr[i + 2] * (float)rangeExponent;

                        r.MinValue.Value = DecimalConverter.Round(minValue * Math.Pow(10.0, (int)(minRate + 0.5f)), 5);
                        r.MaxValue.Value = DecimalConverter.Round(minValue * Math.Pow(10.0, (int)(maxRate + 0.5f)), 5);
                    }
                    else
                    {
                        // A reversed log axis is measured from the max end so the descending order
                        // survives. For 1e3..1e-3 with 0.2 and 0.6, the result is 1e2..1e-1.
                        float minRate = (float)rangeExponent - (arr[i] * (float)rangeExponent);
                        float maxRate = (float)rangeExponent - (arr[i + 2] * (float)rangeExponent);

                        r.MaxValue.Value = DecimalConverter.Round(maxValue * Math.Pow(10.0, (int)(Math.Abs(maxRate) + 0.5f)), 5);
                        r.MinValue.Value = DecimalConverter.Round(maxValue * Math.Pow(10.0, (int)(Math.Abs(minRate) + 0.5f)), 5);
                    }

                    // A zero-width result is discarded and the axis keeps its range.
                    if (r.MinValue.Value != r.MaxValue.Value)
                    {
                        axis.Range = r;
                        axis.ConformRange();
                        isChanged = true;
                    }
                }
                else
                {
                    // Rounding to 15 decimals removes subtraction residue from the width. A
                    // reversed axis keeps a negative width, so its order is preserved.
                    double rangeValue = Math.Round(r.MaxValue.Value - r.MinValue.Value, 15);
                    double minValue = r.MinValue.Value;

                    // Example: for 0..10 with corners 0.2 and 0.6, the new range is 2..6.
                    r.MinValue.Value = DecimalConverter.Round(minValue + (rangeValue * arr[i]), 5);
                    r.MaxValue.Value = DecimalConverter.Round(minValue + (rangeValue * arr[i + 2]), 5);
                    if (r.MinValue.Value != r.MaxValue.Value)
                    {
                        axis.Range = r;
                        isChanged = true;
                    }
                }

                // If no earlier axis changed and this axis ends with the same endpoints, the flag
                // is cleared. "Changed" therefore means the values differ, not just that they were
                // assigned. A true from an earlier axis is kept.
                if (prev == false && prevR.MinValue.Value == axis.Range.MinValue.Value && prevR.MaxValue.Value == axis.Range.MaxValue.Value)
                    isChanged = false;
            }
            return isChanged;
        }

        /// <summary>
        /// Set the range of the axes.
        /// </summary>
        /// <param name="rangeX">The new argument range of the graph.</param>
        /// <param name="rangeY">The new function range of the graph.</param>
        /// <param name="xAxis">The x axis of the AnalysisScreen.</param>
        /// <param name="yAxis">The y axis of the AnalysisScreen.</param>
        /// <returns>True if the x-Axis/y-Axis setting has been changed; otherwise, false.</returns>
        public static bool ScaleByRange(QualifiedDoubleRange rangeX, QualifiedDoubleRange rangeY, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            IAxisScaleSetup axisX = xAxis;
            axisX.Range = rangeX;
            axisX.ConformRange();

            IAxisScaleSetup axisY = yAxis;
            axisY.Range = rangeY;
            axisY.ConformRange();

            // True is returned unconditionally, whether or not the values differed.
            return true;
        }

        /// <summary>
        /// Set the range of the axes, using a RangeScalePlane which holds the range and the scale of both axes.
        /// </summary>
        /// <param name="rangePlane">The new argument and function range of the graph.</param>
        /// <param name="xAxis">The x axis of the AnalysisScreen.</param>
        /// <param name="yAxes">The y axes of the AnalysisScreen.</param>
        /// <returns>True if the x-Axis/y-Axis setting has been changed; otherwise, false.</returns>
        public static bool ScaleByRangeScalePlane(RangeScalePlane rangePlane, AxisSetupManipulation xAxis, AxisSetupManipulation[] yAxes)
        {
            IAxisScaleSetup axisX = xAxis;
            // Range and scale are set in different orders by direction. When switching to log, the
            // new range goes in before the scale changes; otherwise the scale changes before the
            // range is set.
            if (axisX.ScaleType != rangePlane.X.Scale)
            {
                if (rangePlane.X.Scale == ScaleTypeSet.CommonLog)
                {
                    axisX.Range = rangePlane.X.Range;
                    axisX.ScaleType = rangePlane.X.Scale;
                }
                else
                {
                    axisX.ScaleType = rangePlane.X.Scale;
                    axisX.Range = rangePlane.X.Range;
                }
            }
            else
            {
                axisX.Range = rangePlane.X.Range;
            }

            axisX.ConformRange();

            for (int i = 0; i < yAxes.Length; i++)
            {
                // Y axes beyond rangePlane.Y keep their settings, and extra entries in
                // rangePlane.Y are ignored.
                if (rangePlane.Y.Length > i)
                {
                    IAxisScaleSetup axisY = yAxes[i];
                    if (axisY.ScaleType != rangePlane.Y[i].Scale)
                    {
                        if (rangePlane.Y[i].Scale == ScaleTypeSet.CommonLog)
                        {
                            axisY.Range = rangePlane.Y[i].Range;
                            axisY.ScaleType = rangePlane.Y[i].Scale;
                        }
                        else
                        {
                            axisY.ScaleType = rangePlane.Y[i].Scale;
                            axisY.Range = rangePlane.Y[i].Range;
                        }
                    }
                    else
                    {
                        axisY.Range = rangePlane.Y[i].Range;
                    }
                    axisY.ConformRange();
                }
            }
            return true;
        }

        /// <summary>
        /// Zoom in from center.
        /// </summary>
        /// <param name="centerX">The x value of the center.</param>
        /// <param name="centerY">The y value of the center.</param>
        /// <param name="xAxis">The x axis of the AnalysisScreen.</param>
        /// <param name="yAxis">The y axis of the AnalysisScreen.</param>
        /// <returns>True if the x-Axis/y-Axis setting has been changed; otherwise, false.</returns>
        public static bool ZoomIn(IQualifiedDouble centerX, IQualifiedDouble centerY, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            IQualifiedDouble[] arrCenter = { centerX, centerY };
            bool isChanged = false;

            for (int i = 0; i < arrAxis.Length; i++)
            {
                IAxisScaleSetup axis = arrAxis[i];
                QualifiedDoubleRange r = (QualifiedDoubleRange)axis.Range.Clone();

                if (double.IsNaN(arrCenter[i].Value))
                    continue;

                if (axis.ScaleType.IsLog())
                {
                    double rangeExponent = Math.Floor(Math.Log10(r.MaxValue.Value / r.MinValue.Value) + 0.5);
                    double centerValue = Math.Log10(Math.Abs(arrCenter[i].Value));

                    // keep is the number of decades the zoomed range retains, one fewer than now.
                    // Ranges of about one decade or less are not zoomed.
                    double keep = Math.Abs(rangeExponent) - 1;

                    if (keep < 1)
                        continue;

                    // A center at an exact power of ten is nudged toward zero so floor and ceiling
                    // differ. For example, 100 gives 1.9998, between 1 and 2.
                    if (Math.Floor(centerValue) == Math.Ceiling(centerValue))
                        centerValue *= 0.9999;

                    double rangeMinValue;
                    double rangeMaxValue;
                    if (rangeExponent > 0.0)
                    {
                        // Example: 1e-3..1e3 (6 decades) with center 5 gives exponents -2..3, i.e.
                        // 1e-2..1e3. The else branch mirrors this for a reversed axis.
                        rangeMinValue = Math.Floor(Math.Floor(centerValue) - (rangeExponent * 0.5 - 1) + 0.5);
                        rangeMaxValue = Math.Floor(Math.Ceiling(centerValue) + (rangeExponent * 0.5 - 1) + 0.5);
                    }
                    else
                    {
                        rangeMinValue = Math.Floor(Math.Ceiling(centerValue) - (rangeExponent * 0.5 + 1) + 0.5);
                        rangeMaxValue = Math.Floor(Math.Floor(centerValue) + (rangeExponent * 0.5 + 1) + 0.5);
                    }

                    // The sign of the current min carries over so a negative log axis stays
                    // negative. A zero min makes both ends 0, and the test below then leaves the
                    // axis unchanged.
                    double sign = Math.Sign(r.MinValue.Value);
                    r.MinValue.Value = DecimalConverter.Round(sign * Math.Pow(10, rangeMinValue), 5);
                    r.MaxValue.Value = DecimalConverter.Round(sign * Math.Pow(10, rangeMaxValue), 5);
                    if (r.MinValue.Value != r.MaxValue.Value)
                    {
                        axis.Range = r;
                        axis.ConformRange();
                        isChanged = true;
                    }
                }
                else
                {
                    double rangeValue = Math.Round(r.MaxValue.Value - r.MinValue.Value, 15);
                    // The width is halved around the center: 0..8 with center 3 gives 1..5.
                    r.MinValue.Value = DecimalConverter.Round(arrCenter[i].Value - (rangeValue * 0.25), 5);
                    r.MaxValue.Value = DecimalConverter.Round(arrCenter[i].Value + (rangeValue * 0.25), 5);
                    if (r.MinValue.Value != r.MaxValue.Value)
                    {
                        axis.Range = r;
                        isChanged = true;
                    }
                }
            }
            return isChanged;
        }

        /// <summary>
        /// Zoom out from center.
        /// </summary>
        /// <param name="centerX">The x value of the center.</param>
        /// <param name="centerY">The y value of the center.</param>
        /// <param name="xAxis">The x axis of the AnalysisScreen.</param>
        /// <param name="yAxis">The y axis of the AnalysisScreen.</param>
        /// <returns>True if the x-Axis/y-Axis setting has been changed; otherwise, false.</returns>
        public static bool ZoomOut(IQualifiedDouble centerX, IQualifiedDouble centerY, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            IQualifiedDouble[] arrCenter = { centerX, centerY };
            bool isChanged = false;

            for (int i = 0; i < arrAxis.Length; i++)
            {
                IAxisScaleSetup axis = arrAxis[i];
                QualifiedDoubleRange r = (QualifiedDoubleRange)axis.Range.Clone();

                if (double.IsNaN(arrCenter[i].Value))
                    continue;

                if (axis.ScaleType.IsLog())
                {
                    double rangeExponent = Math.Floor(Math.Log10(r.MaxValue.Value / r.MinValue.Value) + 0.5);
                    double centerValue = Math.Log10(Math.Abs(arrCenter[i].Value));

                    if (Math.Floor(centerValue) == Math.Ceiling(centerValue))
                        centerValue *= 0.9999;

                    double rangeMinValue;
                    double rangeMaxValue;
                    if (rangeExponent > 0.0)
                    {
                        // The zoom-out window is one decade wider. Example: 1e-3..1e3 with center
                        // 5 gives 1e-3..1e4.
                        rangeMinValue = Math.Floor(Math.Floor(centerValue) - rangeExponent * 0.5 + 0.5);
                        rangeMaxValue = Math.Floor(Math.Ceiling(centerValue) + rangeExponent * 0.5 + 0.5);
                    }
                    else
                    {
                        rangeMinValue = Math.Floor(Math.Ceiling(centerValue) - rangeExponent * 0.5 + 0.5);
                        rangeMaxValue = Math.Floor(Math.Floor(centerValue) + rangeExponent * 0.5 + 0.5);
                    }

                    double sign = Math.Sign(r.MinValue.Value);
                    r.MinValue.Value = DecimalConverter.Round(sign * Math.Pow(10, rangeMinValue), 5);
                    r.MaxValue.Value = DecimalConverter.Round(sign * Math.Pow(10, rangeMaxValue), 5);
                    if (r.MinValue.Value != r.MaxValue.Value)
                    {
                        axis.Range = r;
                        axis.ConformRange();
                        isChanged = true;
                    }
                }
                else
                {
                    double rangeValue = Math.Round(r.MaxValue.Value - r.MinValue.Value, 15);
                    // The width is doubled around the center: 0..8 with center 3 gives -5..11.
                    r.MinValue.Value = DecimalConverter.Round(arrCenter[i].Value - rangeValue, 5);
                    r.MaxValue.Value = DecimalConverter.Round(arrCenter[i].Value + rangeValue, 5);
                    if (r.MinValue.Value != r.MaxValue.Value)
                    {
                        axis.Range = r;
                        isChanged = true;
                    }
                }
            }
            return isChanged;
        }

        /// <summary>
        /// Select an axis range whose zooming factor is 10^n to suit to the graph
        /// that draws the given DataBandSet.
        /// </summary>
        /// <param name="axis">The new x/y axis.</param>
        /// <param name="bandSet">The data band set that is to be accommodated into the new axis.</param>
        /// <param name="gridFixity">Determines whether the grid of the axis is to be kept
        /// if it is possible.</param>
        /// <returns>True if changed; false if not.</returns>
        public static bool OptimizeScale(IAxisScaleSetup axis, DataBandSet bandSet, 
            bool gridFixity)
        {
            ScaleDescriptorBase scale = axis.ScaleType;

            // A log axis cannot span zero, so only one signed band is used there. A linear axis
            // uses the whole envelope.
            DataBand band = scale.IsLog() ? GetFixedLogScale(bandSet) : bandSet.Envelope;
            QualifiedDoubleRange range;

            double min = band.InfraReal;
            double max = band.SupraReal;

            if (gridFixity)
            {
                // GetOptimizedRange works on ascending values, so a descending axis is swapped
                // back afterwards.
                bool reverseRange = axis.Range.MinValue.Value > axis.Range.MaxValue.Value;

                GetOptimizedRange(ref min, ref max, axis.Range.MinValue.Resolution, 
                    scale, false);

                if (reverseRange)
                {
                    double t = min;
                    min = max;
                    max = t;
                }

                range = new QualifiedDoubleRange(new QualifiedDouble(min), new QualifiedDouble(max));
            }
            else
            {
                ComputeSuitableScale(ref min, ref max, axis.Range.MinValue.Resolution,
                    scale, false);

                range = (QualifiedDoubleRange)axis.Range.Clone();

                // The new endpoints follow the current orientation of the axis. False is returned
                // when they already match, are non-finite or equal, or a log range does not stay
                // strictly on one side of zero.
                if (range.MinValue.Value <= range.MaxValue.Value)
                {
                    if (range.MinValue.Value == min
                        && range.MaxValue.Value == max)
                    {
                        return false;
                    }

                    range.MinValue.Value = min;
                    range.MaxValue.Value = max;
                }
                else
                {
                    if (range.MinValue.Value == max
                        && range.MaxValue.Value == min)
                    {
                        return false;
                    }

                    range.MinValue.Value = max;
                    range.MaxValue.Value = min;
                }
                if (!TestRangeConformity(range))
                {
                    return false;
                }
                if (scale.IsLog() && !TestLogRangeConformity(range))
                {
                    return false;
                }
            }

            //-infinityが入る場合あり
            if (Double.IsInfinity(range.MinValue.Value) || Double.IsInfinity(range.MaxValue.Value)
                || Double.IsNaN(range.MinValue.Value) || Double.IsNaN(range.MaxValue.Value))
                range = axis.Range;

            axis.Range = range;
            return true;
        }

        /// <summary>
        /// Automatically select the x/y axis range whose zooming factor is 10^n 
        /// to suit to the graph of the vector data.
        /// </summary>
        /// <param name="vector">The VectorDataAnalyzer that provides information
        /// about the data on x and y-axis.</param>
        /// <param name="xAxis">The x axis.</param>
        /// <param name="yAxis">The y axis.</param>
        /// <param name="gridFixity">Determines whether the grid of the axis is to be kept
        /// if it is possible.</param>
        public static void DoAutoScale(VectorDataAnalyzer vector, AxisSetupManipulation xAxis, 
            AxisSetupManipulation yAxis, bool gridFixity)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            for (int i = 0; i < arrAxis.Length; i++)
            {
                IQualifiedDouble dMin = vector.GetMinValueForScaleRange(arrAxis[i]);
                IQualifiedDouble dMax = vector.GetMaxValueForScaleRange(arrAxis[i]);

                // An axis without data extremes is left unchanged.
                if (dMin == null || dMax == null)
                {
                    continue;
                }

                IAxisScaleSetup axis = arrAxis[i];
                double min = dMin.Value;
                double max = dMax.Value;
                ScaleDescriptorBase scale = axis.ScaleType;
                if (gridFixity)
                {
                    GetOptimizedRange(ref min, ref max, axis.Range.MinValue.Resolution,
                        scale, false);
                    if (double.IsNaN(min) || double.IsNaN(max))
                    {
                        continue;
                    }
                    QualifiedDoubleRange r = new QualifiedDoubleRange
                        (new QualifiedDouble(min), new QualifiedDouble(max));
                    axis.Range = r;
                }
                else
                {
                    if (scale.IsLog())
                    {
                        // Data on a log axis that touches or crosses zero is re-queried on one
                        // side only. That is the side whose extreme has the larger magnitude, with
                        // ties going to max. The ±Epsilon bound excludes zero itself.
                        if (min * max <= 0)
                        {
                            int sign;

                            if (Math.Abs(min) <= Math.Abs(max))
                            {
                                sign = Math.Sign(max);
                            }
                            else
                            {
                                sign = Math.Sign(min);
                            }

                            if (sign > 0)
                            {
                                dMin = vector.GetMinValueForScaleRange(arrAxis[i], 
                                    double.Epsilon, double.PositiveInfinity);
                                dMax = vector.GetMaxValueForScaleRange(arrAxis[i], 
                                    double.Epsilon, double.PositiveInfinity);
                            }
                            else if (sign < 0)
                            {
                                dMin = vector.GetMinValueForScaleRange(arrAxis[i], 
                                    double.NegativeInfinity, -Double.Epsilon);
                                dMax = vector.GetMaxValueForScaleRange(arrAxis[i], 
                                    double.NegativeInfinity, -Double.Epsilon);
                            }
                            else
                            {
                                // Both extremes are zero, so no signed side exists and this axis
                                // is skipped.
                                continue;
                            }

                            min = dMin.Value;
                            max = dMax.Value;
                        }
                    }

                    ComputeSuitableScale(ref min, ref max, axis.Range.MinValue.Resolution,
                        scale, false);

                    // The clones carry the qualification of the data extremes. Only their values
                    // are replaced.
                    IQualifiedDouble rangeMinimum = (IQualifiedDouble)((ICloneable)dMin).Clone();
                    IQualifiedDouble rangeMaximum = (IQualifiedDouble)((ICloneable)dMax).Clone();
                    rangeMinimum.Value = min;
                    rangeMaximum.Value = max;

                    if (double.IsNaN(min)
                        || double.IsNaN(max) || Double.IsInfinity(min) || Double.IsInfinity(max) ||
                        rangeMinimum.Value == rangeMaximum.Value)
                    {
                        continue;
                    }
                    if (scale.IsLog() && rangeMinimum.Value * rangeMaximum.Value <= 0)
                    {
                        continue;
                    }

                    QualifiedDoubleRange qdr = (QualifiedDoubleRange)axis.Range.Clone();
                    // The current orientation is kept. An axis whose endpoints are equal is
                    // treated as descending.
                    if (qdr.MinValue.Value < qdr.MaxValue.Value)
                    {
                        qdr.MinValue.Value = min;
                        qdr.MaxValue.Value = max;
                    }
                    else
                    {
                        qdr.MinValue.Value = max;
                        qdr.MaxValue.Value = min;
                    }
                    axis.Range = qdr;
                }
            }
        }

        /// <summary>
        /// Scale the two given values so that the range will become easy to see
        /// and optimize the resultant range to that of the scale type.
        /// </summary>
        /// <param name="min">The initial minimum value.  The output will be stored here.</param>
        /// <param name="max">The initial maximum value.  The output will be stored here.</param>
        /// <param name="resolution">The resolution of the axis.</param>
        /// <param name="scale">The scale type.</param>
        /// <param name="round">Determines whether each optimized values are to be rounded
        /// in a significativity of four digits before the resultant values are returned.</param>
        public static void ComputeSuitableScale(ref double min, ref double max,
            double resolution, ScaleDescriptorBase scale, bool round)
        {
            if (scale == null)
            {
                throw new ArgumentNullException();
            }

            double offsetCoeff = 0.05;
            double range;

            double minimum = 0;

            // Both NaN, or either end infinite, leaves the values untouched.
            if (Double.IsNaN(min) && Double.IsNaN(max))
                return;

            // A missing min becomes 0 on a linear scale. On a log scale it becomes resolution
            // carrying the sign of max, so it stays on max's side of zero.
            if (Double.IsNaN(min))
                min = scale.IsLinear() ? 0 : Math.Sign(max) * resolution;
            if (Double.IsNaN(max))
                max = 1;

            if (Double.IsInfinity(min) || Double.IsInfinity(max))
            {
                return;
            }
            // A range that straddles zero. A log scale cannot show both signs, so the end with the
            // smaller magnitude is replaced by ±resolution carrying the other end's sign. For
            // example, -2..50 becomes resolution..50 before recursing.
            if (min * max < 0)
            {
                if (scale.IsLog())
                {
                    if (Math.Abs(min) <= Math.Abs(max))
                    {
                        min = Math.Sign(max) * resolution;
                    }
                    else
                    {
                        max = Math.Sign(min) * resolution;
                    }
                    ComputeSuitableScale(ref min, ref max, resolution, scale, round);
                }
                else
                {
                    // With rounding on, a negative part under 5% of max is dropped, so -0.3..10 is
                    // treated as 0..10.
                    if (round && -min < max * offsetCoeff)
                    {
                        min = 0;
                        ComputeSuitableScale(ref min, ref max, resolution, scale, round);
                    }
                    else if (round && max < -min * offsetCoeff)
                    {
                        max = 0;
                        ComputeSuitableScale(ref min, ref max, resolution, scale, round);
                    }
                    else
                    {
                        // Otherwise each side is rounded separately with zero as the shared end.
                        // The first call rounds 0..max and the second rounds min..0, so minimum
                        // stays 0.
                        ComputeSuitableScale(ref minimum, ref max, resolution, scale, round);
                        ComputeSuitableScale(ref min, ref minimum, resolution, scale, round);
                    }
                }
            }
            else
            {
                if (scale.IsLinear() )
                {
                    range = max - min;

                    // With rounding on, a non-negative min smaller than a fifth of the span is
                    // pulled to 0. For example, 1..10 becomes 0..max.
                    if (round && min >= 0 && min * 5 < range)
                    {
                        min = 0;
                        RoundScale(ref max, 0, scale);
                    }
                    if (round && max <= 0 && max * -5 < range)
                    {
                        max = 0;
                        RoundScale(ref min, 0, scale);
                    }
                }
                // Collapsed endpoints are widened. A double zero becomes -1..1 on a linear scale
                // or 1e-16..1e-15 on a log scale. Otherwise the end nearer zero goes to 0 (linear)
                // or resolution (log).
                if (min == max)
                {
                    if (max == 0)
                    {
                        if (scale.IsLinear())
                        {
                            min = -1;
                            max = 1;
                        }
                        else
                        {
                            min = 0.0000000000000001;
                            max = 0.000000000000001;
                        }
                    }
                    else if (max > 0)
                    {
                        min = scale.IsLinear() ? 0 : resolution;
                        RoundScale(ref max, 0, scale);
                    }
                    else
                    {
                        max = scale.IsLinear() ? 0 : resolution;
                        RoundScale(ref min, 0, scale);
                    }
                }
                // The rank sign is chosen so both ends move outward. A positive max or a negative
                // min gets +1 and rounds its magnitude up; the opposite signs round the magnitude
                // down. Example: max 7.34 becomes 7.4.
                if (scale.IsLinear())
                {
                    RoundScale(ref max, Math.Sign(max), scale);
                    RoundScale(ref min, Math.Sign(min) * (-1), scale); //minus を plus にして使う。 
                }
                else
                {
                    if (min == 0)
                    {
                        min = resolution;
                    }
                    if (max == 0)
                    {
                        // A zero max becomes -resolution, putting it on the same side as a
                        // negative min so a decade can be taken from it.
                        max = resolution * (-1);
                    }
                    //compute "round" value
                    RoundScale(ref max, Math.Sign(max) * Math.Sign(max - min), scale);
                    RoundScale(ref min, Math.Sign(min) * Math.Sign(min - max), scale);
                }
            }
            // Final guard: if rounding still collapsed the range, it falls back to 0..1 or
            // resolution..1.
            if (min == max)
            {
                if (scale.IsLinear())
                {
                    min = 0;
                    max = 1;
                }
                else
                {
                    min = resolution;
                    max = 1;
                }
            }
        }

        /// <summary>
        /// Round the given value in accuracy of the term of orderRank.
        /// </summary>
        /// <param name="value">The value to be manipulated.</param>
        /// <param name="rank">Coordinate vector
        /// The accuracy of evaluating.</param>
        /// <param name="scale">The scale type.</param>
        public static void RoundScale(ref double value, double rank, ScaleDescriptorBase scale)
        {
            // Zero has no logarithm. A log scale replaces it with 1e-16, and a linear scale
            // returns it unchanged.
            if (value == 0)
            {
                if (scale.IsLog())
                {
                    value = 0.0000000000000001;
                }
                return;
            }

            double sign = Math.Sign(value);
            double exponent;
            double orderMin;
            double orderMax;
            double n;
            // Rounding the exponent to 12 places keeps values at a power of ten from landing in
            // the neighbouring decade through Log10 float error.
            exponent = Math.Round(Math.Log10(Math.Abs(value)), 12);
            orderMin = Math.Floor(exponent);
            orderMax = Math.Ceiling(exponent);
            // n is the mantissa times 10^|rank|, so rank ±1 keeps two significant digits. For 7.34
            // with rank 1, n is 73.4.
            n = Math.Round(Math.Pow(10, exponent - orderMin + Math.Abs(rank)), 10);
            if (scale.IsLinear())
            {
                // Only reachable with rank 0. Mantissas above 1.05 go up to 1.5 and smaller ones
                // drop to 1, so 1.2 becomes 1.5 and 1.03 becomes 1.0.
                if (n < 1.5)
                {
                    if (n > 1.05)
                    {
                        value = 1.5 * Math.Pow(10, orderMin);
                    }
                    else
                    {
                        value = 1.0 * Math.Pow(10, orderMin);
                    }

                }
                else
                {
                    // A non-negative rank takes the ceiling of the mantissa and a negative rank
                    // the floor. For 7.34 with rank 1, n is 73.4 and the result is 74 * 10^-1 =
                    // 7.4.
                    if (rank >= 0)
                    {
                        value = Math.Ceiling(n) * Math.Pow(10, orderMin - Math.Abs(rank));
                    }
                    else
                    {
                        value = Math.Floor(n) * Math.Pow(10, orderMin - Math.Abs(rank));
                    }
                }
            }
            else
            {
                // The log scale snaps to a whole decade: 350 gives 1000 with a non-negative rank
                // and 100 with a negative one.
                if (rank >= 0)
                {
                    value = Math.Pow(10, orderMax);
                }
                else
                {
                    value = Math.Pow(10, orderMin);
                }
            }
            value = value * sign;
            // Values below 1e-15 are left unrounded so the 15-decimal rounding cannot turn them
            // into zero.
            if (Math.Abs(value) >= 0.000000000000001)
            {
                value = Math.Round(value, 15);
            }
        }

        /// <summary>
        /// Selects one of the arguments as the fixed data band for log scale range.
        /// </summary>
        /// <param name="bandSet">The set of DataBands.</param>
        /// <returns>The minimum range band (actually, the less maximum band
        /// of the two extreme band sets).</returns>
        private static DataBand GetFixedLogScale(DataBandSet bandSet)
        {
            DataBand positive = bandSet.Positive;
            DataBand negative;
            // Both bands empty gives an empty band. Otherwise the only non-empty band is returned.
            if (positive.Equals(DataBand.Empty))
            {
                negative = bandSet.Negative;
                if (negative.Equals(DataBand.Empty))
                {
                    return DataBand.Empty;
                }
            }

            DataBand positive2 = bandSet.Positive;
            if (positive2.Equals(DataBand.Empty))
            {
                return bandSet.Negative;
            }

            DataBand negative2 = bandSet.Negative;
            if (negative2.Equals(DataBand.Empty))
            {
                return bandSet.Positive;
            }

            DataBand negative3 = bandSet.Negative;
            // With both signs present, the positive band is chosen when it reaches at least as far
            // from zero as the negative band. The side with the larger extreme wins.
            if (Math.Abs(negative3.Infra) <= Math.Abs(bandSet.Positive.Supra))
            {
                return bandSet.Positive;
            }

            return bandSet.Negative;
        }

        /// <summary>
        /// Compute the optimal range of graph
        /// fit to the given scale.
        /// </summary>
        /// <param name="min">The initial minimum value. 
        /// The output will be stored here.</param>
        /// <param name="max">The initial maximum value. 
        /// The output will be stored here.</param>
        /// <param name="resolution">The resolution of the fixed axis (X or Y).</param>
        /// <param name="scale">The scale to adjust.</param>
        /// <param name="round">Determines whether each optimized values are to be rounded
        /// in a significativity of four digits before the resultant values are returned.</param>
        public static void GetOptimizedRange(ref double min, ref double max,
            double resolution, ScaleDescriptorBase scale, bool round)
        {
            // NaN in either end makes both NaN, which callers treat as "no usable range". Infinite
            // ends are returned as they are.
            if (double.IsNaN(min) || double.IsNaN(max))
            {
                min = double.NaN;
                max = double.NaN;
                return;
            }
            if (double.IsInfinity(min) || double.IsInfinity(max))
            {
                return;
            }

            if (scale.IsLinear())
            {
                GetOptimizedRangeLinear(ref min, ref max, 10);
            }
            else if (scale.IsLog())
            {
                GetOptimizedRangeLog(ref min, ref max);
            }
        }

        /// <summary>
        /// Optimizes range for linear scale.
        /// </summary>
        /// <param name="min">The minimum value.</param>
        /// <param name="max">The maximum value.</param>
        /// <param name="gridCount">The grid count.</param>
        private static void GetOptimizedRangeLinear(ref double min, ref double max, int gridCount)
        {
            double pMin = min;
            double pMax = max;

            // Equal endpoints cannot be divided into grid steps, so NaN is returned.
            if (min == max)
            {
                min = double.NaN;
                max = double.NaN;
                return;
            }

            if (gridCount < 1)
            {
                gridCount = 1;
            }

            double preliminaryMSet = (max - min) / (gridCount);
            double preliminaryMargin = 1;
            // The margin is multiplied by 10 until the step times the margin is at least 1. For
            // example, a step of 0.074 ends with a margin of 100.
            for (; Math.Abs(preliminaryMSet * preliminaryMargin) < 1; preliminaryMargin *= 10) ;

            double resetScale = preliminaryMSet * preliminaryMargin;

            // Each step is widened from a whole-number mantissa. Example: 0.13..0.87 gives a raw
            // step of 0.074, margin 100, two decimals, a first step of 0.07 (0.07..0.77, too
            // short), then 0.08, which yields 0.08..0.88 and ends the loop.
            int decimalEffect = Math.Min(((long)preliminaryMargin).ToString().Length - 1, 15);
            preliminaryMSet = Math.Abs(((preliminaryMSet >= 0) ? Math.Floor(resetScale) : Math.Ceiling(resetScale)) / preliminaryMargin);

            double rMin, rMax;
            int rate;
            while (true)
            {
                // The rate starts one below the truncated quotient because the int cast truncates
                // toward zero. For pMin -0.13 with step 0.07 this gives -2 and rMin -0.14, the
                // largest multiple of the step not above pMin.
                rate = (int)(pMin / preliminaryMSet) - 1;
                while (pMin - preliminaryMSet * rate >= preliminaryMSet)
                {
                    rate++;
                }

                // Rounding to decimalEffect digits strips float residue from step * rate. Without
                // it the containment test below could fail by a hair.
                rMin = Math.Round(preliminaryMSet * rate, decimalEffect, MidpointRounding.AwayFromZero);
                rMax = Math.Round(rMin + (preliminaryMSet * gridCount), decimalEffect, MidpointRounding.AwayFromZero);

                if (rMin <= pMin && pMax <= rMax) break;

                // The step grows by a mantissa-dependent amount: 1..2 adds 0.1, 2..3 adds 0.2,
                // 3..5 adds 0.5 and 5..10 adds 1. From 10 up it adds 10^(digits-2), so 37 adds 1.
                // The sign follows the step, so a descending pair keeps a negative step.
                resetScale = Math.Abs(preliminaryMSet * preliminaryMargin);
                double remainingSet;
                if (1 <= resetScale && resetScale < 2)
                {
                    remainingSet = 0.1;
                }
                else if (2 <= resetScale && resetScale < 3)
                {
                    remainingSet = 0.2;
                }
                else if (3 <= resetScale && resetScale < 5)
                {
                    remainingSet = 0.5;
                }
                else if (5 <= resetScale && resetScale < 10)
                {
                    remainingSet = 1;
                }
                else
                {
                    int decimalDigit = ((int)resetScale).ToString().Length;
                    remainingSet = Math.Pow(10, (decimalDigit - 2));
                }

                if (preliminaryMSet < 0)
                {
                    remainingSet *= -1;
                }
                preliminaryMSet += (remainingSet / preliminaryMargin);
            }
            min = rMin;
            max = rMax;
        }

        /// <summary>
        /// Optimizes scale for logarithmic scale.
        /// </summary>
        /// <param name="min">The minimum value.</param>
        /// <param name="max">The maximum value.</param>
        /// <returns>Coefficient of min-max gap.</returns>
        private static double GetOptimizedRangeLog(ref double min, ref double max)
        {
            if (min == max)
            {
                min = double.NaN;
                max = double.NaN;
                return double.NaN;
            }
            // A log range that touches or crosses zero is rejected with NaN.
            if ((min >= 0 && max <= 0) || (min <= 0 && max >= 0))
            {
                min = double.NaN;
                max = double.NaN;
                return double.NaN;
            }
            // A negative range is mirrored to positive, snapped, and mirrored back. For example,
            // -500..-2 becomes 2..500, then 1..1000, then -1000..-1.
            bool reversed = (min < 0);
            double originalMin = min;
            double originalMax = max;
            if (reversed)
            {
                min = -originalMax;
                max = -originalMin;
            }

            double mintemp = GetDigitFact(min);
            double maxtemp = GetDigitFact(max);

            if (min != 0.0)
            {
                if (Math.Round(mintemp, 8) > Math.Round(min, 8))
                {
                    mintemp /= 10;
                }
            }

            // GetDigitFact gives the decade at or below the value (one decade lower at an exact
            // power of ten above 1). Multiplying by 10 moves max up to a covering decade, so 500
            // becomes 1000.
            if (maxtemp < max)
            {
                maxtemp *= 10;
            }
            min = mintemp;
            max = maxtemp;

            if (reversed)
            {
                double temp = max;
                max = -min;
                min = -temp;
            }
            return mintemp;
        }

        /// <summary>
        /// Gets the digit factor for defining the appropriate scale.
        /// </summary>
        /// <param name="value">The value of the omnibus log value.</param>
        /// <returns>The digit factor.</returns>
        private static double GetDigitFact(double value)
        {
            double digit = 1;

            if (value >= 1.0)
            {
                // For values of 1 or more, this finds the largest power of ten with value/digit at
                // most 10. That is 100 for 500 and 1 for 10.
                for (; value / digit > 10; digit *= 10) ;
            }
            else
            {
                // For values below 1, the digit shrinks until value/digit is at least 1, so 0.03
                // gives 0.01. It never goes below resolution (1e-15).
                while (Math.Round(value / digit, 8) < 1)
                {
                    digit /= 10;
                    if (digit < resolution)
                    {
                        digit = resolution;
                        break;
                    }
                }
            }
            return digit;
        }

        #region "private method for auto_scale"

        /// <summary>
        /// Returns whether the range is conformal. 
        /// Conformal values do not assume null value,
        /// infinity value, or a set of identical values.
        /// </summary>
        /// <param name="range">The range of the graph.</param>
        /// <returns>True if the range of the graph is conformal. False otherwise.</returns>
        private static bool TestRangeConformity(QualifiedDoubleRange range)
        {
            if ((double.IsNaN(range.MinValue.Value) || double.IsInfinity(range.MinValue.Value)) ||
                (double.IsNaN(range.MaxValue.Value) || double.IsInfinity(range.MaxValue.Value)) ||
                 (range.MinValue.Value == range.MaxValue.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns whether the logarithmic range is conformal.
        /// The value on the lower end of the range should have the same
        /// sign as the value on the upper end.
        /// </summary>
        /// <param name="range">The logarithmic range of the graph.</param>
        /// <returns>True if the range of the graph is conformal. False otherwise.</returns>
        private static bool TestLogRangeConformity(QualifiedDoubleRange range)
        {
            // A positive product means both ends are non-zero and share a sign.
            return range.MinValue.Value * range.MaxValue.Value > 0;
        }
        #endregion "private method for auto_scale"

        /// <summary>
        /// Reverses the minimum value and the maximum value of the range 
        /// of the arg and/or func in the graph.
        /// </summary>
        /// <param name="horizonal">Determines whether the range of X axis should be reversed 
        /// in the x-range direction.</param>
        /// <param name="vertical">Determines whether the range of Y axis should be reversed 
        /// in the x-range direction.</param>
        /// <param name="xAxis">The x axis.</param>
        /// <param name="yAxis">The y axis.</param>
        /// <returns>True if any of the axis is changed; False otherwise.</returns>
        public static bool ReverseAxisRange(bool horizonal, bool vertical, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            bool[] arrShouldExec = { horizonal, vertical };
            bool isChanged = false;

            for (int i = 0; i < arrAxis.Length; i++)
            {
                if (arrShouldExec[i])
                {
                    IAxisScaleSetup axis = arrAxis[i];
                    QualifiedDoubleRange r = (QualifiedDoubleRange)axis.Range.Clone();
                    // The endpoints are swapped even when they are equal, and the axis still
                    // counts as changed.
                    double tmp = r.MinValue.Value;
                    r.MinValue.Value = r.MaxValue.Value;
                    r.MaxValue.Value = tmp;

                    axis.Range = r;
                    isChanged = true;
                }
            }
            return isChanged;
        }

        /// <summary>
        /// Change axis scale to the argement scale
        /// </summary>
        /// <param name="xScale">The x scale.</param>
        /// <param name="yScale">The y scale.</param>
        /// <param name="xAxis">The x axis.</param>
        /// <param name="yAxis">The y axis.</param>
        /// <returns>True if any of the axis is changed; False otherwise.</returns>
        public static bool ChangeAxisScale(ScaleDescriptorBase xScale, ScaleDescriptorBase yScale, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            ScaleDescriptorBase[] arrScaleDesc = { xScale, yScale };
            bool isChanged = false;

            for (int i = 0; i < arrAxis.Length; i++)
            {
                IAxisScaleSetup axis = arrAxis[i];

                if (axis.ScaleType == arrScaleDesc[i])
                {
                    continue;
                }

                QualifiedDoubleRange range = (QualifiedDoubleRange)axis.Range.Clone();
                AxisPolarity polarity = AxisPolarity.Plus;

                bool isMinMaxLoaded = false;
                // The range is made ascending for the conversion and reversed back afterwards.
                if (range.MinValue.Value > range.MaxValue.Value)
                {
                    double mintmp = range.MinValue.Value;
                    range.MinValue.Value = range.MaxValue.Value;
                    range.MaxValue.Value = mintmp;
                    isMinMaxLoaded = true;
                }

                // For log, Minus is chosen when the range lies wholly below zero or its negative
                // side has the larger magnitude. Otherwise Plus is used.
                if (arrScaleDesc[i] == ScaleTypeSet.CommonLog)
                {
                    if (range.MinValue.Value <= 0 && 0 <= range.MaxValue.Value)
                    {
                        double n0 = Math.Abs(range.MinValue.Value);
                        double n1 = Math.Abs(range.MaxValue.Value);
                        if (n0 > n1)
                        {
                            polarity = AxisPolarity.Minus;
                        }
                    }
                    else if (range.MaxValue.Value < 0)
                    {
                        polarity = AxisPolarity.Minus;
                    }

                    RangeD sourceLogRange = new RangeD(range.MinValue.Value, range.MaxValue.Value);
                    switch (polarity)
                    {
                        case AxisPolarity.Plus:
                            sourceLogRange = GetLogPlusRange(sourceLogRange);
                            break;
                        case AxisPolarity.Minus:
                            sourceLogRange = GetLogMinusRange(sourceLogRange);
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                    range.MinValue.Value = sourceLogRange.Min;
                    range.MaxValue.Value = sourceLogRange.Max;
                }
                else
                {
                    // For linear, a range touching or crossing zero gets PlusMinus, a wholly
                    // negative one Minus, and everything else Plus.
                    if (range.MinValue.Value <= 0 && 0 <= range.MaxValue.Value)
                    {
                        polarity = AxisPolarity.PlusMinus;
                    }
                    else if (range.MaxValue.Value < 0)
                    {
                        polarity = AxisPolarity.Minus;
                    }
                    else
                    {
                        polarity = AxisPolarity.Plus;
                    }
                    RangeD sourceRange = new RangeD(range.MinValue.Value, range.MaxValue.Value);
                    switch (polarity)
                    {
                        case AxisPolarity.Plus:
                            sourceRange = GetLinearPlusRange(sourceRange);
                            break;
                        case AxisPolarity.Minus:
                            sourceRange = GetLinearMinusRange(sourceRange);
                            break;
                        case AxisPolarity.PlusMinus:
                            sourceRange = GetLinearPlusMinusRange(sourceRange);
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                    range.MinValue.Value = sourceRange.Min;
                    range.MaxValue.Value = sourceRange.Max;
                }
                if (isMinMaxLoaded)
                {
                    double tmp = range.MinValue.Value;
                    range.MinValue.Value = range.MaxValue.Value;
                    range.MaxValue.Value = tmp;
                }
                // The converted range is assigned before the new scale type.
                axis.Range = range;
                axis.ScaleType = arrScaleDesc[i];
                isChanged = true;
            }

            return isChanged;
        }

        /// <summary>
        /// Change axis polarity to the argement polarity
        /// </summary>
        /// <param name="xPolarity">The x polarity.</param>
        /// <param name="yPolarity">The y polarity.</param>
        /// <param name="xAxis">The x axis.</param>
        /// <param name="yAxis">The y axis.</param>
        /// <returns>True if any of the axis is changed; False otherwise.</returns>
        public static bool ChangeAxisPolarity(AxisPolarity xPolarity, AxisPolarity yPolarity, AxisSetupManipulation xAxis, AxisSetupManipulation yAxis)
        {
            AxisSetupManipulation[] arrAxis = { xAxis, yAxis };
            AxisPolarity[] arrPolarity = { xPolarity, yPolarity };
            bool isChanged = false;

            for (int i = 0; i < arrAxis.Length; i++)
            {
                AxisPolarity polarity = arrPolarity[i];

                // Undefined leaves this axis untouched.
                if (polarity == AxisPolarity.Undefined)
                {
                    continue;
                }

                IAxisScaleSetup axis = arrAxis[i];
                QualifiedDoubleRange range = (QualifiedDoubleRange)axis.Range.Clone();
                // Only CommonLog counts as log here.
                bool isLog = (axis.ScaleType == ScaleTypeSet.CommonLog);

                // Cycle first works out the current polarity. Plus means no negative end,
                // PlusMinus means one end is above zero and one below, and Minus covers the rest.
                // It then moves one step on.
                if (polarity == AxisPolarity.Cycle)
                {
                    AxisPolarity current = AxisPolarity.Minus;
                    if (Math.Min(range.MinValue.Value, range.MaxValue.Value) >= 0)
                    {
                        current = AxisPolarity.Plus;
                    }
                    else if (Math.Max(range.MinValue.Value, range.MaxValue.Value) > 0)
                    {
                        current = AxisPolarity.PlusMinus;
                    }
                    polarity = GetNextPolarity(current, isLog);
                }

                bool isMinMaxLoaded = false;
                if (range.MinValue.Value > range.MaxValue.Value)
                {
                    double mintmp = range.MinValue.Value;
                    range.MinValue.Value = range.MaxValue.Value;
                    range.MaxValue.Value = mintmp;
                    isMinMaxLoaded = true;
                }

                if (isLog)
                {
                    RangeD sourceLogRange = new RangeD(range.MinValue.Value, range.MaxValue.Value);
                    // A log axis accepts only Plus or Minus. PlusMinus requested directly reaches
                    // the default case and throws.
                    switch (polarity)
                    {
                        case AxisPolarity.Plus:
                            sourceLogRange = GetLogPlusRange(sourceLogRange);
                            break;
                        case AxisPolarity.Minus:
                            sourceLogRange = GetLogMinusRange(sourceLogRange);
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                    range.MinValue.Value = sourceLogRange.Min;
                    range.MaxValue.Value = sourceLogRange.Max;
                }
                else
                {
                    RangeD sourceRange = new RangeD(range.MinValue.Value, range.MaxValue.Value);
                    switch (polarity)
                    {
                        case AxisPolarity.Plus:
                            sourceRange = GetLinearPlusRange(sourceRange);
                            break;
                        case AxisPolarity.Minus:
                            sourceRange = GetLinearMinusRange(sourceRange);
                            break;
                        case AxisPolarity.PlusMinus:
                            sourceRange = GetLinearPlusMinusRange(sourceRange);
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                    range.MinValue.Value = sourceRange.Min;
                    range.MaxValue.Value = sourceRange.Max;
                }
                if (isMinMaxLoaded)
                {
                    double tmp = range.MinValue.Value;
                    range.MinValue.Value = range.MaxValue.Value;
                    range.MaxValue.Value = tmp;
                }

                axis.Range = range;
                isChanged = true;
            }
            return isChanged;
        }

        /// <summary>
        /// Get next polarity 
        /// </summary>
        /// <param name="current">Current polarity</param>
        /// <param name="log">If is logarithmic ,TURE</param>
        /// <returns>return the next polarity</returns>
        private static AxisPolarity GetNextPolarity(AxisPolarity current, bool log)
        {
            AxisPolarity polarity = AxisPolarity.PlusMinus;
            switch (current)
            {
                // The linear cycle is PlusMinus → Plus → Minus → PlusMinus. Log skips PlusMinus
                // and goes from Minus back to Plus. Any other input yields PlusMinus.
                case AxisPolarity.PlusMinus: polarity = AxisPolarity.Plus; break;
                case AxisPolarity.Plus: polarity = AxisPolarity.Minus; break;
                case AxisPolarity.Minus: polarity = log ? AxisPolarity.Plus : AxisPolarity.PlusMinus; break;
            }
            return polarity;
        }

        /// <summary>
        /// Accommodates the range to the interval within positive band.
        /// </summary>
        /// <param name="range">Range to be accommodated.</param>
        /// <returns>The required range.</returns>
        private static RangeD GetLogPlusRange(RangeD range)
        {
            if (RangeD.IsEmpty(range))
            {
                return range;
            }

            // The range is clipped to the positive half-line. If nothing is left, the clip is
            // retried with RangeD.Invert(range).
            RangeD result = RangeD.Intersect(plus, range);
            if (RangeD.IsEmpty(result))
            {
                result = RangeD.Intersect(plus, RangeD.Invert(range));
            }

            double min, max;

            min = Math.Floor(Math.Log10(result.Min));
            max = Math.Ceiling(Math.Log10(result.Max));
            // Exponents are clamped to what a double can hold: 10^308 stays finite and 10^-323 is
            // near the smallest subnormal. Log10(0) gives -infinity, which the clamp catches.
            min = Math.Min(Math.Max(min, -323), 308);
            max = Math.Min(Math.Max(max, -323), 308);

            double logMin = Math.Pow(10, min);
            double logMax = Math.Pow(10, max);
            // The decade ends never go below 1e-15. For example, 0..350 becomes 1e-15..1000.
            logMin = Math.Max(logMin, 1.0E-15);
            logMax = Math.Max(logMax, 1.0E-15);
            // A single decade is widened to two: 100..100 becomes 10..100, and 1e-16..1e-16
            // becomes 1e-15..1e-14.
            if (logMin == logMax)
            {
                if ((Math.Log10(logMin)) >= 0)
                {
                    logMin = logMax / 10;
                }
                else
                {
                    logMax = logMin * 10;
                }
            }
            return new RangeD(logMin, logMax);
        }

        /// <summary>
        /// Accommodates the range to the interval within negative band.
        /// </summary>
        /// <param name="range">Range to be accommodated.</param>
        /// <returns>The required range.</returns>
        private static RangeD GetLogMinusRange(RangeD range)
        {
            if (RangeD.IsEmpty(range))
            {
                return range;
            }

            RangeD result = RangeD.Intersect(minus, range);
            if (RangeD.IsEmpty(result))
            {
                result = RangeD.Intersect(minus, RangeD.Invert(range));
            }

            double min, max;

            // The lower exponent comes from the end nearest zero. The pair is negated and swapped
            // on return so the result ascends, e.g. -350..0 becomes -1000..-1e-15.
            min = Math.Floor(Math.Log10(Math.Abs(result.Max)));
            max = Math.Ceiling(Math.Log10(Math.Abs(result.Min)));
            min = Math.Min(Math.Max(min, -323), 308);
            max = Math.Min(Math.Max(max, -323), 308);

            double logMin = Math.Pow(10, min);
            double logMax = Math.Pow(10, max);
            logMin = Math.Max(logMin, 1.0E-15);
            logMax = Math.Max(logMax, 1.0E-15);
            if (logMin == logMax)
            {
                if ((Math.Log10(logMin)) >= 0)
                {
                    logMin = logMax / 10;
                }
                else
                {
                    logMax = logMin * 10;
                }
            }
            return  new RangeD(logMax * -1.0, logMin * -1.0);//Return Minus Range
        }

        /// <summary>
        /// Accommodates the range to the interval within positive band.
        /// </summary>
        /// <param name="range">Range to be accommodated.</param>
        /// <returns>The required range.</returns>
        private static RangeD GetLinearPlusRange(RangeD range)
        {
            if (RangeD.IsEmpty(range))
            {
                return range;
            }

            RangeD result = RangeD.Intersect(plus, range);
            if (RangeD.IsEmpty(result))
            {
                result = RangeD.Intersect(plus, RangeD.Invert(range));
            }

            // The positive part is kept with 0 as the lower end, so -3..7 becomes 0..7.
            return new RangeD( 0 , result.Max );
        }

        /// <summary>
        /// Accommodates the range to the interval within negative band.
        /// </summary>
        /// <param name="range">Range to be accommodated.</param>
        /// <returns>The required range.</returns>
        private static RangeD GetLinearMinusRange(RangeD range)
        {
            if (RangeD.IsEmpty(range))
            {
                return range;
            }

            RangeD result = RangeD.Intersect(minus, range);
            if (RangeD.IsEmpty(result))
            {
                result = RangeD.Intersect(minus, RangeD.Invert(range));
            }

            // The negative part is kept with 0 as the upper end, so -3..7 becomes -3..0.
            return new RangeD(result.Min,0);
        }

        /// <summary>
        /// Accommodates the range to the interval within both bands.
        /// </summary>
        /// <param name="range">Range to be accommodated.</param>
        /// <returns>The required range.</returns>
        private static RangeD GetLinearPlusMinusRange(RangeD range)
        {
            if (RangeD.IsEmpty(range))
            {
                return range;
            }
            // A range strictly crossing zero already covers both bands and is returned as is.
            if (range.Max * range.Min < 0)
            {
                return range;
            }
            return RangeD.Union(GetLinearPlusRange(range), GetLinearMinusRange(range));
        }

        //static properties
        private static readonly RangeD baseRange = new RangeD(-0.0001, 0.0001);
        /// <summary>
        /// Closed half-lines from zero to the double extremes, used to clip ranges by sign.
        /// </summary>
        private static readonly RangeD plus = new RangeD(0, double.MaxValue);
        private static readonly RangeD minus = new RangeD(double.MinValue, 0.0);
        private static readonly double resolution = Math.Pow(10, -15);
    }
}
