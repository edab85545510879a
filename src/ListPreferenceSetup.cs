using System.Drawing;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using ICloneable = System.ICloneable;

namespace Agilent.B1500.Analysis.Methods
{
	/// <remarks>
	/// Although this class is exposed as a public class and has a public default ctor, it is intended to be used only the product modules in headless.
	/// So the public ctor is used only when it is needed to instantiate this object in the product modules by the reflection mechanism.
	/// You never have to instantiate this class directly in product modules and let users instantiate it.
	/// To use this class, you should instantiate from ISystemConfigurator interface.
	/// </remarks>
	[XmlRoot("ListPreferenceSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class ListPreferenceSetup: AutoMarshalByRefObject, IListPreferenceSetup, ICloneable
	{
		/// <summary>
		/// Gets or sets whether to show/hide the data validness.
		/// </summary>
		public bool DataStatusVisible
		{
			get
			{
				return this.dataStatusVisible;
			}
			set
			{
				dataStatusVisible = value;
			}
		}
		private bool dataStatusVisible;

		/// <summary>
		/// Gets or sets unit display style.
		/// </summary>
		public ListDisplayUnitDisplayStyle UnitDisplayStyle
		{
			get
			{
				return this.unitDisplayStyle;
			}
			set
			{
				unitDisplayStyle = value;
			}
		}
		private ListDisplayUnitDisplayStyle unitDisplayStyle;

		/// <summary>
		/// Gets or sets number display format.
		/// </summary>
		public NumberDisplayFormat NumberFormat
		{
			get
			{
				return this.numberFormat;
			}
			set
			{
				numberFormat = value;
			}
		}
		private NumberDisplayFormat numberFormat;

		/// <summary>
		///  Gets or sets display position.
		/// </summary>
		public ListDisplayPosition DisplayPosition
		{
			get
			{
				return this.displayPosition;
			}
			set
			{
				displayPosition = value;
			}
		}
		private ListDisplayPosition displayPosition;

		/// <summary>
		/// Gets or sets display size at the bottom.
		/// </summary>
		public System.Drawing.Size DisplaySizeAtBottom
		{
			get
			{
				return this.displaySizeAtBottom;
			}
			set
			{
				displaySizeAtBottom = value;
			}
		}
		private System.Drawing.Size displaySizeAtBottom;

		/// <summary>
		/// Gets or sets display size at the right side.
		/// </summary>
		public System.Drawing.Size DisplaySizeAtRight
		{
			get
			{
				return this.displaySizeAtRight;
			}
			set
			{
				displaySizeAtRight = value;
			}
		}
		private System.Drawing.Size displaySizeAtRight;

		/// <summary>
		/// Create a new instance.
		/// </summary>
		public ListPreferenceSetup()
		{
			// These defaults must stay identical to the ones in Reset, or a new instance and a
			// reset one will differ. Both sizes start as Size.Empty, which is 0 by 0.
			dataStatusVisible = true;
			unitDisplayStyle = ListDisplayUnitDisplayStyle.DisplayedInBrackets ;
			numberFormat = NumberDisplayFormat.Exponential ;
			displayPosition = ListDisplayPosition.AtRight;
			displaySizeAtBottom = System.Drawing.Size.Empty;
			displaySizeAtRight = System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		private ListPreferenceSetup(ListPreferenceSetup x)
		{
			// A field-by-field copy. A field added to this class must also be added here, in
			// SetValues and in Reset.
			dataStatusVisible = x.dataStatusVisible;
			unitDisplayStyle = x.unitDisplayStyle;
			numberFormat = x.numberFormat;
			displayPosition = x.displayPosition;
			displaySizeAtBottom = x.displaySizeAtBottom;
			displaySizeAtRight = x.displaySizeAtRight;
		}

		/// <summary>
		/// Fulfill ICloneable interface
		/// </summary>
		/// <returns>cloned object</returns>
		public object Clone()
		{
			// Returns a separate instance. Later setter calls on either object do not reach the
			// other.
			return new ListPreferenceSetup(this);
		}

		/// <summary>
		/// Implements IListPreferenceSetup.Reset
		/// </summary>
		public void Reset()
		{
			dataStatusVisible = true;
			unitDisplayStyle = ListDisplayUnitDisplayStyle.DisplayedInBrackets ;
			numberFormat = NumberDisplayFormat.Exponential ;
			displayPosition = ListDisplayPosition.AtRight;
			displaySizeAtBottom = System.Drawing.Size.Empty;
			displaySizeAtRight = System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Implements IListPreferenceSetup.SetValues
		/// </summary>
		/// <param name="x">source to copy from</param>
		public void SetValues(IListPreferenceSetup x)
		{
			// The source is read through the interface, so any IListPreferenceSetup implementation
			// can be copied. A null source throws before any field changes. Fields are then copied
			// one at a time, so a getter that throws leaves this instance partly overwritten.
			dataStatusVisible = x.DataStatusVisible;
			unitDisplayStyle = x.UnitDisplayStyle;
			numberFormat = x.NumberFormat;
			displayPosition = x.DisplayPosition;
			displaySizeAtBottom = x.DisplaySizeAtBottom;
			displaySizeAtRight = x.DisplaySizeAtRight;
		}
	}
}
