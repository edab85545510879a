using System;
using System.Collections;
using System.Drawing;

using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Static helpers that move lines between axis values and the normalized graph area.
    /// Throughout, a NaN gradient stands for a vertical line and 0 for a horizontal one. On log
    /// axes, slopes and intercepts are worked in log10 of the absolute value, and the sign is put
    /// back separately.
    /// </summary>
    public class AnalysisLineFunctions
    {
        /// <summary>
        /// Parses line functions based on custom x/y axis objects.
        /// </summary>
        /// <param name="xAxis">x-axis setup</param>
        /// <param name="yAxis">y-axis setup</param>
        /// <param name="px">presentation x</param>
        /// <param name="py">presentation y</param>
        /// <param name="gradient">gradient</param>
        /// <param name="normalX1">normalized x1</param>
        /// <param name="normalY1">normalized y1</param>
        /// <param name="normalX2">normalized x2</param>
        /// <param name="normalY2">normalized y2</param>
        public static void NormalizeLine(IAxisSetup xAxis, IAxisSetup yAxis, double px, double py, double gradient,
            out double normalX1, out double normalY1, out double normalX2, out double normalY2)
        {
            ScaleDescriptorBase srcXScale = xAxis.ScaleType;
            ScaleDescriptorBase srcYScale = yAxis.ScaleType;
            double srcXMin = xAxis.Range.MinValue.Value;
            double srcXMax = xAxis.Range.MaxValue.Value;
            double srcYMin = yAxis.Range.MinValue.Value;
            double srcYMax = yAxis.Range.MaxValue.Value;
            double normalGradient;
            double normalXIntercept;
            double normalYIntercept;
            double normalDeltaX, normalDeltaY, normalPX2, normalPY2;

            NormalizerProviderSet providerSet = new NormalizerProviderSet();
            INormalizer xNormalizer;
            INormalizer yNormalizer;

            try
            {
                // If either normalizer cannot be built for its axis range, the catch below yields
                // a zero-length line at the centre (0.5, 0.5). NaN intercepts fail both border
                // tests in GetNormalizedLineBorders.
                xNormalizer = providerSet.GetNormalizer(srcXScale, srcXMin, srcXMax);  // normalize x
                yNormalizer = providerSet.GetNormalizer(srcYScale, srcYMin, srcYMax);  // normalize y
            }
            catch (ArgumentOutOfRangeException)
            {
                //use default value
                normalGradient = normalXIntercept = normalYIntercept = double.NaN;
                GetNormalizedLineBorders(normalGradient, normalXIntercept, normalYIntercept, out normalX1, out normalY1, out normalX2, out normalY2);
                return;
            }

            if (double.IsNaN(gradient))
            {
                // A NaN (vertical) gradient is turned into +Infinity so that it can pass through
                // the y normalizer as a delta.
                gradient = double.PositiveInfinity;
            }

            // The gradient is the rise over a run of one axis unit. Normalizing both deltas and
            // dividing gives the slope in graph-area units.
            normalDeltaX = xNormalizer.GetNormalDelta(1);  // normalized delta x
            normalDeltaY = yNormalizer.GetNormalDelta(gradient);  // normalized delta y
            normalGradient = normalDeltaY / normalDeltaX;  // normalized gradient
            normalPX2 = xNormalizer.Normalize(px);  // normalized x
            normalPY2 = yNormalizer.Normalize(py);  // normalized y

            if (double.IsNaN(normalGradient))
            {
                normalXIntercept = normalPX2;
                normalYIntercept = double.NaN;
            }
            else if (normalGradient == 0)
            {
                normalXIntercept = double.NaN;
                normalYIntercept = normalPY2;
            }
            else
            {
                // For an infinite gradient and a finite y, normalPY2 / normalGradient is 0, so
                // xIntercept is the point's x. GetNormalizedLineBorders uses only xIntercept for
                // such a line.
                normalXIntercept = normalPX2 - normalPY2 / normalGradient;
                normalYIntercept = normalPY2 - normalPX2 * normalGradient;
            }

            GetNormalizedLineBorders(normalGradient, normalXIntercept, normalYIntercept, out normalX1, out normalY1, out normalX2, out normalY2);
        }

        /// <summary>
        /// Computes normal coordinates of 2 points on the line such that the line is streched across the whole graph area,
        /// requirement: non-presentation value of x/y coordinates of a line. 
        /// </summary>
        /// <param name="gradient">normal gradient of a line</param>
        /// <param name="xIntercept">normal x-intercept of a line</param>
        /// <param name="yIntercept">normal y-intercept of a line</param>
        /// <param name="px1">normal x value of the first point</param>
        /// <param name="py1">normal y value</param>
        /// <param name="px2">normal x value of the second point</param>
        /// <param name="py2">normal y value</param>
        /// <returns>true if such points exist, otherwise false.</returns>
        public static bool GetNormalizedLineBorders(double gradient, double xIntercept, double yIntercept,
            out double px1, out double py1, out double px2, out double py2)
        {
            // With a non-negative height, Top is the smaller y and Bottom the larger, which the
            // range tests below rely on.
            RectangleF borders = AnalysisConstant.GRAPH_BOUNDS;

            // Vertical lines span top to bottom at xIntercept. A line outside the area, or a NaN
            // intercept, collapses to the centre point (0.5, 0.5), yet true is still returned,
            // unlike in the general case below.
            if (double.IsNaN(gradient) || double.IsInfinity(gradient))
            {
                px1 = px2 = xIntercept;
                if (px1 >= borders.Left && px1 <= borders.Right)
                {
                    py1 = borders.Top;
                    py2 = borders.Bottom;
                }
                else
                {
                    px1 = px2 = py1 = py2 = 0.5;
                }
                return true;
            }
            else if (gradient == 0)
            {
                // Horizontal lines span left to right at yIntercept, with the same centre
                // fallback.
                py1 = py2 = yIntercept;
                if (py1 >= borders.Top && py1 <= borders.Bottom)
                {
                    px1 = borders.Left;
                    px2 = borders.Right;
                }
                else
                {
                    py1 = py2 = px1 = px2 = 0.5;
                }
                return true;
            }

            // The left and right hits are y = gradient * x + yIntercept; the top and bottom hits
            // are x = (y - yIntercept) / gradient. The gradient is finite and non-zero here, so
            // the divisions are defined.
            double borderLeft = borders.Left;
            double borderRight = borders.Right;
            double borderTop = borders.Top;
            double borderBottom = borders.Bottom;

            //intersection with left border
            double verticalIntercept1 = gradient * borderLeft + yIntercept;

            //intersection with right border
            double verticalIntercept2 = gradient * borderRight + yIntercept;

            //intersection with top border
            double horizontalIntercept1 = (borderTop - yIntercept) / gradient;

            //intersection with bottom border
            double horizontalIntercept2 = (borderBottom - yIntercept) / gradient;


            //filter out out-of-border intercepts
            if (verticalIntercept1 < borderTop || verticalIntercept1 > borderBottom)
            {
                // Hits outside the area are marked NaN so the list below skips them; hits lying
                // exactly on a border are kept.
                verticalIntercept1 = double.NaN;
            }
            if (verticalIntercept2 < borderTop || verticalIntercept2 > borderBottom)
            {
                verticalIntercept2 = double.NaN;
            }
            if (horizontalIntercept1 < borderLeft || horizontalIntercept1 > borderRight)
            {
                horizontalIntercept1 = double.NaN;
            }
            if (horizontalIntercept2 < borderLeft || horizontalIntercept2 > borderRight)
            {
                horizontalIntercept2 = double.NaN;
            }


            //filter out intercepts on the same border
            if (verticalIntercept1 == borderTop && horizontalIntercept1 == borderLeft)
            {
                // A line through a corner meets two borders at the same point, and dropping one
                // copy keeps the two end points distinct. The four checks cover top-left,
                // bottom-right, bottom-left and top-right. Example on a 0..1 square: gradient 1
                // and yIntercept 0 make the left hit (0,0) equal the top hit and the right hit
                // (1,1) equal the bottom hit, so left and right remain.
                horizontalIntercept1 = double.NaN;
            }
            if (verticalIntercept2 == borderBottom && horizontalIntercept2 == borderRight)
            {
                horizontalIntercept2 = double.NaN;
            }
            if (verticalIntercept1 == borderBottom && horizontalIntercept2 == borderLeft)
            {
                horizontalIntercept2 = double.NaN;
            }
            if (verticalIntercept2 == borderTop && horizontalIntercept1 == borderRight)
            {
                horizontalIntercept1 = double.NaN;
            }


            //list out valid intercepts
            double[][] intercepts = new double[4][] {
                new double[2] {borderLeft, verticalIntercept1},
                new double[2] {borderRight, verticalIntercept2},
                new double[2] {horizontalIntercept1, borderTop},
                new double[2] {horizontalIntercept2, borderBottom}};
            // Hits are listed in the order left, right, top, bottom; the first two valid ones
            // become the end points.
            ArrayList validIntercepts = new ArrayList();
            foreach (double[] intercept in intercepts)
            {
                if (!double.IsNaN(intercept[0]) && !double.IsNaN(intercept[1]))
                {
                    validIntercepts.Add(intercept);
                }
            }

            //paranoid checking
            if (validIntercepts.Count < 2)
            {
                // Fewer than two hits means the line misses the area, so it collapses to the
                // centre and false is returned.
                px1 = px2 = py1 = py2 = 0.5;
                return false;
            }

            // Rounding to 6 decimals lets a hit computed as 0.9999999999 land on the border value
            // 1.
            px1 = Math.Round(((double[])validIntercepts[0])[0], 6);
            py1 = Math.Round(((double[])validIntercepts[0])[1], 6);
            px2 = Math.Round(((double[])validIntercepts[1])[0], 6);
            py2 = Math.Round(((double[])validIntercepts[1])[1], 6);

            return true;
        }

        /// <summary>
        /// Parses normal gradient/yIntercept by given presentation px1,py1,px2,,py2.
        /// </summary>
        /// <param name="xAxis">x-axis setup</param>
        /// <param name="yAxis">y-axis setup</param>
        /// <param name="px1">presenatation x1</param>
        /// <param name="py1">presentation y1</param>
        /// <param name="px2">presentation x2, required not same as px1, if same then use px1 as the normal point</param>
        /// <param name="py2">presentation y2, required not same as py1, if same then use py1 as the normal point</param>
        /// <param name="gradient">normal gradient</param>
        /// <param name="xIntercept">normal x intercept</param>
        /// <param name="yIntercept">normal y intercept</param>
        public static void ParseNormalLine(IAxisSetup xAxis, IAxisSetup yAxis,
            double px1, double py1, double px2, double py2, out double gradient, out double xIntercept, out double yIntercept)
        {
            if (xAxis == null || yAxis == null)
            {
                throw new ArgumentNullException();
            }

            // Point the intercepts pass through, in axis values. When either input point has a
            // NaN, ValidateLinePoint supplies the other point or the axis minimums, and the line
            // stays vertical.
            double nx, ny; //point the intercepts are computed from

            //check input validity
            if (ValidateLinePoint(px1, py1, px2, py2, xAxis.Range.MinValue.Value, yAxis.Range.MinValue.Value,
                out gradient, out nx, out ny))
            {
                // Taken before the log transform below overwrites px1 and py1, because
                // ComputeIntercept applies its own log conversion to this point.
                nx = px1;
                ny = py1;

                // On a log axis the slope is measured in decades of the magnitude, so a negative
                // value is treated like its positive counterpart.
                if (xAxis.ScaleType.IsLog())
                {                    
                    px1 = Math.Log10(Math.Abs(px1));
                    px2 = Math.Log10(Math.Abs(px2));
                }
                if (yAxis.ScaleType.IsLog())
                {                    
                    py1 = Math.Log10(Math.Abs(py1));
                    py2 = Math.Log10(Math.Abs(py2));
                }

                // Equal x values give a vertical line, stored as NaN. Example on linear axes: (1,
                // 2) and (3, 8) give (2 - 8) / (1 - 3) = 3.
                if (px1 != px2)
                {
                    gradient = (py1 - py2) / (px1 - px2);
                }
                else
                {
                    gradient = double.NaN;
                }
            }

            //filter out near-zero values
            gradient = Math.Round(gradient, 15);

            //compute intercept
            ComputeIntercept(xAxis, yAxis, gradient, nx, ny, out xIntercept, out yIntercept);
        }

        /// <summary>
        /// For normalized line, validates line end points and sets valid point and parsed gradient, given the alternative point for one undefined
        /// point or last correct point in case both points are unvalid.
        /// </summary>
        /// <param name="px1">normalized x for point 1</param>
        /// <param name="py1">normalized y</param>
        /// <param name="px2">normalized x for point 2</param>
        /// <param name="py2">normalized y</param>
        /// <param name="altPx">normalized x for the alternative point</param>
        /// <param name="altPy">normalized y</param>
        /// <param name="gradient">normalized gradient</param>
        /// <param name="outPx">normalized x for the output</param>
        /// <param name="outPy">normalized y</param>
        /// <returns>true if the ouput is valid, otherwise false</returns>
        private static bool ValidateLinePoint(double px1, double py1, double px2, double py2, double altPx, double altPy,
            out double gradient, out double outPx, out double outPy)
        {
            // A point is usable only when neither coordinate is NaN; infinities count as usable.
            bool valid1 = !double.IsNaN(px1) && !double.IsNaN(py1);
            bool valid2 = !double.IsNaN(px2) && !double.IsNaN(py2);

            // The gradient is always returned as NaN, so any fallback line is vertical through the
            // chosen point.
            if (!valid1 && !valid2)  //both points are invalid
            {
                gradient = double.NaN;
                outPx = altPx;
                outPy = altPy;
            }
            else if (valid1 && !valid2)  //first point is the only valid point
            {
                gradient = double.NaN;
                outPx = px1;
                outPy = py1;
            }
            else if (!valid1 && valid2)  //second point is the only valid point
            {
                gradient = double.NaN;
                outPx = px2;
                outPy = py2;
            }
            else  //both points are valid, use the first point
            {
                gradient = double.NaN;
                outPx = px1;
                outPy = py1;
            }

            // True only when both points are usable, and the chosen point is then the first one.
            return valid1 && valid2;
        }

        /// <summary>
        /// Given normalized gradient and normalized point, parses nomalized gradient and y intercept points,
        /// then converse them into respective scale b asing on custom x/y axis objects.
        /// </summary>
        /// <param name="xAxis">x-axis setup object</param>
        /// <param name="yAxis">y-axis setup object</param>
        /// <param name="px">normalized x</param>
        /// <param name="py">normalized y</param>
        /// <param name="gradient">normalized gradient</param>
        /// <param name="xIntercept">normalized xIntercept</param>
        /// <param name="yIntercept">normalized yIntercept</param>
        public static void ParseGradientLine(IAxisSetup xAxis, IAxisSetup yAxis, double px, double py, double gradient, out double xIntercept, out double yIntercept)
        {
            if (xAxis == null || yAxis == null)
            {
                throw new ArgumentNullException();
            }

            ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);
        }

        /// <summary>
        /// Parses normal presentation gradient and y-intercept by given X/Y data and index.
        /// </summary>
        /// <param name="xData">X-axis data</param>
        /// <param name="yData">Y-axis data</param>
        /// <param name="markerIndex">tangent line position as a data index; for a fractional index the slope is
        ///              interpolated between the slopes around the two neighbouring points</param>
        /// <param name="gradient">slope</param>
        /// <param name="xIntercept">x intercept</param>
        /// <param name="yIntercept">y intercept</param>
        public static void ParseTangentLine(IAxisSetup xAxis, IAxisSetup yAxis, double[] xData, double[] yData,
            double markerIndex, out double px, out double py, out double gradient, out double xIntercept, out double yIntercept)
        {
            if (xAxis == null || yAxis == null || xData == null || yData == null)
            {
                throw new ArgumentNullException();
            }

            // Defaults: a vertical line through the axis minimums, used by the early returns
            // below.
            gradient = double.NaN;
            px = xAxis.Range.MinValue.Value;
            py = yAxis.Range.MinValue.Value;

            if (xData.Length == 0 || yData.Length == 0)
            {
                ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);
                return;
            }

            // The index must fall inside both arrays. An empty array has already returned the
            // default line above instead of throwing.
            if (markerIndex < 0 || markerIndex >= xData.Length || markerIndex >= yData.Length)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            double index = markerIndex;
            int c1, c2, ne1, ne2; //lower neighbours, upper neighbours
            // Last index usable in both arrays when their lengths differ.
            int length = Math.Min(xData.Length - 1, yData.Length - 1); //last index

            //calculate central indices
            bool fractionalIndex = !(Math.Floor(index) == index);
            if (fractionalIndex)
            {
                // For a fractional index, c2 and c1 are the points at floor-1 and floor, and ne1
                // and ne2 those at ceil and ceil+1, clamped to the array ends. Example: index 2.25
                // gives c2=1, c1=2, ne1=3, ne2=4.
                c1 = (int)Math.Floor(index);
                c2 = Math.Max(c1 - 1, 0); //avoid overflow
                ne1 = Math.Min((int)Math.Ceiling(index), length);
                ne2 = Math.Min(ne1 + 1, length);
            }
            else
            {
                // For a whole index, c1 and ne1 straddle the point for a central difference. At
                // index 0, c1 clamps to 0 (forward difference); at the last index, ne1 clamps to
                // it (backward difference).
                c1 = Math.Max((int)index - 1, 0);
                c2 = Math.Max(c1 - 1, 0);
                ne1 = Math.Min((int)index + 1, length);
                ne2 = Math.Min(ne1 + 1, length);
            }
            // After clamping, ne1 reaches c1 only for a single data point or a fractional index
            // past the last whole one. For example, 4.5 with five points gives c1 = ne1 = 4.
            if (ne1 <= c1)
            {
                ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);
                return;
            }

            //point at index and its neighbours
            double x, xnc2, xnc1, xnec1, xnec2, y, ync2, ync1, yne1, yne2;
            // The line is anchored at the point at the truncated index; for a fractional index
            // only the slope is interpolated.
            x = xData[(int)index];
            y = yData[(int)index];

            //invalid
            if (double.IsNaN(x) || double.IsNaN(y))
            {
                ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);
                return;
            }

            //x infinite, y infinite
            if (double.IsInfinity(x) && double.IsInfinity(y))
            {
                ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);
                return;
            }

            //x infinite, y finite
            if (double.IsInfinity(x))
            {
                // Infinite x gives a vertical line at that x, with y left at the axis minimum.
                px = x;
                ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);

                return;
            }

            //x finite, y infinite
            if (double.IsInfinity(y))
            {
                // Infinite y gives a horizontal line (gradient 0) at that y, with x left at the
                // axis minimum.
                py = y;
                ComputeIntercept(xAxis, yAxis, 0, px, py, out xIntercept, out yIntercept);

                return;
            }

            //x, y finite
            xnc2 = xData[c2];
            ync2 = yData[c2];
            xnc1 = xData[c1];
            ync1 = yData[c1];
            xnec1 = xData[ne1];
            yne1 = yData[ne1];
            xnec2 = xData[ne2];
            yne2 = yData[ne2];

            px = x;
            py = y;

            // Only the neighbours move to log space. x and y stay in axis values, since
            // ComputeIntercept converts them itself.
            if (xAxis.ScaleType.IsLog())
            {
                xnc2 = Math.Log10(Math.Abs(xnc2));
                xnc1 = Math.Log10(Math.Abs(xnc1));
                xnec1 = Math.Log10(Math.Abs(xnec1));
                xnec2 = Math.Log10(Math.Abs(xnec2));
            }
            if (yAxis.ScaleType.IsLog())
            {
                ync2 = Math.Log10(Math.Abs(ync2));
                ync1 = Math.Log10(Math.Abs(ync1));
                yne1 = Math.Log10(Math.Abs(yne1));
                yne2 = Math.Log10(Math.Abs(yne2));
            }

            //parse gradient
            if (fractionalIndex)
            {
                double xtangent, xtangent1;
                // Central slope around the floor point, from floor-1 to ceil. It falls back to the
                // one-sided slope from floor to ceil when those x values coincide.
                if (xnec1 != xnc2)
                {
                    xtangent = (yne1 - ync2) / (xnec1 - xnc2); 
                }
                else if (xnec1 != xnc1)
                {
                    xtangent = (yne1 - ync1) / (xnec1 - xnc1);
                }
                else
                {
                    xtangent = double.NaN;
                }

                // Central slope around the ceil point, from floor to ceil+1, with the same
                // fallback.
                if (xnec2 != xnc1)
                {
                    xtangent1 = (yne2 - ync1) / (xnec2 - xnc1);
                }
                else if (xnec1 != xnc1)
                {
                    xtangent1 = (yne1 - ync1) / (xnec1 - xnc1);
                }
                else
                {
                    xtangent1 = double.NaN;
                }

                // Linear blend by the fractional part. Example: index 2.25 with slopes 4 and 8
                // gives 4 + (8 - 4) * 0.25 = 5. A NaN in either slope gives NaN, a vertical line.
                gradient = xtangent + (xtangent1 - xtangent) * (index - Math.Floor(index));
            }
            else 
            {
                // Central difference between index-1 and index+1; equal x values give NaN, a
                // vertical line.
                if (xnec1 != xnc1)
                {
                    gradient = (yne1 - ync1) / (xnec1 - xnc1);
                }
                else
                {
                    gradient = double.NaN;
                }
            }

            // Math.Round accepts at most 15 fractional digits, and anything below 5e-16 becomes
            // exactly 0. A near-flat slope therefore takes the horizontal branch in
            // ComputeIntercept, while NaN is left as is.
            gradient = Math.Round(gradient, 15);

            ComputeIntercept(xAxis, yAxis, gradient, x, y, out xIntercept, out yIntercept);
        }

        /// <summary>
        /// Parses normal presentation for a regression line.
        /// </summary>
        /// <param name="xAxis">x-axis setup object</param>
        /// <param name="yAxis">y-axis setup object</param>
        /// <param name="xData">x-axis data</param>
        /// <param name="yData">y-axis data</param>
        /// <param name="px1">area requirement: presentation x1</param>
        /// <param name="py1">area requirement: presentation y1</param>
        /// <param name="px2">area requirement: presentation x2</param>
        /// <param name="py2">area requirement: presentation y2</param>
        /// <param name="px">normal x</param>
        /// <param name="py">normal y</param>
        /// <param name="gradient">normal gradient</param>
        /// <param name="xIntercept">normal x intercept</param>
        /// <param name="yIntercept">normal y intercept</param>
        /// <param name="correlation">correlation also called correlation coefficient (R)</param>
        public static void ParseRegressionLine(IAxisSetup xAxis, IAxisSetup yAxis, double[] xData, double[] yData,
            double px1, double py1, double px2, double py2, out double px, out double py, out double gradient, out double xIntercept, out double yIntercept, out double correlation)
        {
            if (xAxis == null || yAxis == null || xData == null || yData == null)
            {
                throw new ArgumentNullException();
            }

            gradient = double.NaN; //default value
            correlation = double.NaN; //default value

            // Points inside the box px1..px2 by py1..py2 are fitted. If a corner has a NaN, the
            // fit is skipped and the line is vertical through the usable corner or the axis
            // minimums.
            if (ValidateLinePoint(px1, py1, px2, py2, xAxis.Range.MinValue.Value, yAxis.Range.MinValue.Value, 
                out gradient, out px, out py))
            {
                int maxIndex; // = length - 1

                //compute filter criteria
                double normalMinX = Math.Min(px1, px2);
                // The box accepts its corners in either order and holds axis values.
                double normalMaxX = Math.Max(px1, px2);
                double normalMinY = Math.Min(py1, py2);
                double normalMaxY = Math.Max(py1, py2);

                maxIndex = Math.Min(xData.Length - 1, yData.Length - 1); //last index
                double x, y, xSum, ySum, xSqSum, ySqSum, xySum;
                double X, Y, XYLineTanSumOverXSquareSum, linearA23;
                int count;

                XYLineTanSumOverXSquareSum = linearA23 = 0;
                xySum = 0;
                ySqSum = 0;
                xSqSum = 0;
                ySum = 0;
                xSum = 0;
                count = 0;

                for (int i = 0; i <= maxIndex; i++)
                {
                    x = xData[i];
                    y = yData[i];

                    //make sure both values are valid
                    if (!double.IsNaN(x) && !double.IsNaN(y) && x >= normalMinX && x <= normalMaxX && y >= normalMinY && y <= normalMaxY) 
                    {
                        // Log conversion happens after the box test, so the box compares raw axis
                        // values.
                        if (xAxis.ScaleType.IsLog())
                        {
                            x = Math.Log10(Math.Abs(x));
                        }
                        if (yAxis.ScaleType.IsLog())
                        {
                            y = Math.Log10(Math.Abs(y));
                        }

                        // Running sums for least squares. Example: (1,2), (2,4), (3,6) give n = 3,
                        // Σx = 6, Σy = 12, Σx² = 14, Σy² = 56, Σxy = 28.
                        xSum += x;
                        ySum += y;
                        xSqSum += x * x;
                        ySqSum += y * y;
                        xySum += x * y;
                        count++;
                    }
                }

                //unable to compute the slope or insufficient points
                if (count <= 1)
                {
                    // With zero or one point in the box no slope exists, so the line is vertical
                    // through the first corner.
                    px = px1;
                    py = py1;
                }
                else
                {
                    // X = nΣx² - (Σx)², which is zero when all x are equal. For the example, X =
                    // 42 - 36 = 6 and Y = 84 - 72 = 12, giving a gradient of 2.
                    X = count * xSqSum - xSum * xSum;
                    if (X != 0)
                    {
                        Y = count * xySum - xSum * ySum;
                    }
                    else
                    {
                        Y = 0;
                    }
                    gradient = X != 0 ? Y / X : double.NaN;

                    // Correlation is r = Y / sqrt(X * (nΣy² - (Σy)²)); for the example, 12 /
                    // sqrt(6 * 24) = 1. All-equal x or all-equal y values give NaN.
                    XYLineTanSumOverXSquareSum = X * (count * ySqSum - ySum * ySum);
                    correlation = XYLineTanSumOverXSquareSum != 0 ? Y / Math.Sqrt(XYLineTanSumOverXSquareSum) : double.NaN;

                    // Fitted intercept a = (Σy - gradient * Σx) / n; for the example, (12 - 12) /
                    // 3 = 0.
                    linearA23 = (ySum - gradient * xSum) / count;
                    if (double.IsNaN(gradient))
                    {
                        // A vertical fit sits at the mean x. On a log axis that mean is in
                        // decades, so it is raised back with the sign of the box's upper x bound.
                        // y is set to the box's lower y bound.
                        px = xSum / count;
                        if (xAxis.ScaleType.IsLog())
                        {
                            px = Math.Pow(10, px) * Math.Sign(normalMaxX);
                        }
                        py = normalMinY;
                    }
                    else
                    {
                        //normal x1, normal y1
                        px = normalMinX;
                        // The line is anchored at the box's left x. The fit is evaluated there in
                        // the space it was fitted in, and on a log y axis the result is raised
                        // back to an axis value with the sign of the box's upper y bound.
                        if (xAxis.ScaleType.IsLog())
                        {
                            py = Math.Log10(Math.Abs(normalMinX)) * gradient + linearA23;
                        }
                        else
                        {
                            py = normalMinX * gradient + linearA23;
                        }
                        if (yAxis.ScaleType.IsLog())
                        {
                            py = Math.Pow(10, py) * Math.Sign(normalMaxY);
                        }
                    }
                }
            }

            //filter out near-zero values
            px = Math.Round(px, 15);
            py = Math.Round(py, 15);
            // Correlation stays NaN when no fit was made.
            gradient = Math.Round(gradient, 15);
            correlation = Math.Round(correlation, 15);

            ComputeIntercept(xAxis, yAxis, gradient, px, py, out xIntercept, out yIntercept);
        }

        /// <summary>
        /// Parses the gradient and yIntercept of a ray, which is located by gradient and given point
        /// </summary>
        /// <param name="xAxis">x-axis setup object</param>
        /// <param name="yAxis">y-axis setup object</param>
        /// <param name="gradient">normal gradient</param>
        /// <param name="px">normal x</param>
        /// <param name="py">normal y</param>
        /// <param name="xIntercept">normal x-intercept</param>
        /// <param name="yIntercept">normal y-intercept</param>
        public static void ComputeIntercept(IAxisSetup xAxis, IAxisSetup yAxis,
            double gradient, double px, double py, out double xIntercept, out double yIntercept)
        {
            // Log discards the sign, so each axis minimum's sign is saved and put back on the
            // intercepts. The signs stay 0 on linear axes, where they are not used.
            double xsign = 0, ysign = 0; //sign of the axis minimum

            if (xAxis.ScaleType.IsLog())
            {
                px = Math.Log10(Math.Abs(px));
                xsign = Math.Sign(xAxis.Range.MinValue.Value);
            }
            if (yAxis.ScaleType.IsLog())
            {
                py = Math.Log10(Math.Abs(py));
                ysign = Math.Sign(yAxis.Range.MinValue.Value);
            }

            // A vertical line has only an x-intercept, at the point's x; a horizontal line has
            // only a y-intercept.
            if (double.IsNaN(gradient))
            {
                xIntercept = px;
                yIntercept = double.NaN;
            }
            else if (gradient == 0)
            {
                xIntercept = double.NaN;
                yIntercept = py;
            }
            else
            {
                // Example on linear axes: gradient 2 through (3, 4) gives xIntercept 3 - 4/2 = 1
                // and yIntercept 4 - 3*2 = -2. On a log x axis, px is log10|x|, so yIntercept is
                // the y where x = 1; likewise, on a log y axis, xIntercept is where y = 1.
                xIntercept = px - py / gradient;
                yIntercept = py - px * gradient;
            }

            // Intercepts return to axis values as 10 raised to the decade, carrying the saved
            // sign.
            if (xAxis.ScaleType.IsLog())
            {
                xIntercept = xsign * Math.Pow(10, xIntercept);
            }           
            if (yAxis.ScaleType.IsLog())
            {
                yIntercept = ysign * Math.Pow(10, yIntercept);
            }

            xIntercept = Math.Round(xIntercept, 15);
            yIntercept = Math.Round(yIntercept, 15);
        }

        /// <summary>
        /// Translate a value between a source min-max pair and a destination min-max pair, e.g. translate 0.5 
        /// in (0,1) to a value in (1,3), which equals 0.5*2+1=2.
        /// </summary>
        /// <param name="srcScale">Source scale</param>
        /// <param name="srcMin">Source minimum value</param>
        /// <param name="srcMax">Source maximum value</param>
        /// <param name="dstScale">Destination scale</param>
        /// <param name="dstMin">Destination minimum value</param>
        /// <param name="dstMax">Destination maximum value</param>
        /// <param name="srcValue">value in source domain</param>
        /// <returns>value in destination domain</returns>
        public static double TranslateValueOnYAxis(ScaleDescriptorBase srcScale, double srcMin, double srcMax,
            ScaleDescriptorBase dstScale, double dstMin, double dstMax, double srcValue)
        {
            if (double.IsNaN(srcMin) || double.IsNaN(srcMax) || double.IsNaN(dstMin) || double.IsNaN(dstMax))
            {
                throw new ArgumentOutOfRangeException();
            }

            double dstValue;
            // On a log source scale, the value, minimum and maximum become decades, so the ratio
            // below runs along the log scale. A zero value becomes negative infinity.
            if (srcScale.IsLog())
            {
                if (srcValue == 0.0f)
                {
                    srcValue = double.NegativeInfinity;
                }
                else
                {
                    srcValue = Math.Log10(Math.Abs(srcValue));
                    srcMin = Math.Log10(Math.Abs(srcMin));
                    srcMax = Math.Log10(Math.Abs(srcMax));
                }
            }

            // On a log destination scale, the position is interpolated between the decade bounds,
            // then raised back with the sign of dstMin. Example: linear source 0..1, log
            // destination 1..1000, value 0.5 gives 3 - 3*0.5 = 1.5 decades, about 31.6.
            if (dstScale.IsLog())
            {
                double sign = Math.Sign(dstMin);
                dstMin = Math.Log10(Math.Abs(dstMin));
                dstMax = Math.Log10(Math.Abs(dstMax));
                dstValue = (sign >= 0 ? 1 : -1) * Math.Pow(10, dstMax - (dstMax - dstMin) * (srcMax - srcValue) / (srcMax - srcMin));
            }
            else
            {
                // Same interpolation, measured back from the maximum: 0.5 in (0,1) maps into (1,3)
                // as 3 - 2*0.5 = 2.
                dstValue = dstMax - (dstMax - dstMin) * (srcMax - srcValue) / (srcMax - srcMin);
            }

            dstValue = Math.Round(dstValue, 15);
            return dstValue;
        }

        /// <summary>
        /// Translate gradient based on 2 x-, y-axis information.
        /// </summary>
        /// <param name="srcScale">Source scale</param>
        /// <param name="srcMin">Source minimum value</param>
        /// <param name="srcMax">Source maximum value</param>
        /// <param name="dstScale">Destination scale</param>
        /// <param name="dstMin">Destination minimum value</param>
        /// <param name="dstMax">Destination maximum value</param>
        /// <param name="gradient">Source gradient</param>
        /// <returns>gradient of new slope</returns>
        public static double TranslateGradient(ScaleDescriptorBase srcScale, double srcMin, double srcMax
            , ScaleDescriptorBase dstScale, double dstMin, double dstMax, double gradient)
        {
            // Zero and NaN pass straight through: horizontal stays horizontal, and vertical stays
            // vertical.
            if (gradient == 0) { return 0.0f; }
            if (double.IsNaN(gradient)) { return double.NaN; }

            double x1, x2, y1, y2;
            // The gradient is treated as a rise from 0 to gradient on the source scale. On a log
            // scale those are the values 1 and 10^gradient, whose decades are 0 and gradient.
            if (srcScale.IsLog())
            {
                x1 = 1;
                x2 = Math.Pow(10, gradient);
            }
            else
            {
                x1 = 0;
                x2 = gradient;
            }

            // The mapping is linear in (log) space, so the difference of the two translated points
            // is the scaled rise wherever it starts. Example: linear 0..10 to linear 0..100 turns
            // gradient 2 into 20 - 0 = 20.
            y1 = TranslateValueOnYAxis(srcScale, srcMin, srcMax, dstScale, dstMin, dstMax, x1);
            y2 = TranslateValueOnYAxis(srcScale, srcMin, srcMax, dstScale, dstMin, dstMax, x2);
            if (dstScale.IsLog())
            {
                y1 = Math.Log10(Math.Abs(y1));
                y2 = Math.Log10(Math.Abs(y2));
            }

            return Math.Round(y2 - y1, 15);
        }

        /// <summary>
        /// Compute (retX, retY) that solves the intersection of line1(x1, y1, g1) and line2(x2, y2, g2).
        /// </summary>
        /// <param name="x1">x of line1</param>
        /// <param name="y1">y of line1</param>
        /// <param name="g1">gradient of line1</param>
        /// <param name="x2">x of line2</param>
        /// <param name="y2">y of line2</param>
        /// <param name="g2">gradient of line2</param>
        /// <param name="xScale">scale of x-axis</param>
        /// <param name="yScale">scale of y-axis</param>
        /// <param name="retX">solved x</param>
        /// <param name="retY">solved y</param>
        public static void ComputeIntersection(double x1, double y1, double g1, double x2, double y2, double g2
            , ScaleDescriptorBase xScale, ScaleDescriptorBase yScale
            , out double retX, out double retY)
        {
            // On log axes, the sign of the first point (or +1 when it is 0) is applied to both
            // results.
            double xsign1 = 0, ysign1 = 0;

            if (xScale.IsLog())
            {
                xsign1 = x1 == 0 ? 1.0 : Math.Sign(x1);

                if (xsign1 == 0)
                {
                    xsign1 = x2 == 0 ? 1.0 : Math.Sign(x2);
                }

                x1 = Math.Log10(Math.Abs(x1));
                x2 = Math.Log10(Math.Abs(x2));
            }
            if (yScale.IsLog())
            {
                ysign1 = y1 == 0 ? 1.0 : Math.Sign(y1);

                if (ysign1 == 0)
                {
                    ysign1 = y2 == 0 ? 1.0 : Math.Sign(y2);
                }

                y1 = Math.Log10(Math.Abs(y1));
                y2 = Math.Log10(Math.Abs(y2));
            }

            //one vertial slope
            if (double.IsNaN(g1))
            {
                // Two vertical lines have no single intersection, so NaN is returned.
                if (double.IsNaN(g2))
                {
                    retX = double.NaN;
                    retY = double.NaN;
                    return;
                }

                retX = x1;
                if (xScale.IsLog())
                {
                    retX = xsign1 * Math.Pow(10, retX);
                }
                retY = g2 * (x1 - x2) + y2;
                if (yScale.IsLog())
                {
                    retY = ysign1 * Math.Pow(10, retY);
                }
                return;
            }

            //another vertical slope
            if (double.IsNaN(g2))
            {
                retX = x2;
                if (xScale.IsLog())
                {
                    retX = xsign1 * Math.Pow(10, retX);
                }
                retY = g1 * (x2 - x1) + y1;
                if (yScale.IsLog())
                {
                    retY = ysign1 * Math.Pow(10, retY);
                }
                return;
            }

            //two parallel slopes
            if (g1 == g2)
            {
                // Equal gradients mean parallel or identical lines, so NaN is returned.
                retX = double.NaN;
                retY = double.NaN;
                return;
            }

            //2 non-vertical slopes
            retX = (g1 * x1 - g2 * x2 - y1 + y2) / (g1 - g2);
            // The x just computed solves g1(x - x1) + y1 = g2(x - x2) + y2. Example: lines through
            // (0,0) with gradient 1 and through (0,2) with gradient -1 give x = 2/2 = 1.
            if (xScale.IsLog())
            {
                retX = xsign1 * Math.Pow(10, retX);
            }
            // y follows from the same pair of equations without dividing by either gradient alone.
            // The example gives (0 + 1*2 - (-1)*0) / 2 = 1.
            retY = (g1 * g2 * (x1 - x2) + g1 * y2 - g2 * y1) / (g1 - g2);
            if (yScale.IsLog())
            {
                retY = ysign1 * Math.Pow(10, retY);
            }
        }
    }
}
