using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{ 
	/// <summary>
	/// Provides the entity of the IGraphText preferences.
	/// </summary>
	[XmlRoot("GraphTextPreferenceSetup",Namespace = "Agilent.B1500.Analysis.Methods")]
	public class GraphTextPreferenceSetup : AutoMarshalByRefObject, IGraphTextPreferenceSetup
	{
		/// <summary>
		/// All three fonts share the same limits, 6 to 36.
		/// </summary>
		private const float minAxisTitleFontSize = 6.0f;
		private const float minScaleTextFontSize = 6.0f;
		private const float minLegendFontSize = 6.0f;

		private const float maxAxisTitleFontSize = 36.0f;
		private const float maxScaleTextFontSize = 36.0f;
		private const float maxLegendFontSize = 36.0f;

		private FontPreferenceSetup axisTitle;

		private FontPreferenceSetup scaleText;

		private FontPreferenceSetup legend;

		/// <summary>
		/// Default construct.
		/// </summary>
		public GraphTextPreferenceSetup()
		{
			this.axisTitle = new FontPreferenceSetup();
			this.scaleText = new FontPreferenceSetup();
			this.legend = new FontPreferenceSetup();

			this.axisTitle.MinSize = minAxisTitleFontSize;
			this.axisTitle.MaxSize = maxAxisTitleFontSize;
			this.scaleText.MinSize = minScaleTextFontSize;
			this.scaleText.MaxSize = maxScaleTextFontSize;
			this.legend.MinSize = minLegendFontSize;
			this.legend.MaxSize = maxLegendFontSize;
		}

		/// <summary>
		/// Copy construct. Users shouldn't call this directly. Use Clone method.
		/// </summary>
		/// <param name="org">original</param>
		protected GraphTextPreferenceSetup(GraphTextPreferenceSetup org)
		{
			// Each font setup is cloned, so the copy shares no font objects with the original.
			this.axisTitle = (FontPreferenceSetup)org.axisTitle.Clone();
			this.scaleText = (FontPreferenceSetup)org.scaleText.Clone();
			this.legend = (FontPreferenceSetup)org.legend.Clone();
		}
		/// <summary>
		/// Clones this instance.
		/// Users shouldn't override this.
		/// </summary>
		/// <returns>cloned</returns>
		public object Clone	()
		{
			return new GraphTextPreferenceSetup(this);
		}

		public void Reset()
		{
			// The fonts are reset first and the limits applied afterwards, so whatever Reset does
			// to MinSize and MaxSize is overwritten with this class's limits.
			this.axisTitle.Reset();
			this.scaleText.Reset();
			this.legend.Reset();
			
			this.axisTitle.MinSize = minAxisTitleFontSize;
			this.axisTitle.MaxSize = maxAxisTitleFontSize;
			this.scaleText.MinSize = minScaleTextFontSize;
			this.scaleText.MaxSize = maxScaleTextFontSize;
			this.legend.MinSize = minLegendFontSize;
			this.legend.MaxSize = maxLegendFontSize;
		}

		/// <summary>
		/// Gets the axis title font setup.
		/// </summary>
		/// <value>The axis title.</value>
		[XmlIgnore]
		IFontPreferenceSetup IGraphTextPreferenceSetup.AxisTitle
		{
			// This returns the live instance, so edits made through the interface change this
			// setup. The public AxisTitle property returns a copy instead.
			get
			{
				return this.axisTitle;
			}
		}
		
		/// <summary>
		/// Gets or sets a copy of the axis title font setup.
		/// </summary>
		/// <value>The axis title.</value>
		[XmlElement]
		public FontPreferenceSetup AxisTitle
		{
			get
			{
				return (FontPreferenceSetup)this.axisTitle.Clone();
			}
			set
			{
				// The incoming font is cloned and then forced back to 6 to 36, so a font loaded
				// from XML or passed in by a caller cannot carry other limits. A null value throws
				// on Clone.
				this.axisTitle = (FontPreferenceSetup)value.Clone();
				this.axisTitle.MinSize = minAxisTitleFontSize;
				this.axisTitle.MaxSize = maxAxisTitleFontSize;
			}
		}

		/// <summary>
		/// Gets the scale text font setup.
		/// </summary>
		/// <value>The scale text.</value>
		[XmlIgnore]
		IFontPreferenceSetup IGraphTextPreferenceSetup.ScaleText
		{
			get
			{
				return this.scaleText;
			}
		}
		
		/// <summary>
		/// Gets or sets a copy of the scale text font setup.
		/// </summary>
		/// <value>The scale text.</value>
		[XmlElement]
		public FontPreferenceSetup ScaleText
		{
			get
			{
				return (FontPreferenceSetup)this.scaleText.Clone();
			}
			set
			{
				this.scaleText = (FontPreferenceSetup)value.Clone();
				this.scaleText.MinSize = minScaleTextFontSize;
				this.scaleText.MaxSize = maxScaleTextFontSize;
			}
		}
	 
		/// <summary>
		/// Gets the legend font setup.
		/// </summary>
		/// <value>The legend.</value>
		[XmlIgnore]
		IFontPreferenceSetup IGraphTextPreferenceSetup.Legend
		{
			get
			{
				return this.legend;
			}
		}
		
		/// <summary>
		/// Gets or sets a copy of the legend font setup.
		/// </summary>
		/// <value>The legend.</value>
		[XmlElement]
		public FontPreferenceSetup Legend
		{
			get
			{
				return (FontPreferenceSetup)this.legend.Clone();
			}
			set
			{
				this.legend = (FontPreferenceSetup)value.Clone();
				this.legend.MinSize = minLegendFontSize;
				this.legend.MaxSize = maxLegendFontSize;
			}
		}
	 
		/// <summary>
		/// Packs parameters.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		public void Pack(Agilent.B1500.Transport.IParameterPack package, AnalysisSuiteTransportTraits.IGraphTextPreference traits)
		{
			Throw.ForNull(package);
			// Each font writes under its own traits key. Unpack reads them in the same order.
			this.axisTitle.Pack(package, traits.AxisTitle);
			this.scaleText.Pack(package, traits.ScaleText);
			this.legend.Pack(package, traits.Legend);
		}

		/// <summary>
		/// Unpacks parameters.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		public void Unpack(Agilent.B1500.Transport.IParameterPack package, AnalysisSuiteTransportTraits.IGraphTextPreference traits)
		{
			Throw.ForNull(package);
			// Unpack does not reapply the size limits.
			this.axisTitle.Unpack(package, traits.AxisTitle);
			this.scaleText.Unpack(package, traits.ScaleText);
			this.legend.Unpack(package, traits.Legend);
		}
	}
}
