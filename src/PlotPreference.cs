using System;
using System.Drawing;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Brings about the preference of the plot.
	/// </summary>
	[XmlRoot("PlotPreference", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class PlotPreference : AutoMarshalByRefObject, IPlotPreference, ICloneable
	{
		#region Private Fields
		/// <summary>
		/// Each field backs two properties. The plain one is skipped by XmlSerializer, and the IO
		/// one carries the prefixed XML element name. Both read and write the same value.
		/// </summary>
		private bool visible;
		private Color plotColor;
		private float thickness;
		private PlotStyle plotStyle;
		#endregion

		#region constructors and Clone

		/// <summary>
		/// Initializes a new instance of the <see cref="PlotPreference"/> class.
		/// </summary>
		public PlotPreference()
		{
			// These defaults match the seeds used in Unpack: visible, green, thickness 1 and line
			// style.
			this.visible = true;
			this.plotColor = Color.Green;
			this.thickness = 1;
			this.plotStyle = PlotStyle.Line;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlotPreference"/>.
		/// </summary>
		/// <param name="org">The original.</param>
		protected PlotPreference(PlotPreference org)
		{
			this.visible = org.visible;
			this.plotColor = org.plotColor;
			this.thickness = org.thickness;
			this.plotStyle = org.plotStyle;
		}

		/// <summary>
		/// Returns a duplicate of this instance.
		/// </summary>
		/// <returns>
		/// The clone of this instance.
		/// </returns>
		public object Clone()
		{
			// All four fields are value types, so the copy shares nothing with this instance.
			return new PlotPreference(this);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets a value indicating whether the plot is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the plot is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		[XmlElement("PlotPreference.Visible")]
		public bool VisibleIO
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		/// <summary>
		/// Gets or sets the color of the plot.
		/// </summary>
		/// <value>
		/// The color of the plot.
		/// </value>
		[XmlIgnore]
		public Color PlotColor
		{
			// The getter passes the color through GraphPreferenceSetup.CheckTransparent.
			// PlotColorIO and Pack write the stored color unchanged, so they can differ from what
			// this returns.
			get { return GraphPreferenceSetup.CheckTransparent(this.plotColor); }
			set { this.plotColor = value; }
		}
		/// <summary>
		/// Gets or sets the color of the plot.
		/// </summary>
		/// <value>
		/// The color of the plot.
		/// </value>
		[XmlElement("PlotPreference.PlotColor")]
		public int PlotColorIO
		{
			// XML carries the color as a signed ARGB int; Color.Green becomes 0xFF008000, or
			// -16744448. FromArgb keeps the value but not the known-color name, so the read-back
			// color is not Equal to Color.Green.
			get { return this.plotColor.ToArgb(); }
			set { this.plotColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// Gets or sets the thickness of the plot line.
		/// </summary>
		/// <value>
		/// The thickness of the plot line.
		/// </value>
		[XmlIgnore]
		public float Thickness
		{
			get { return this.thickness; }
			set { this.thickness = value; }
		}
		/// <summary>
		/// Gets or sets the thickness of the plot line.
		/// </summary>
		/// <value>
		/// The thickness of the plot line.
		/// </value>
		[XmlElement("PlotPreference.Thickness")]
		public float ThicknessIO
		{
			get { return this.thickness; }
			set { this.thickness = value; }
		}

		/// <summary>
		/// Gets or sets the plot style.
		/// </summary>
		/// <value>
		/// The plot style.
		/// </value>
		[XmlIgnore]
		public PlotStyle PlotStyle
		{
			get { return this.plotStyle; }
			set { this.plotStyle = value; }
		}
		/// <summary>
		/// Gets or sets the plot style.
		/// </summary>
		/// <value>
		/// The plot style.
		/// </value>
		[XmlElement("PlotPreference.PlotStyle")]
		public PlotStyle PlotStyleIO
		{
			get { return this.plotStyle; }
			set { this.plotStyle = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Sets this instance's current to an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPlot traits)
		{
			// Every plot parameter goes to index 0. Thickness is rounded to 5 decimals, so
			// 1.2345678f is packed as 1.23457.
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			package.AddParameter(traits.Visible, 0, this.visible);
			package.AddParameter(traits.PlotColor, 0, this.plotColor.ToArgb());
			package.AddParameter(traits.Thickness, 0, Math.Round(this.thickness, 5));
			package.AddParameter(traits.PlotStyle, 0, (int)this.plotStyle);
		}

		/// <summary>
		/// Gets this instance's current from an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPlot traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			// Each parameter is optional. A missing one leaves that field as it was, so a partial
			// package updates only what it carries.
			Parameter visible = package.Parameters[traits.Visible];
			if (visible != null)
			{
				bool chosen = true;
				visible.GetValue(ref chosen);
				this.visible = chosen;
			}
			Parameter plotColor = package.Parameters[traits.PlotColor];
			if (plotColor != null)
			{
				int color = Color.Green.ToArgb();
				plotColor.GetValue(ref color);
				this.plotColor = Color.FromArgb(color);
			}
			Parameter thickness = package.Parameters[traits.Thickness];
			if (thickness != null)
			{
				// Thickness travels as a double and is narrowed back to float here.
				double t = 1.0;
				thickness.GetValue(ref t);
				this.thickness = (float)t;
			}
			Parameter plotStyle = package.Parameters[traits.PlotStyle];
			if (plotStyle != null)
			{
				int i = 0;
				plotStyle.GetValue(ref i);
				// The int is cast without checking that it names a defined PlotStyle member.
				this.plotStyle = (PlotStyle)i;
			}
		}
		#endregion
	}
}
