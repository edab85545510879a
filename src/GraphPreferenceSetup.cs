/*
 * Holds the display preferences for a measurement graph (colors, dash styles, visibility flags,
 * number formats, and nested plot, text and scale setups) and moves them between several
 * representations. Instances start from built-in defaults and can be deep-copied with Clone,
 * CopyValuesFrom or SetValues. They can be frozen into an immutable GraphPreferenceSnapshot,
 * written to or read from a parameter package through Pack and Unpack with a traits object naming
 * each parameter, and saved to or loaded from XML through the IO-suffixed properties. Colors are
 * stored raw, while most public color getters pass them through CheckTransparent. Derived colors
 * such as the disabled grid or inactive line are computed on each read by blending in an integer
 * HSL space.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml.Serialization;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.DataModels;
using DashStyle = System.Drawing.Drawing2D.DashStyle;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Serialized by XmlSerializer, so every public read/write property without XmlIgnore becomes
	/// an element; Color values travel through the int ARGB properties because the Color properties
	/// are ignored.
	/// </summary>
	[XmlRoot("GraphPreferenceSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class GraphPreferenceSetup : AutoMarshalByRefObject, IGraphPreferenceSetup, ICloneable
	{
		/// <summary>
		/// Static-only holder for the factory colors used by the constructor, Reset and Unpack; all
		/// are opaque because FromArgb with three arguments sets alpha to 255.
		/// </summary>
		private struct DefaultColors
		{
			public static readonly Color Background = Color.FromArgb(255, 255, 255);
			/// <summary>
			/// Sentinel color: CheckTransparent recognizes it by exact ARGB match, and the snapshot
			/// passes it on as the transparent color.
			/// </summary>
			public static readonly Color Transparent = Color.FromArgb(1, 1, 1);
			/// <summary>
			/// Returned by CheckTransparent in place of the sentinel, so getters that go through it
			/// never hand the sentinel itself to drawing code.
			/// </summary>
			public static readonly Color Fallback = Color.FromArgb(0, 0, 1);
			public static readonly Color Text = Color.FromArgb(0, 0, 0);
			public static readonly Color Grid = Color.FromArgb(200, 200, 200);
			public static readonly Color Line = Color.FromArgb(255, 0, 200);
			public static readonly Color Var2Label = Color.FromArgb(80, 80, 80);
			public static readonly Color ChangeTo = Color.FromArgb(255, 160, 160);
			/// <summary>
			/// Eight entries, one per Y axis; the legacy branch of Unpack reads index i for
			/// plot.Y[i], and YAxisColorsIO expects exactly this count.
			/// </summary>
			public static readonly Color[] YAxes =
			{
				Color.FromArgb(0, 0, 180), Color.FromArgb(255, 100, 0),
				Color.FromArgb(0, 180, 0), Color.FromArgb(120, 80, 40),
				Color.FromArgb(255, 0, 0), Color.FromArgb(255, 200, 0),
				Color.FromArgb(150, 0, 230), Color.FromArgb(0, 170, 150)
			};
		}

		public static readonly Color TransparentColor = DefaultColors.Transparent;
		public static readonly Color[] DefaultYAxesColors = DefaultColors.YAxes;

		private Color backgroundColor;
		private Color textColor;
		private Color gridColor;
		private Color lineColor;
		/// <summary>
		/// The constructor never assigns these two, so they start at the enum default,
		/// DashStyle.Solid; Reset sets Solid explicitly.
		/// </summary>
		public DashStyle GridStyle { get; set; }
		public DashStyle LineStyle { get; set; }
		private Color var2LabelColor;
		public Var2LabelStatus Var2LabelStyle { get; set; }
		/// <summary>
		/// Read-only combination of Var2LabelStyle with the separate Var2LabelVisible flag, so
		/// callers see position and visibility in one value.
		/// </summary>
		public Var2LabelStatus Var2LabelStatus
		{
			get
			{
				var status = Var2LabelStyle;
				status.Visibled = Var2LabelVisible;
				return status;
			}
		}
		private Color changeToColor;
		/// <summary>
		/// The three nested setups are owned by this object: every copy path clones them, and only
		/// Reset and Unpack's text/scale steps change the existing instances in place.
		/// </summary>
		private PlotPreferenceSetup plot;
		private GraphTextPreferenceSetup text;
		private GraphScalePreferenceSetup scale;

		private bool logoVisible;
		private bool gridVisible;
		private bool setupSummaryVisible;
		private bool markerGuideLineVisible;
		private bool unitSymbolAdditional;
		private bool activeSideIndicatorVisible;
		private bool changeColorEnabled;
		private bool deviceIdVisible;
		private bool setupNameVisible;
		private bool minorTicksValueVisible;
		private bool zoomAllYAxes;
		private bool var2LabelVisible;
		private bool parametersVisible;
		private bool allwaysOnTop;
		private bool gridNumberFixity;
		private bool addsVerticalMargin;
		/// <summary>
		/// Format and digit settings are plain ints with no range check here; the defaults are
		/// format 0 with 6 digits.
		/// </summary>
		private int cursorFormat;
		private int cursorDigits;
		private int markerFormat;
		private int markerDigits;
		private int interceptFormat;
		private int interceptDigits;

		/// <summary>
		/// Colors and nested setups are assigned first, then SetDefaultValues fills the flags and
		/// number formats, giving the same state that Reset produces apart from the two style
		/// properties noted above.
		/// </summary>
		public GraphPreferenceSetup()
		{
			backgroundColor = DefaultColors.Background;
			textColor = DefaultColors.Text;
			gridColor = DefaultColors.Grid;
			lineColor = DefaultColors.Line;
			var2LabelColor = DefaultColors.Var2Label;
			changeToColor = DefaultColors.ChangeTo;

			plot = new PlotPreferenceSetup();
			text = new GraphTextPreferenceSetup();
			scale = new GraphScalePreferenceSetup();

			SetDefaultValues();
		}

		/// <summary>
		/// Shared by the constructor and Reset so both start from the same flag and format values;
		/// it touches no colors or nested setups.
		/// </summary>
		private void SetDefaultValues()
		{
			logoVisible = true;
			gridVisible = true;
			setupSummaryVisible = false;
			markerGuideLineVisible = false;
			unitSymbolAdditional = false;
			activeSideIndicatorVisible = true;
			changeColorEnabled = false;
			deviceIdVisible = false;
			setupNameVisible = false;
			minorTicksValueVisible = false;
			cursorFormat = 0;
			cursorDigits = 6;
			markerFormat = 0;
			markerDigits = 6;
			interceptFormat = 0;
			interceptDigits = 6;
			zoomAllYAxes = true;
			var2LabelVisible = false;
			parametersVisible = false;
			allwaysOnTop = true;
			gridNumberFixity = false;
			addsVerticalMargin = true;
		}

		/// <summary>
		/// Used by Clone; fields are filled only by CopyValuesFrom, and org must not be null.
		/// </summary>
		protected GraphPreferenceSetup(GraphPreferenceSetup org)
		{
			CopyValuesFrom(org);
		}

		/// <summary>
		/// Deep copy for the nested setups, value copy for everything else; LoadFromXml also uses
		/// it to adopt a freshly deserialized instance.
		/// </summary>
		private void CopyValuesFrom(GraphPreferenceSetup org)
		{
			backgroundColor = org.backgroundColor;
			textColor = org.textColor;
			gridColor = org.gridColor;
			lineColor = org.lineColor;
			var2LabelColor = org.var2LabelColor;
			changeToColor = org.changeToColor;

			GridStyle = org.GridStyle;
			LineStyle = org.LineStyle;
			Var2LabelStyle = org.Var2LabelStyle;

			// Cloned rather than shared so later edits on either object cannot leak into the
			// other.
			plot = (PlotPreferenceSetup)org.plot.Clone();
			text = (GraphTextPreferenceSetup)org.text.Clone();
			scale = (GraphScalePreferenceSetup)org.scale.Clone();

			logoVisible = org.logoVisible;
			gridVisible = org.gridVisible;
			setupSummaryVisible = org.setupSummaryVisible;
			markerGuideLineVisible = org.markerGuideLineVisible;
			unitSymbolAdditional = org.unitSymbolAdditional;
			activeSideIndicatorVisible = org.activeSideIndicatorVisible;
			changeColorEnabled = org.changeColorEnabled;
			deviceIdVisible = org.deviceIdVisible;
			setupNameVisible = org.setupNameVisible;
			minorTicksValueVisible = org.minorTicksValueVisible;
			cursorFormat = org.cursorFormat;
			cursorDigits = org.cursorDigits;
			markerFormat = org.markerFormat;
			markerDigits = org.markerDigits;
			interceptFormat = org.interceptFormat;
			interceptDigits = org.interceptDigits;
			zoomAllYAxes = org.zoomAllYAxes;
			var2LabelVisible = org.var2LabelVisible;
			parametersVisible = org.parametersVisible;
			allwaysOnTop = org.allwaysOnTop;
			gridNumberFixity = org.gridNumberFixity;
			addsVerticalMargin = org.addsVerticalMargin;
		}

		#region ICloneable members

		/// <summary>
		/// Returns a separate GraphPreferenceSetup whose nested plot, text and scale objects are
		/// clones as well.
		/// </summary>
		public object Clone()
		{
			return new GraphPreferenceSetup(this);
		}

		#endregion

		#region IGraphPreferenceSetup members

		/// <summary>
		/// Restores factory values without replacing the nested objects, so references to Plot
		/// obtained earlier stay valid and see the reset state.
		/// </summary>
		void IGraphPreferenceSetup.Reset()
		{
			backgroundColor = DefaultColors.Background;
			textColor = DefaultColors.Text;
			gridColor = DefaultColors.Grid;
			lineColor = DefaultColors.Line;
			var2LabelColor = DefaultColors.Var2Label;
			changeToColor = DefaultColors.ChangeTo;

			GridStyle = DashStyle.Solid;
			LineStyle = DashStyle.Solid;
			// Var2LabelStyle gets its default here and in Unpack only; the constructor leaves it
			// at the default of its type.
			Var2LabelStyle = Var2LabelStatus.BesidePlot;

			// Each nested setup resets itself in place before the local flags are restored.
			plot.Reset();
			text.Reset();
			scale.Reset();

			SetDefaultValues();
		}

		/// <summary>
		/// Explicit interface member; callers holding only IGraphPreferenceSetup get the snapshot
		/// through this.
		/// </summary>
		GraphPreferenceSnapshot IGraphPreferenceSetup.Snapshot()
		{
			return CreateGraphPreferenceSnapshot();
		}

		/// <summary>
		/// Background, text and change-to colors are passed raw, so a sentinel value in them
		/// reaches the snapshot unchanged. Grid, line and label colors go through their
		/// CheckTransparent getters, and the cursor and inactive colors are blended at this moment.
		/// AllwaysOnTop is not part of the snapshot.
		/// </summary>
		private GraphPreferenceSnapshot CreateGraphPreferenceSnapshot()
		{
			return new GraphPreferenceSnapshot(
				backgroundColor,
				TransparentColor,
				textColor,
				GridColor,
				GridStyle,
				Var2LabelStyle,
				DisabledGridColor,
				CursorColor,
				InactiveCursorColor,
				LineColor,
				LineStyle,
				InactiveLineColor,
				Var2LabelColor,
				changeToColor,
				CreatePlotSnapshotSet(),
				CreateGraphTextSnapshot(),
				CreateGraphScaleSnapshot(),
				logoVisible,
				gridVisible,
				setupSummaryVisible,
				markerGuideLineVisible,
				unitSymbolAdditional,
				activeSideIndicatorVisible,
				changeColorEnabled,
				deviceIdVisible,
				setupNameVisible,
				MinorTicksValueVisible,
				cursorFormat,
				cursorDigits,
				markerFormat,
				markerDigits,
				interceptFormat,
				interceptDigits,
				zoomAllYAxes,
				var2LabelVisible,
				parametersVisible,
				gridNumberFixity,
				addsVerticalMargin
				);
		}

		/// <summary>
		/// One PlotPreferenceSnapshot per entry of plot.Y, in the same order, so snapshot index i
		/// matches Y axis i.
		/// </summary>
		private PlotPreferenceSnapshotSet CreatePlotSnapshotSet()
		{
			var list = new List<PlotPreferenceSnapshot>();
			foreach (var setup in plot.Y)
			{
				list.Add(new PlotPreferenceSnapshot(
					 setup.Visible,
					 setup.PlotColor,
					 setup.Thickness,
					 setup.PlotStyle));
			}

			return new PlotPreferenceSnapshotSet(list.ToArray());
		}

		private GraphTextPreferenceSnapshot CreateGraphTextSnapshot()
		{
			// Text returns a clone, so the three font snapshots are read from a copy rather than
			// from the live text setup.
			var setup = Text;
			var axisTitleSetup = setup.AxisTitle;
			var axisTitleSnapshot = new FontPreferenceSnapshot(
				axisTitleSetup.FontName,
				axisTitleSetup.RelativeSize,
				axisTitleSetup.Size,
				axisTitleSetup.MinSize,
				axisTitleSetup.MaxSize);

			var scaleTextSetup = setup.ScaleText;
			var scaleTextSnapshot = new FontPreferenceSnapshot(
				scaleTextSetup.FontName,
				scaleTextSetup.RelativeSize,
				scaleTextSetup.Size,
				scaleTextSetup.MinSize,
				scaleTextSetup.MaxSize);


			var legendSetup = setup.Legend;
			var legendSnapshot = new FontPreferenceSnapshot(
				legendSetup.FontName,
				legendSetup.RelativeSize,
				legendSetup.Size,
				legendSetup.MinSize,
				legendSetup.MaxSize);


			return new GraphTextPreferenceSnapshot(
				axisTitleSnapshot,
				scaleTextSnapshot,
				legendSnapshot
			);
		}

		private GraphScalePreferenceSnapshot CreateGraphScaleSnapshot()
		{
			// Scale also returns a clone; only the three log-decade counts go into the snapshot.
			IGraphScalePreferenceSetup setup = Scale;
			return new GraphScalePreferenceSnapshot(
				setup.LogTickedDecadeCount,
				setup.MinLogTickedDecadeCount,
				setup.MaxLogTickedDecadeCount
			);
		}

		/// <summary>
		/// Null input goes to Throw.ForNull. An input that is some other IGraphPreferenceSetup
		/// implementation is ignored and leaves this object unchanged; only a GraphPreferenceSetup
		/// is copied, field by field, with nested setups cloned.
		/// </summary>
		public void SetValues(IGraphPreferenceSetup org)
		{
			Throw.ForNull(org);

			var setup = org as GraphPreferenceSetup;
			if (setup != null)
			{
				backgroundColor = setup.backgroundColor;
				textColor = setup.textColor;
				gridColor = setup.gridColor;
				lineColor = setup.lineColor;
				var2LabelColor = setup.var2LabelColor;
				changeToColor = setup.changeToColor;

				GridStyle = setup.GridStyle;
				LineStyle = setup.LineStyle;
				Var2LabelStyle = setup.Var2LabelStyle;

				plot = (PlotPreferenceSetup)setup.plot.Clone();
				text = (GraphTextPreferenceSetup)setup.text.Clone();
				scale = (GraphScalePreferenceSetup)setup.scale.Clone();

				logoVisible = setup.logoVisible;
				gridVisible = setup.gridVisible;
				setupSummaryVisible = setup.setupSummaryVisible;
				markerGuideLineVisible = setup.markerGuideLineVisible;
				unitSymbolAdditional = setup.unitSymbolAdditional;
				activeSideIndicatorVisible = setup.activeSideIndicatorVisible;
				changeColorEnabled = setup.changeColorEnabled;
				deviceIdVisible = setup.deviceIdVisible;
				setupNameVisible = setup.setupNameVisible;
				minorTicksValueVisible = setup.minorTicksValueVisible;
				cursorFormat = setup.cursorFormat;
				cursorDigits = setup.cursorDigits;
				markerFormat = setup.markerFormat;
				markerDigits = setup.markerDigits;
				interceptFormat = setup.interceptFormat;
				interceptDigits = setup.interceptDigits;
				zoomAllYAxes = setup.zoomAllYAxes;
				var2LabelVisible = setup.var2LabelVisible;
				parametersVisible = setup.parametersVisible;
				allwaysOnTop = setup.allwaysOnTop;
				gridNumberFixity = setup.gridNumberFixity;
				addsVerticalMargin = setup.addsVerticalMargin;
			}
		}

		#endregion

		#region internal members

		/// <summary>
		/// Channel ceiling for RGB; HSL components are kept on a 0 to 240 integer scale.
		/// </summary>
		private const int MAX_RGB = 255;
		private const int MAX_HSL = 240;

		/// <summary>
		/// Integer RGB to HSL with rounding, all on the 0 to 240 scale. Example for pure red
		/// (255,0,0): luminance=(255*240+255)/510=120, saturation=(255*240+127)/255=240, and
		/// hue=b-g=40-40=0.
		/// </summary>
		private void ConvertToHSL(Color color, out int hue, out int saturation, out int luminance)
		{
			byte red = color.R;
			byte green = color.G;
			byte blue = color.B;

			int max = Math.Max(Math.Max(red, green), blue);
			int min = Math.Min(Math.Min(red, green), blue);

			int maxMin = max + min;
			int maxSubMin = max - min;

			// Adding MAX_RGB before dividing by 2*MAX_RGB rounds to nearest; white gives
			// (510*240+255)/510=240, exactly MAX_HSL, which GetIntermediateColor tests for.
			luminance = (maxMin * MAX_HSL + MAX_RGB) / (MAX_RGB * 2);
			if (max == min) //achromatic case
			{
				hue = saturation = 0;
			}
			else
			{
				//calc. saturation
				if (luminance <= MAX_HSL / 2)
				{
					// For darker colors saturation divides by max+min; the added half-divisor
					// rounds the result. max==min never reaches here, so the divisor is positive.
					saturation = (maxSubMin * MAX_HSL + maxMin / 2) / maxMin;
				}
				else
				{
					// For lighter colors the divisor is 510-(max+min); it stays positive because
					// max+min reaches 510 only for white, which takes the achromatic branch.
					saturation = (maxSubMin * MAX_HSL + (MAX_RGB * 2 - maxMin) / 2) / (MAX_RGB * 2 - maxMin);
				}

				//calc. hue
				int r = ((max - red) * (MAX_HSL / 6) + maxSubMin / 2) / maxSubMin;
				int g = ((max - green) * (MAX_HSL / 6) + maxSubMin / 2) / maxSubMin;
				int b = ((max - blue) * (MAX_HSL / 6) + maxSubMin / 2) / maxSubMin;

				// r, g and b measure how far each channel is below the maximum, scaled to one
				// sixth of the wheel (40) and rounded. The three separate ifs let a later match
				// overwrite an earlier one when channels tie. For yellow (255,255,0) the green
				// branch wins: 80+r-b=80+0-40=40.
				hue = 0;
				if (max == red)
				{
					hue = b - g;
				}
				if (max == green)
				{
					hue = (MAX_HSL / 3) + r - b;
				}
				if (max == blue)
				{
					hue = (2 * MAX_HSL / 3) + g - r;
				}

				// Wraps hue back into the 0 to 240 range; the red branch can go negative, for
				// example magenta-leaning colors where g is larger than b.
				if (hue < 0)
				{
					hue += MAX_HSL;
				}
				if (hue > MAX_HSL)
				{
					hue -= MAX_HSL;
				}
			}
		}

		/// <summary>
		/// Returns one channel on the 0 to 240 scale for a hue offset, interpolating linearly
		/// between num1 and num2 across the six sectors of the wheel.
		/// </summary>
		private int HueToRGB(int num1, int num2, int hue)
		{
			// A single wrap is enough because callers shift the hue by at most 80 (MAX_HSL/3) from
			// a 0 to 240 value.
			if (hue < 0) //The hue is pushed from 0 to 240
			{
				hue += MAX_HSL;
			}
			if (hue > MAX_HSL)
			{
				hue -= MAX_HSL;
			}

			//Return RGB(1byte)
			if (hue < (MAX_HSL / 6))
			{
				// Rising edge over the first 40 units, with +20 (MAX_HSL/12) rounding the division
				// by 40.
				return (num1 + (((num2 - num1) * hue + (MAX_HSL / 12)) / (MAX_HSL / 6)));
			}
			// Flat at num2 from 40 to below 120.
			if (hue < (MAX_HSL / 2))
			{
				return num2;
			}
			// Falling edge from 120 to below 160, mirrored around 160.
			if (hue < ((MAX_HSL * 2) / 3))
			{
				return (num1 + (((num2 - num1) * (((MAX_HSL * 2) / 3) - hue) + (MAX_HSL / 12)) / (MAX_HSL / 6)));
			}
			// Remaining hues, from 160 upward, sit at num1.
			return num1;
		}

		/// <summary>
		/// Inverse of ConvertToHSL on the same 0 to 240 scale; each channel is computed on that
		/// scale and then rescaled to 0 to 255 with rounding.
		/// </summary>
		private void ConvertFromHSL(int hue, int saturation, int luminance, out Color color)
		{
			int r;
			int g;
			int b;

			if (saturation == 0)
			{
				// Gray shortcut with truncating division: luminance 229 gives 229*255/240=243 for
				// all three channels.
				int lum = luminance * MAX_RGB / MAX_HSL;
				r = lum;
				g = lum;
				b = lum;
			}
			else
			{
				int num1, num2;
				if (luminance <= (MAX_HSL / 2))
				{
					// num2 is the upper channel level; the darker-half formula is L*(1+S) on the
					// 240 scale, with +120 rounding the division.
					num2 = (luminance * (MAX_HSL + saturation) + (MAX_HSL / 2)) / MAX_HSL;
				}
				else
				{
					// Lighter half uses L+S-L*S, with the product rescaled and rounded.
					num2 = (luminance + saturation) - (((luminance * saturation) + (MAX_HSL / 2)) / MAX_HSL);
				}
				// num1 is the lower level, placed symmetrically below luminance.
				num1 = 2 * luminance - num2;

				// Red, green and blue sample the hue at +80, 0 and -80, that is a third of the
				// wheel apart; HueToRGB wraps the shifted values.
				r = (HueToRGB(num1, num2, hue + (MAX_HSL / 3)) * MAX_RGB + (MAX_HSL / 2)) / MAX_HSL;
				g = (HueToRGB(num1, num2, hue) * MAX_RGB + (MAX_HSL / 2)) / MAX_HSL;
				b = (HueToRGB(num1, num2, hue - (MAX_HSL / 3)) * MAX_RGB + (MAX_HSL / 2)) / MAX_HSL;
			}

			// Three-argument FromArgb, so the result is always opaque regardless of the input
			// colors' alpha.
			color = Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Blends two colors in HSL; percentage 0 yields color1's HSL, 100 yields color2's, with
		/// each component moved from the smaller value or back from the larger one so the direction
		/// is consistent. Example used by DisabledGridColor: grid (200,200,200) has L=188, white
		/// has L=240; at 80 the luminance is 188+52*80/100=229, which converts to (243,243,243).
		/// </summary>
		public Color GetIntermediateColor(Color color1, Color color2, int percentage)
		{
			int[] hsl1 = new int[3];
			int[] hsl2 = new int[3];
			int[] hslDest = new int[3];

			// Out-of-range percentages are clamped to 0 and 100 rather than rejected.
			percentage = Math.Max(percentage, 0);
			percentage = Math.Min(percentage, 100);

			ConvertToHSL(color1, out hsl1[0], out hsl1[1], out hsl1[2]);
			ConvertToHSL(color2, out hsl2[0], out hsl2[1], out hsl2[2]);

			// Pure white comes back with hue and saturation 0, so it borrows the other color's hue
			// and saturation. Without this, blending toward white would also fade saturation and
			// pull the hue toward 0.
			if (hsl1[2] == MAX_HSL && hsl2[2] != MAX_HSL)
			{
				hsl1[0] = hsl2[0];
				hsl1[1] = hsl2[1];
			}
			if (hsl2[2] == MAX_HSL && hsl1[2] != MAX_HSL)
			{
				hsl2[0] = hsl1[0];
				hsl2[1] = hsl1[1];
			}

			Color result;
			// Gaps are absolute, so the branch chosen below decides which end the interpolation
			// starts from.
			int hueGap = Math.Abs(hsl1[0] - hsl2[0]);
			int saturationGap = Math.Abs(hsl1[1] - hsl2[1]);
			int luminanceGap = Math.Abs(hsl1[2] - hsl2[2]);

			// Hue is interpolated along the straight difference first and corrected below when
			// that is the long way round.
			hslDest[0] = hsl1[0] < hsl2[0] ? hsl1[0] + hueGap * percentage / 100 : hsl2[0] + hueGap * (100 - percentage) / 100;
			// When the hues are more than half the wheel apart, shifting the result by 120 moves
			// it onto the short arc. Example: hues 10 and 230 at 50 give 10+220*50/100=120, which
			// is shifted to 240.
			if (hueGap > MAX_HSL / 2)
			{
				if (hslDest[0] <= MAX_HSL / 2)
				{
					hslDest[0] += MAX_HSL / 2;
				}
				else
				{
					hslDest[0] -= MAX_HSL / 2;
				}
			}
			// Saturation and luminance use the same scheme as hue but never wrap.
			hslDest[1] = hsl1[1] < hsl2[1] ? hsl1[1] + saturationGap * percentage / 100 : hsl2[1] + saturationGap * (100 - percentage) / 100;
			hslDest[2] = hsl1[2] < hsl2[2] ? hsl1[2] + luminanceGap * percentage / 100 : hsl2[2] + luminanceGap * (100 - percentage) / 100;

			ConvertFromHSL(hslDest[0], hslDest[1], hslDest[2], out result);

			return result;
		}

		/// <summary>
		/// Compares by ToArgb, so only an exact opaque (1,1,1) matches; named colors with the same
		/// value also match, and any other color is returned unchanged.
		/// </summary>
		public static Color CheckTransparent(Color color)
		{
			if (color.ToArgb() == TransparentColor.ToArgb())
			{
				return DefaultColors.Fallback;
			}
			return color;
		}

		#endregion
		#region XML I/O members

		/// <summary>
		/// Getter substitutes the fallback for the sentinel; the raw value is what
		/// BackgroundColorIO, Pack and the snapshot see.
		/// </summary>
		[XmlIgnore]
		public Color BackgroundColor
		{
			get { return CheckTransparent(backgroundColor); }
			set { backgroundColor = value; }
		}
		/// <summary>
		/// XML form of the background color as a signed ARGB int; alpha is included and restored by
		/// FromArgb(int).
		/// </summary>
		[XmlElement("GraphPreferenceSetup.BackgroundColor")]
		public int BackgroundColorIO
		{
			get { return backgroundColor.ToArgb(); }
			set { backgroundColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// Exposes the shared static sentinel through the interface.
		/// </summary>
		[XmlIgnore]
		Color IGraphPreferenceSetup.TransparentColor
		{
			get { return TransparentColor; }
		}

		[XmlIgnore]
		public Color TextColor
		{
			get { return CheckTransparent(textColor); }
			set { textColor = value; }
		}
		[XmlElement("GraphPreferenceSetup.TextColor")]
		public int TextColorIO
		{
			get { return textColor.ToArgb(); }
			set { textColor = Color.FromArgb(value); }
		}

		[XmlIgnore]
		public Color GridColor
		{
			get { return CheckTransparent(gridColor); }
			set { gridColor = value; }
		}
		[XmlElement("GraphPreferenceSetup.GridColor")]
		public int GridColorIO
		{
			get { return gridColor.ToArgb(); }
			set { gridColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// Grid color blended 80 percent of the way toward the background, recomputed on every
		/// read.
		/// </summary>
		[XmlIgnore]
		public Color DisabledGridColor
		{
			get
			{
				return CheckTransparent(GetIntermediateColor(gridColor, backgroundColor, 80));
			}
		}

		/// <summary>
		/// Same source and result as LineColor; there is no separate stored cursor color.
		/// </summary>
		[XmlIgnore]
		public Color CursorColor
		{
			get { return CheckTransparent(lineColor); }
		}

		/// <summary>
		/// Halfway blend between line and background colors, identical in result to
		/// InactiveLineColor.
		/// </summary>
		[XmlIgnore]
		public Color InactiveCursorColor
		{
			get { return CheckTransparent(GetIntermediateColor(lineColor, backgroundColor, 50)); }
		}

		[XmlIgnore]
		public Color LineColor
		{
			get { return CheckTransparent(lineColor); }
			set { lineColor = value; }
		}
		[XmlElement("GraphPreferenceSetup.LineColor")]
		public int LineColorIO
		{
			get { return lineColor.ToArgb(); }
			set { lineColor = Color.FromArgb(value); }
		}

		[XmlIgnore]
		public Color InactiveLineColor
		{
			get { return CheckTransparent(GetIntermediateColor(lineColor, backgroundColor, 50)); }
		}

		[XmlIgnore]
		public Color Var2LabelColor
		{
			get { return CheckTransparent(var2LabelColor); }
			set { var2LabelColor = value; }
		}
		[XmlElement("GraphPreferenceSetup.Var2LabelColor")]
		public int Var2LabelColorIO
		{
			get { return var2LabelColor.ToArgb(); }
			set { var2LabelColor = Color.FromArgb(value); }
		}
		
		
		[XmlIgnore]
		public Color ChangeToColor
		{
			get { return CheckTransparent(changeToColor); }
			set { changeToColor = value; }
		}
		[XmlElement("GraphPreferenceSetup.ChangeToColor")]
		public int ChangeToColorIO
		{
			get { return changeToColor.ToArgb(); }
			set { changeToColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// Read-only for input: the getter yields null, so no Y-axis colors are written. On load,
		/// an array of exactly eight ints overwrites plot.Y[0..7] colors, and any other length is
		/// ignored. If a Plot element is read after this one, its clone replaces plot and these
		/// colors with it.
		/// </summary>
		[XmlArrayItem("GraphPreferencesSetup.YAxisColors", typeof(int))]
		public int[] YAxisColorsIO
		{
			get { return null; } //"null" is deserialized as "= new int[]"

			set
			{
				int maxDisplayYAxes = 8;
				if (value == null || value.Length != maxDisplayYAxes)
				{
					return;
				}

				for (int i = 0; i < maxDisplayYAxes; i++)
				{
					plot.Y[i].PlotColor = Color.FromArgb(value[i]);
				}
			}
		}

		/// <summary>
		/// The interface and Plot both return the live plot, so callers can change plot settings in
		/// place, unlike Text and Scale.
		/// </summary>
		[XmlIgnore]
		IPlotPreferenceSetup IGraphPreferenceSetup.Plot
		{
			get { return plot; }
		}

		public PlotPreferenceSetup Plot 
		{ 
			get { return plot; }
		}

		/// <summary>
		/// The getter gives the live object to the serializer; the setter ignores null and stores a
		/// clone, so the caller's instance is not shared.
		/// </summary>
		[XmlElement("GraphPreferenceSetup.Plot")]
		public PlotPreferenceSetup PlotIO
		{
			get
			{
				return plot;
			}
			set
			{
				if (value == null)
				{
					return;
				}
				plot = (PlotPreferenceSetup)value.Clone();
			}
		}

		[XmlIgnore] 
		IGraphTextPreferenceSetup IGraphPreferenceSetup.Text
		{
			get { return text; }
		}

		/// <summary>
		/// Both directions clone: reading returns a detached copy, so changes to it do not affect
		/// this setup until assigned back.
		/// </summary>
		[XmlElement("GraphPreferenceSetup.Text")]
		public GraphTextPreferenceSetup Text
		{
			get { return (GraphTextPreferenceSetup)text.Clone(); }
			set { text = (GraphTextPreferenceSetup)value.Clone(); }
		}

		[XmlIgnore] 
		IGraphScalePreferenceSetup IGraphPreferenceSetup.Scale
		{
			get { return scale; }
		}

		/// <summary>
		/// Same clone-on-get and clone-on-set behavior as Text.
		/// </summary>
		[XmlElement("GraphPreferenceSetup.Scale")]
		public GraphScalePreferenceSetup Scale
		{
			get { return (GraphScalePreferenceSetup)scale.Clone(); }
			set	{ scale = (GraphScalePreferenceSetup)value.Clone();	}
		}

		/// <summary>
		/// The boolean and int properties below are plain field wrappers; their XML element names
		/// carry a "GraphPreferenceSetup." prefix and sometimes differ from the property name.
		/// </summary>
		[XmlElement("GraphPreferenceSetup.GraphLogoVisible")]
		public bool LogoVisible
		{
			get { return logoVisible; }
			set { logoVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphGridVisible")]
		public bool GridVisible
		{
			get { return gridVisible; }
			set { gridVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphSetupSummaryVisible")]
		public bool SetupSummaryVisible
		{
			get { return setupSummaryVisible; }
			set { setupSummaryVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphMarkerGuideLineVisible")]
		public bool MarkerGuideLineVisible
		{
			get { return markerGuideLineVisible; }
			set { markerGuideLineVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphUnitSymbolAdditional")]
		public bool UnitSymbolAdditional
		{
			get { return unitSymbolAdditional; }
			set { unitSymbolAdditional = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphActiveSideIndicatorVisible")]
		public bool ActiveSideIndicatorVisible
		{
			get { return activeSideIndicatorVisible; }
			set { activeSideIndicatorVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphZoomAllYAxes")]
		public bool ZoomAllYAxes
		{
			get { return zoomAllYAxes; }
			set { zoomAllYAxes = value; }
		}

		[XmlElement("GraphPreferenceSetup.Var2LabelVisible")]
		public bool Var2LabelVisible
		{
			get { return var2LabelVisible; }
			set { var2LabelVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.ParametersVisible")]
		public bool ParametersVisible
		{
			get { return parametersVisible; }
			set { parametersVisible = value; }
		}

		/// <summary>
		/// The element name and the property name are spelled differently; renaming either changes
		/// the XML format.
		/// </summary>
		[XmlElement("GraphPreferenceSetup.AlwaysOnTop")]
		public bool AllwaysOnTop
		{
			get { return allwaysOnTop; }
			set { allwaysOnTop = value; }
		}

		[XmlElement("GraphPreferenceSetup.GridNumberFixity")]
		public bool GridNumberFixity
		{
			get { return gridNumberFixity; }
			set { gridNumberFixity = value; }
		}

		[XmlElement("GraphPreferenceSetup.AddsVerticalMargin")]
		public bool AddsVerticalMargin
		{
			get { return addsVerticalMargin; }
			set { addsVerticalMargin = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphChangeColorEnabled")]
		public bool ChangeColorEnabled
		{
			get { return changeColorEnabled; }
			set { changeColorEnabled = value; }
		}

		[XmlElement("GraphPreferenceSetup.GraphDeviceIdVisible")]
		public bool DeviceIdVisible
		{
			get { return deviceIdVisible; }
			set { deviceIdVisible = value; }
		}
		
		[XmlElement("GraphPreferenceSetup.GraphSetupNameVisible")]
		public bool SetupNameVisible
		{
			get { return setupNameVisible; }
			set { setupNameVisible = value; }
		}

		[XmlElement("GraphPreferenceSetup.MinorTicksValueVisible")]
		public bool MinorTicksValueVisible
		{
			get { return minorTicksValueVisible; }
			set { minorTicksValueVisible = value; }
		}

		/// <summary>
		/// Format code and digit count for cursor readouts, passed through unchanged to Pack and
		/// the snapshot.
		/// </summary>
		[XmlElement("GraphPreferenceSetup.CursorFormat")]
		public int CursorFormat
		{
			get { return cursorFormat; }
			set { cursorFormat = value; }
		}

		[XmlElement("GraphPreferenceSetup.CursorDigits")]
		public int CursorDigits
		{
			get { return cursorDigits; }
			set { cursorDigits = value; }
		}

		[XmlElement("GraphPreferenceSetup.MarkerFormat")]
		public int MarkerFormat
		{
			get { return markerFormat; }
			set { markerFormat = value; }
		}

		[XmlElement("GraphPreferenceSetup.MarkerDigits")]
		public int MarkerDigits
		{
			get { return markerDigits; }
			set { markerDigits = value; }
		}

		[XmlElement("GraphPreferenceSetup.InterceptFormat")]
		public int InterceptFormat
		{
			get { return interceptFormat; }
			set { interceptFormat = value; }
		}

		[XmlElement("GraphPreferenceSetup.InterceptDigits")]
		public int InterceptDigits
		{
			get { return interceptDigits; }
			set { interceptDigits = value; }
		}

		#endregion

		#region parameter packing members

		/// <summary>
		/// Writes every setting as a parameter at index 0 under the names supplied by traits;
		/// colors go as ARGB ints, dash styles as enum ints, and Var2LabelStyle as its string form.
		/// A null package throws ArgumentNullException, and AllwaysOnTop is not packed.
		/// </summary>
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IGraphPreference traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}

			package.AddParameter(traits.BackgroundColor, 0, backgroundColor.ToArgb());
			package.AddParameter(traits.TextColor, 0, textColor.ToArgb());
			package.AddParameter(traits.GridColor, 0, gridColor.ToArgb());
			package.AddParameter(traits.LineColor, 0, lineColor.ToArgb());
			package.AddParameter(traits.Var2LabelColor, 0, var2LabelColor.ToArgb());
			package.AddParameter(traits.ChangeToColor, 0, changeToColor.ToArgb());

			package.AddParameter(traits.GridStyle, 0, (int)GridStyle);
			package.AddParameter(traits.LineStyle, 0, (int)LineStyle);
			package.AddParameter(traits.Var2LabelStyle, 0, Var2LabelStyle.ToString());

			// Nested setups write their own parameters using the matching sub-traits.
			plot.Pack(package, traits.PlotSet);
			text.Pack(package, traits.Text);
			scale.Pack(package, traits.Scale);

			package.AddParameter(traits.LogoVisible, 0, logoVisible);
			package.AddParameter(traits.GridVisible, 0, gridVisible);
			package.AddParameter(traits.SetupSummaryVisible, 0, setupSummaryVisible);
			package.AddParameter(traits.MarkerGuideLineVisible, 0, markerGuideLineVisible);
			package.AddParameter(traits.UnitSymbolAdditional, 0, unitSymbolAdditional);
			package.AddParameter(traits.ActiveSideIndicatorVisible, 0, activeSideIndicatorVisible);
			package.AddParameter(traits.ChangeColorEnabled, 0, changeColorEnabled);
			package.AddParameter(traits.DeviceIdVisible, 0, deviceIdVisible);
			package.AddParameter(traits.SetupNameVisible, 0, setupNameVisible);
			package.AddParameter(traits.MinorTicksValueVisible, 0, minorTicksValueVisible);

			package.AddParameter(traits.CursorFormat, 0, cursorFormat);
			package.AddParameter(traits.CursorDigits, 0, cursorDigits);
			package.AddParameter(traits.MarkerFormat, 0, markerFormat);
			package.AddParameter(traits.MarkerDigits, 0, markerDigits);
			package.AddParameter(traits.InterceptFormat, 0, interceptFormat);
			package.AddParameter(traits.InterceptDigits, 0, interceptDigits);
			package.AddParameter(traits.Var2LabelVisible, 0, var2LabelVisible);
			package.AddParameter(traits.ParametersVisible, 0, parametersVisible);
			package.AddParameter(traits.GridNumberFixity, 0, gridNumberFixity);
			package.AddParameter(traits.AddsVerticalMargin, 0, addsVerticalMargin);
		}

		/// <summary>
		/// Reads each setting only if its parameter exists; an absent parameter leaves the current
		/// value untouched. Each local is preset before GetValue, so the preset value remains if
		/// GetValue does not overwrite it. A null package throws ArgumentNullException.
		/// </summary>
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IGraphPreference traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}

			// The indexer result is checked for null before use, which is how absence is detected
			// for every parameter below.
			Parameter param = package.Parameters[traits.BackgroundColor];
			if (param != null)
			{
				int value = DefaultColors.Background.ToArgb();
				param.GetValue(ref value);
				backgroundColor = Color.FromArgb(value);
			}

			param = package.Parameters[traits.TextColor];
			if (param != null)
			{
				int value = DefaultColors.Text.ToArgb();
				param.GetValue(ref value);
				textColor = Color.FromArgb(value);
			}

			param = package.Parameters[traits.GridColor];
			if (param != null)
			{
				int value = DefaultColors.Grid.ToArgb();
				param.GetValue(ref value);
				gridColor = Color.FromArgb(value);
			}

			param = package.Parameters[traits.LineColor];
			if (param != null)
			{
				int value = DefaultColors.Line.ToArgb();
				param.GetValue(ref value);
				lineColor = Color.FromArgb(value);
			}

			param = package.Parameters[traits.Var2LabelColor];
			if (param != null)
			{
				int value = DefaultColors.Var2Label.ToArgb();
				param.GetValue(ref value);
				var2LabelColor = Color.FromArgb(value);
			}

			param = package.Parameters[traits.ChangeToColor];
			if (param != null)
			{
				int value = DefaultColors.ChangeTo.ToArgb();
				param.GetValue(ref value);
				changeToColor = Color.FromArgb(value);
			}

			param = package.Parameters[traits.GridStyle];
			if (param != null)
			{
				
				int value = (int)DashStyle.Solid;
				param.GetValue(ref value);
				GridStyle = (DashStyle)value;
			}

			param = package.Parameters[traits.LineStyle];
			if (param != null)
			{
				int value = (int)DashStyle.Solid;
				param.GetValue(ref value);
				LineStyle = (DashStyle)value;
			}

			// Var2LabelStyle is rebuilt from its string form, matching the ToString written by
			// Pack.
			param = package.Parameters[traits.Var2LabelStyle];
			if (param != null)
			{
				string str = Var2LabelStatus.BesidePlot.ToString();
				param.GetValue(ref str);
				Var2LabelStyle = new Var2LabelStatus(str);
			}

			// Plot settings are always replaced with a fresh object, so plot settings absent from
			// the package reset to PlotPreferenceSetup defaults rather than keeping current
			// values.
			plot = new PlotPreferenceSetup();
			// The presence of Y1's plot color selects the current per-plot format; otherwise only
			// the older indexed YAxisColor parameters are read.
			if (package.Parameters[traits.PlotSet.Y1.PlotColor] != null)
			{
				plot.Unpack(package, traits.PlotSet);
			}
			else
			{
				// this block is for backward compatibility with old setup file.
				for (int i = 0; i < DefaultYAxesColors.Length; ++i)
				{
					// Legacy path: one indexed parameter per axis, with the built-in axis color
					// used where the parameter is missing.
					param = package.Parameters[traits.YAxisColor, i];
					int colorValue = DefaultYAxesColors[i].ToArgb();
					if (param != null)
					{
						param.GetValue(ref colorValue);
					}
					plot.Y[i].PlotColor = Color.FromArgb(colorValue);
				}
			}

			// Text and scale unpack into the existing objects instead of fresh ones.
			text.Unpack(package, traits.Text);
			scale.Unpack(package, traits.Scale);

			param = package.Parameters[traits.LogoVisible];
			if (param != null)
			{
				bool value = true;
				param.GetValue(ref value);
				logoVisible = value;
			}

			param = package.Parameters[traits.GridVisible];
			if (param != null)
			{
				bool value = true;
				param.GetValue(ref value);
				gridVisible = value;
			}

			param = package.Parameters[traits.SetupSummaryVisible];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				setupSummaryVisible = value;
			}

			param = package.Parameters[traits.MarkerGuideLineVisible];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				markerGuideLineVisible = value;
			}

			param = package.Parameters[traits.UnitSymbolAdditional];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				unitSymbolAdditional = value;
			}

			param = package.Parameters[traits.ActiveSideIndicatorVisible];
			if (param != null)
			{
				bool value = true;
				param.GetValue(ref value);
				activeSideIndicatorVisible = value;
			}

			param = package.Parameters[traits.ChangeColorEnabled];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				changeColorEnabled = value;
			}

			param = package.Parameters[traits.DeviceIdVisible];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				deviceIdVisible = value;
			}

			param = package.Parameters[traits.SetupNameVisible];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				setupNameVisible = value;
			}

			param = package.Parameters[traits.MinorTicksValueVisible];
			if (param != null)
			{
				bool value = true;
				param.GetValue(ref value);
				minorTicksValueVisible = value;
			}

			param = package.Parameters[traits.CursorFormat];
			if (param != null)
			{
				int value = 0;
				param.GetValue(ref value);
				cursorFormat = value;
			}

			param = package.Parameters[traits.CursorDigits];
			if (param != null)
			{
				int value = 0;
				param.GetValue(ref value);
				cursorDigits = value;
			}

			param = package.Parameters[traits.MarkerFormat];
			if (param != null)
			{
				int value = 0;
				param.GetValue(ref value);
				markerFormat = value;
			}

			param = package.Parameters[traits.MarkerDigits];
			if (param != null)
			{
				int value = 0;
				param.GetValue(ref value);
				markerDigits = value;
			}

			param = package.Parameters[traits.InterceptFormat];
			if (param != null)
			{
				int value = 0;
				param.GetValue(ref value);
				interceptFormat = value;
			}

			param = package.Parameters[traits.InterceptDigits];
			if (param != null)
			{
				int value = 0;
				param.GetValue(ref value);
				interceptDigits = value;
			}

			param = package.Parameters[traits.Var2LabelVisible];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				var2LabelVisible = value;
			}

			param = package.Parameters[traits.ParametersVisible];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				parametersVisible = value;
			}

			param = package.Parameters[traits.GridNumberFixity];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				gridNumberFixity = value;
			}

			param = package.Parameters[traits.AddsVerticalMargin];
			if (param != null)
			{
				bool value = false;
				param.GetValue(ref value);
				addsVerticalMargin = value;
			}
		}
		#endregion

		#region file I/O members

		/// <summary>
		/// Serializes this object to filename, creating or overwriting the file. Failure to open
		/// the file and serializer InvalidOperationException are both rethrown as
		/// SetupExportFailureException with the original as inner exception.
		/// </summary>
		public void SaveToXml(string filename)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GraphPreferenceSetup));
			FileStream stream = null;
			try
			{
				stream = new FileStream(filename, FileMode.Create);
			}
			catch (SystemException ex)
			{
				throw new SetupExportFailureException("TEST", ex);
			}

			try
			{
				// The stream is closed in finally whether or not serialization succeeds.
				serializer.Serialize(stream, this);
			}
			catch (InvalidOperationException ex)
			{
				throw new SetupExportFailureException("TEST", ex);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Deserializes into a separate instance and copies it in only on success, so a failed load
		/// leaves this object unchanged. The deserialized instance is built by the parameterless
		/// constructor first, so elements missing from the file keep constructor defaults.
		/// </summary>
		public void LoadFromXml(string filename)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GraphPreferenceSetup));
			FileStream stream = null;

			try
			{
				stream = new FileStream(filename, FileMode.Open);
			}
			catch (SystemException ex)
			{
				throw new SetupImportFailureException("TEST", ex);
			}

			GraphPreferenceSetup setup;
			try
			{
				// XmlSerializer reports malformed or mismatched XML as InvalidOperationException,
				// which is wrapped as SetupImportFailureException.
				setup = (GraphPreferenceSetup)serializer.Deserialize(stream);
			}
			catch (InvalidOperationException ex)
			{
				throw new SetupImportFailureException("TEST", ex);
			}
			finally
			{
				stream.Close();
			}

			// CopyValuesFrom clones the nested setups again, so nothing from the temporary
			// instance is shared.
			CopyValuesFrom(setup);
		}

		#endregion

	}
}
