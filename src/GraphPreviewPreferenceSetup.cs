using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{ 
	/// <summary>
	/// Provides the entity of the IGraphPreview preferences.
	/// </summary>
	public class GraphPreviewPreferenceSetup : AutoMarshalByRefObject, IGraphPreviewPreferenceSetup
	{
		private Agilent.B1500.Analysis.Methods.ServiceInterface.PlotDashStyles plotDashStyles;

		private Agilent.B1500.Analysis.Methods.ServiceInterface.LineDashStyles lineDashStyles;

		private string title;

		private string xAxisTitle;

		private MarshalByRefStringCollection yAxesTitle;

		private DashStyleCollection yPlotDashStyles;

		private Agilent.B1500.Analysis.Methods.ServiceInterface.DashStyle line1DashStyle;
		
		private Agilent.B1500.Analysis.Methods.ServiceInterface.DashStyle line2DashStyle;		
		
		public GraphPreviewPreferenceSetup()
		{
			this.title = string.Empty;
			this.xAxisTitle = string.Empty;
			this.yAxesTitle = new MarshalByRefStringCollection();
			this.yPlotDashStyles = new DashStyleCollection();
			// Only yAxesTitle is filled here; the code below reads and writes yPlotDashStyles at
			// indices 0 to 7 without ever calling Add on it. The count of 8 is repeated in the
			// copy constructor, MakeDefaultSettings and SetValues, so all four must stay in step.
			for (int i=0; i<8; i++)
			{
				this.yAxesTitle.Add(string.Empty);
			}	
			this.line1DashStyle = B1500.Analysis.Methods.ServiceInterface.DashStyle.Solid;
			this.line2DashStyle = B1500.Analysis.Methods.ServiceInterface.DashStyle.Solid;
			this.plotDashStyles = new B1500.Analysis.Methods.ServiceInterface.PlotDashStyles();
			this.lineDashStyles = new B1500.Analysis.Methods.ServiceInterface.LineDashStyles();
		}

		/// <summary>
		/// Copy construct. Users shouldn't call this directly. Use Clone method.
		/// </summary>
		/// <param name="org">original</param>
		protected GraphPreviewPreferenceSetup(GraphPreviewPreferenceSetup org)
		{
			this.title = string.Copy(org.title);
			this.xAxisTitle = string.Copy(org.xAxisTitle);
			this.yAxesTitle = new MarshalByRefStringCollection();
			this.yPlotDashStyles = new DashStyleCollection();
			for (int i=0; i<8; i++)
			{
				// string.Copy throws on a null entry, so every title slot in the original must
				// hold a string.
				this.yAxesTitle.Add(string.Copy(org.yAxesTitle[i]));
				this.yPlotDashStyles[i] = org.yPlotDashStyles[i];
			}
			this.line1DashStyle = org.line1DashStyle;
			this.line2DashStyle = org.line2DashStyle;
			// The two lookup lists are created fresh rather than copied, so each clone has its
			// own.
			this.plotDashStyles = new B1500.Analysis.Methods.ServiceInterface.PlotDashStyles();
			this.lineDashStyles = new B1500.Analysis.Methods.ServiceInterface.LineDashStyles();
		}
		/// <summary>
		/// Clones this instance.
		/// Users shouldn't override this.
		/// </summary>
		/// <returns>cloned</returns>
		public object Clone	()
		{
			return new GraphPreviewPreferenceSetup(this);
		}

		void IGraphPreviewPreferenceSetup.Reset()
		{
			// Only the user-visible values are reset; plotDashStyles and lineDashStyles keep their
			// current instances.
			MakeDefaultSettings(this);
		}

		private static void MakeDefaultSettings(GraphPreviewPreferenceSetup setup)
		{
			setup.title = string.Empty;
			setup.xAxisTitle = string.Empty;
			// This assigns by index, so yAxesTitle must already hold 8 entries; the ArrayList
			// indexer throws ArgumentOutOfRangeException otherwise.
			for (int i=0; i<8; i++)
			{
				setup.yAxesTitle[i] = string.Empty;
				setup.yPlotDashStyles[i] = B1500.Analysis.Methods.ServiceInterface.DashStyle.Solid;
			}
			setup.line1DashStyle = B1500.Analysis.Methods.ServiceInterface.DashStyle.Solid;
			setup.line2DashStyle = B1500.Analysis.Methods.ServiceInterface.DashStyle.Solid;
		}

		void IGraphPreviewPreferenceSetup.SetValues(IGraphPreviewPreferenceSetup org)
		{
			Throw.ForNull(org);
			// string.Copy throws if org returns a null title.
			this.title = string.Copy(org.Title);
			this.xAxisTitle = string.Copy(org.XAxisTitle);
			for (int i=0; i<8; i++)
			{
				this.yAxesTitle[i] = string.Copy(org.YAxesTitle[i]);
				this.yPlotDashStyles[i] = org.YPlotDashStyles[i];
			}
			// These assign straight to the fields and skip the lookup in lineDashStyles that the
			// public setters perform.
			this.line1DashStyle = org.Line1DashStyle;
			this.line2DashStyle = org.Line2DashStyle;
		}
		
		
		/// <summary>
		/// Gets or sets title.
		/// </summary>
		/// <value>title.</value>
		[XmlIgnore]
		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				// Null becomes empty, so the string.Copy calls in the copy constructor and
				// SetValues never get a null title from this instance.
				this.title = (value == null) ? string.Empty : value;
			}
		}

		/// <summary>
		/// Gets or sets the x axis title.
		/// </summary>
		/// <value>The x axis title.</value>
		[XmlIgnore]
		public string XAxisTitle
		{
			get
			{
				return this.xAxisTitle;
			}
			set
			{
				this.xAxisTitle = (value == null) ? string.Empty : value;
			}
		}

		/// <summary>
		/// Gets the y axes titles.
		/// </summary>
		/// <value>The y axes titles.</value>
		[XmlIgnore]
		public IStringCollection YAxesTitle
		{
			get
			{
				return this.yAxesTitle;
			}
		}
		
		/// <summary>
		/// Gets the y plot dash styles.
		/// </summary>
		/// <value>The y plot dash styles.</value>
		[XmlIgnore]
		public IDashStyleCollection YPlotDashStyles
		{
			get
			{
				return this.yPlotDashStyles;
			}
		}

		/// <summary>
		/// Gets or sets the line1 dash style.
		/// </summary>
		/// <value>The dash style line1.</value>
		[XmlIgnore]
		public DashStyle Line1DashStyle
		{
			get
			{
				// Returns a clone, so changes a caller makes to the result never reach the stored
				// style.
				return (DashStyle)((DescriptorBase)this.line1DashStyle).Clone();
			}
			set
			{
				// Only styles found in lineDashStyles are accepted, and the list's own instance is
				// stored rather than the caller's. A style that is not found is ignored without an
				// error.
				int index = this.lineDashStyles.IndexOf(value);
				if (0 <= index)
				{ 
					this.line1DashStyle = this.lineDashStyles[index];
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the line2 dash style.
		/// </summary>
		/// <value>The dash style line2.</value>
		[XmlIgnore]
		public DashStyle Line2DashStyle
		{
			get
			{
				return (DashStyle)((DescriptorBase)this.line2DashStyle).Clone();
			}
			set
			{
				int index = this.lineDashStyles.IndexOf(value);
				if (0 <= index)
				{ 
					this.line2DashStyle = this.lineDashStyles[index];
				}
			}
		}
	}
}
