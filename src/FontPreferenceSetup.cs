using System;
using System.Drawing;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Preference setting of specific fonts: Family and Sizes.
	/// </summary>
	[XmlRoot("FontPreferenceSetup", Namespace="Agilent.B1500.Analysis.Methods")]
	public class FontPreferenceSetup: AutoMarshalByRefObject, IFontPreferenceSetup, System.ICloneable
	{
		private const string defaultFontName = "Tahoma";
		/// <summary>
		/// Default font size constant.
		/// The constant does not use SystemFonts.DefaultFont.Size on purpose; 
		/// font sizes i.e. annotations, etc, should be same 
		/// irrelevant to screen resolutions and control properties like DpiScaleX.
		/// More practically, font sizes that do not conform to the current screen resolutions may cause
		/// unexpected visual effects on LWUI control sizeing; both annotation font and scale font.
		/// </summary>
		private const float defaultFontSize = 7F;
		/// <summary>
		/// Family name of font the L-Watch will use to draw lettering in all Plot windows.
		/// </summary>
		private string fontName;

		private static readonly RelativeTextSize defaultRelativeSize = RelativeTextSize.Medium;
		/// <summary>
		/// Relative text font size in the point-unit set in the Preference dialog box.
		/// (e.g., if Size = 12 and RelativeSize = "MUCH_LARGER", then the text string is drawn at 12 + 4 = 16 point size font
		///  without being affected to plot size i.e. any zooming operation by mouse gestures.
		/// </summary>
		private RelativeTextSize relativeSize;

		/// <summary>
		/// Base font size and range levels.
		/// </summary>
		private float size, minSize, maxSize;

		/// <summary>
		/// Constructor.
		/// </summary>
		public FontPreferenceSetup()
			:base()
		{
			fontName = defaultFontName;
			relativeSize = defaultRelativeSize;
			size = FontPreferenceSetup.defaultFontSize;
			// Min and max start equal to the base size, so the allowed range is the single value 7
			// until MinSize or MaxSize is set.
			minSize = maxSize = FontPreferenceSetup.defaultFontSize;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		protected FontPreferenceSetup( FontPreferenceSetup org )
			:base()
		{
			fontName = org.fontName;
			relativeSize = org.relativeSize;
			size = org.size;
			minSize = org.minSize;
			maxSize = org.maxSize;
		}

		public object Clone()
		{
			// Clone copies all five fields, including MinSize and MaxSize, which neither XML nor
			// Pack carry.
			return new FontPreferenceSetup(this);
		}

		/// <summary>
		/// Returns the memento instance to save/restore the current states.
		/// </summary>
		/// <returns></returns>
		public Memento Memorize()
		{
			return new Memento( this );
		}

		public void Reset()
		{
			fontName = defaultFontName;
			relativeSize = defaultRelativeSize;
			size = FontPreferenceSetup.defaultFontSize;
			minSize = maxSize = FontPreferenceSetup.defaultFontSize;
		}

		/// <summary>
		/// The interface property and the public FontName share one field; only the public one is
		/// written to XML.
		/// </summary>
		[XmlIgnore]
		string IFontPreferenceSetup.FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
			}
		}

		[XmlElement]
		public string FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
			}
		}

		[XmlIgnore]
		RelativeTextSize IFontPreferenceSetup.RelativeSize
		{
			get
			{
				return this.relativeSize;
			}
			set
			{
				this.relativeSize = value;
			}
		}

		[XmlIgnore]
		public RelativeTextSize RelativeSize
		{
			get
			{
				return this.relativeSize;
			}
			set
			{
				this.relativeSize = value;
			}
		}

		/// <summary>
		/// I/O of sizeName
		/// </summary>
		[XmlElement("RelativeSize")]
		public string RelativeSizeIO
		{
			get
			{
				// Stored in XML as the ToString form and read back through FromSizeName.
				return this.relativeSize.ToString();
			}
			set
			{
				// An unrecognized name does not abort XML loading; it falls back to
				// RelativeTextSize.Empty, not to the Medium default.
				try
				{
					this.relativeSize = RelativeTextSize.FromSizeName( value );
				}
				catch (ArgumentException)
				{
					this.relativeSize = RelativeTextSize.Empty;
				}
			}
		}

		[XmlIgnore]
		float IFontPreferenceSetup.Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

		[XmlElement]
		public float Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

		/// <summary>
		/// MinSize and MaxSize are neither serialized to XML nor packed, so an instance loaded from
		/// XML has both at the 7-point default.
		/// </summary>
		[XmlIgnore]
		public float MinSize
		{
			get
			{
				return this.minSize;
			}
			set
			{
				this.minSize = value;
			}
		}

		[XmlIgnore]
		public float MaxSize
		{
			get
			{
				return this.maxSize;
			}
			set
			{
				this.maxSize = value;
			}
		}

		/// <summary>
		/// Memento for both save and restore operations.
		/// </summary>
		public class Memento
		{
			private string fontName;
			private RelativeTextSize relativeSize;
			private float size, minSize, maxSize;

			public Memento( FontPreferenceSetup target )
			{
				this.fontName = target.fontName;
				this.relativeSize = target.relativeSize;
				this.size = target.size;
				this.minSize = target.minSize;
				this.maxSize = target.maxSize;
			}

			public void Restore( FontPreferenceSetup target )
			{
				target.fontName = this.fontName;
				target.relativeSize = this.relativeSize;
				target.size = this.size;
				target.minSize = this.minSize;
				target.maxSize = this.maxSize;
			}

			/// <summary>
			/// float.Equals treats NaN as equal to NaN, so mementos holding NaN sizes still compare
			/// equal. This memento's fontName must be non-null.
			/// </summary>
			public override bool Equals( object obj )
			{
				Memento m = obj as Memento;
				if ( m == null )
				{
					return false;
				}
				else
				{
					return 
						this.fontName.Equals( m.fontName ) &&
						this.relativeSize.Equals( m.relativeSize ) &&
						this.size.Equals( m.size ) &&
						this.minSize.Equals( m.minSize ) &&
						this.maxSize.Equals( m.maxSize );
				}
			}

			/// <summary>
			/// Combines the same five fields that Equals compares, so equal mementos hash equally.
			/// </summary>
			public override int GetHashCode()
			{
				return 
					this.fontName.GetHashCode() ^
					this.relativeSize.GetHashCode() ^
					this.size.GetHashCode() ^
					this.minSize.GetHashCode() ^
					this.maxSize.GetHashCode();
			}
		}

		#region Transport
		/// <summary>
		/// Serialize/Deserialize using IParameterBox interface
		/// with flat state (without disambiguator identifier; all IParameter object has index value 0).
		/// </summary>
		/// <param name="package">package box as the destination</param>
		public void Pack( IParameterPack package, AnalysisSuiteTransportTraits.IFontPreference traits )
		{
			// Index 0 is the flat layout used when the package holds a single font preference.
			this.Pack( package, traits, 0 );
		}

		public void Pack( IParameterPack package, AnalysisSuiteTransportTraits.IFontPreference traits, int index )
		{
			// Only the name, relative size and size are sent; the receiver's minSize and maxSize
			// stay as they were.
			Throw.ForNull( package );
			package.AddParameter( traits.FontName, index, this.fontName );
			package.AddParameter( traits.RelativeSize, index, this.relativeSize.ToString() );
			package.AddParameter( traits.Size, index, this.size );
		}

		/// <summary>
		/// Unserialize/Deserialize using IParameterBox interface,
		/// with flat state (without disambiguator identifier; all IParameter object has index value 0).		
		/// </summary>
		/// <param name="package">package box as the source</param>
		public void Unpack( IParameterPack package, AnalysisSuiteTransportTraits.IFontPreference traits )
		{
			this.Unpack( package, traits, 0 );
		}

		public void Unpack( IParameterPack package, AnalysisSuiteTransportTraits.IFontPreference traits, int index )
		{
			Throw.ForNull( package );
			Parameter p;
			p = package.Parameters[ traits.FontName, index ];
			if ( p != null )
			{
				// If GetValue leaves s unchanged, the default font name is stored.
				string s = FontPreferenceSetup.defaultFontName;
				p.GetValue( ref s );
				this.fontName = s;
			}
			p = package.Parameters[ traits.RelativeSize, index ];
			if ( p != null )
			{
				string s = string.Empty;
				p.GetValue( ref s );
				// This call is not wrapped in a catch the way RelativeSizeIO is, so an exception
				// from FromSizeName reaches the caller after fontName has already been updated.
				this.relativeSize = RelativeTextSize.FromSizeName( s );
			}
			p = package.Parameters[ traits.Size, index ];
			if ( p != null )
			{
				// Read as double and narrowed to float; the 7F default passes through as 7.0.
				double d = FontPreferenceSetup.defaultFontSize;
				p.GetValue( ref d );
				this.size = (float) d;
			}
		}
		#endregion // Transport

	}
}
