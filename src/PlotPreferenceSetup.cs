using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Brings about the preference of the plot set.
	/// </summary>
	[XmlRoot("PlotPreferenceSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class PlotPreferenceSetup : AutoMarshalByRefObject, IPlotPreferenceSetup, ICloneable
	{
		#region Private Fields
		/// <summary>
		/// This always holds eight entries. Entry i pairs with DefaultYAxesColors[i] and with
		/// traits Y1 to Y8 in order.
		/// </summary>
		private PlotPreference[] plots;
		#endregion

		#region constructors and Clone

		/// <summary>
		/// Initializes a new instance of the <see cref="PlotPreferenceSetup"/> class.
		/// </summary>
		public PlotPreferenceSetup()
		{
			this.plots = new PlotPreference[8];
			for (int i = 0; i < this.plots.Length; ++i)
			{
				this.plots[i] = new PlotPreference();
				// DefaultYAxesColors must supply at least eight colors.
				this.plots[i].PlotColor = GraphPreferenceSetup.DefaultYAxesColors[i];
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlotPreferenceSetup"/>.
		/// </summary>
		/// <param name="org">The original.</param>
		protected PlotPreferenceSetup(PlotPreferenceSetup org)
		{
			this.plots = new PlotPreference[8];
			for (int i = 0; i < this.plots.Length; ++i)
			{
				// Each plot is cloned, so the copy shares no PlotPreference with org.
				this.plots[i] = (PlotPreference)org.plots[i].Clone();
			}
		}

		/// <summary>
		/// Returns a duplicate of this instance.
		/// </summary>
		/// <returns>
		/// The clone of this instance.
		/// </returns>
		public object Clone()
		{
			return new PlotPreferenceSetup(this);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Sets to the default.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < this.plots.Length; ++i)
			{
				this.plots[i].Visible = true;
				// Reset edits the existing instances in place, so references already handed out
				// through Y see the defaults.
				this.plots[i].PlotColor = GraphPreferenceSetup.DefaultYAxesColors[i];
				this.plots[i].Thickness = 1.0f;
				this.plots[i].PlotStyle = PlotStyle.Line;
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the Y axes.
		/// </summary>
		/// <value>
		/// The Y axes.
		/// </value>
		[XmlIgnore]
		public PlotPreference[] Y
		{
			get { return this.plots; }
		}

		/// <summary>
		/// Gets the Y axes.
		/// </summary>
		/// <value>
		/// The Y axes.
		/// </value>
		[XmlIgnore]
		IPlotPreference[] IPlotPreferenceSetup.Y
		{
			get
			{
				// A new array is built on each call, but its elements are the live plots.
				IPlotPreference[] ret = new IPlotPreference[this.plots.Length];
				for (int i = 0; i < this.plots.Length; ++i)
				{
					ret[i] = this.plots[i];
				}
				return ret;
			}
		}

		/// <summary>
		/// Gets or sets the plots.
		/// </summary>
		/// <value>
		/// The plots.
		/// </value>
		[XmlArrayItem("PlotPreferenceSetup.Plots", typeof(PlotPreference))]
		public PlotPreference[] PlotsIO
		{
			// Only the array is copied. Its elements are the stored plots, so editing them changes
			// this setup.
			get { return (PlotPreference[])this.plots.Clone(); }
			set
			{
				// A null array or one whose length is not eight is ignored and the current plots
				// are kept. A null element throws NullReferenceException.
				if ((value != null) && (value.Length == 8))
				{
					this.plots = new PlotPreference[]
					{
						(PlotPreference)value[0].Clone(),
						(PlotPreference)value[1].Clone(),
						(PlotPreference)value[2].Clone(),
						(PlotPreference)value[3].Clone(),
						(PlotPreference)value[4].Clone(),
						(PlotPreference)value[5].Clone(),
						(PlotPreference)value[6].Clone(),
						(PlotPreference)value[7].Clone()
					};
				}
			}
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
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPlotSet traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			// Index i maps to trait Y(i+1). The loop relies on plots having exactly eight entries.
			AnalysisSuiteTransportTraits.IPlot[] ts =
				new AnalysisSuiteTransportTraits.IPlot[]
				{
					traits.Y1, traits.Y2, traits.Y3, traits.Y4, traits.Y5, traits.Y6, traits.Y7, traits.Y8
				};
			for (int i = 0; i < this.plots.Length; ++i)
			{
				this.plots[i].Pack(package, ts[i]);
			}
		}

		/// <summary>
		/// Gets this instance's current from an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPlotSet traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			// Same ordering as Pack, so an unpacked plot lands in the slot it was packed from.
			AnalysisSuiteTransportTraits.IPlot[] ts =
				new AnalysisSuiteTransportTraits.IPlot[]
				{
					traits.Y1, traits.Y2, traits.Y3, traits.Y4, traits.Y5, traits.Y6, traits.Y7, traits.Y8
				};
			for (int i = 0; i < this.plots.Length; ++i)
			{
				this.plots[i].Unpack(package, ts[i]);
			}
		}
		#endregion
	}
}
