using System;
using System.Drawing;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Provides the functionality to annotate a point.
	/// </summary>
	[XmlRoot("PointAnnotation", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class PointAnnotation : AutoMarshalByRefObject, IPointAnnotation, ICloneable
	{
		#region Memento
		/// <summary>
		/// The memento of the PointAnnotation.
		/// </summary>
		public class Memento
		{
			#region Private Fields
			/// <summary>
			/// The snapshot holds every field of the annotation, so Equals can tell whether
			/// anything changed since Memorize.
			/// </summary>
			private string text;
			private double realX;
			private double realY;
			private Color foreColor;
			private Color backColor;
			private bool framing;
			private FontPreferenceSetup.Memento font;
			#endregion

			#region constructor and Memorize
			/// <summary>
			/// Initializes a new instance of the <see cref="Memento"/> class.
			/// </summary>
			/// <param name="target">The target.</param>
			public Memento(PointAnnotation target)
			{
				this.text = target.text;
				this.realX = target.realX;
				this.realY = target.realY;
				this.foreColor = target.foreColor;
				this.backColor = target.backColor;
				this.framing = target.framing;
				// The font is captured as its own memento, so later edits to the font do not alter
				// this snapshot.
				this.font = target.font.Memorize();
			}
			#endregion

			#region Object Method Overriding
			/// <summary>
			/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
			/// </summary>
			/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
			/// <returns>
			/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
			/// </returns>
			/// <exception cref="T:System.NullReferenceException">
			/// The <paramref name="obj"/> parameter is null.
			/// </exception>
			public override bool Equals(object obj)
			{
				Memento another = obj as Memento;
				if (another == null)
				{
					return false;
				}
				// text must not be null here. Text accepts null, and a null text makes this throw
				// NullReferenceException.
				return
					(this.text.Equals(another.text)) &&
					(this.realX.Equals(another.realX)) &&
					(this.realY.Equals(another.realY)) &&
					(this.foreColor.Equals(another.foreColor)) &&
					(this.backColor.Equals(another.backColor)) &&
					(this.framing.Equals(another.framing)) &&
					(this.font.Equals(another.font));
			}

			/// <summary>
			/// Serves as a hash function for a particular type.
			/// </summary>
			/// <returns>
			/// A hash code for the current <see cref="T:System.Object"/>.
			/// </returns>
			public override int GetHashCode()
			{
				// Combining the same fields that Equals compares keeps equal mementos on equal
				// hashes.
				return
					this.text.GetHashCode() ^
					this.realX.GetHashCode() ^
					this.realY.GetHashCode() ^
					this.foreColor.GetHashCode() ^
					this.backColor.GetHashCode() ^
					this.framing.GetHashCode() ^
					this.font.GetHashCode();
			}
			#endregion
		}
		#endregion

		#region Private Fields
		private string text;
		private double realX;
		private double realY;
		private Color foreColor;
		private Color backColor;
		private bool framing;
		/// <summary>
		/// The annotation owns this font. The constructor creates it, and Clone and the Font setter
		/// store copies. Only IPointAnnotation.Font exposes the live instance.
		/// </summary>
		private FontPreferenceSetup font;
		#endregion

		#region constructors and Clone
		/// <summary>
		/// Initializes a new instance of the <see cref="PointAnnotation"/> class.
		/// </summary>
		public PointAnnotation()
		{
			this.text = string.Empty;
			this.realX = 0;
			this.realY = 0;
			// Color.Empty has ARGB 0. After an XML round trip or Unpack the color becomes
			// FromArgb(0), which is not Equal to Color.Empty, so the mementos then compare
			// unequal.
			this.foreColor = Color.Empty;
			this.backColor = Color.Empty;
			this.framing = true;
			this.font = new FontPreferenceSetup();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PointAnnotation"/>.
		/// </summary>
		/// <param name="org">The original.</param>
		protected PointAnnotation(PointAnnotation org)
		{
			this.text = org.text;
			this.realX = org.realX;
			this.realY = org.realY;
			this.foreColor = org.foreColor;
			this.backColor = org.backColor;
			this.framing = org.framing;
			// The font is cloned so the copy and the original can be edited independently.
			this.font = (FontPreferenceSetup)org.font.Clone();
		}

		/// <summary>
		/// 本インスタンスの複製を返す
		/// </summary>
		/// <returns>このインスタンスのクローン</returns>
		public object Clone()
		{
			return new PointAnnotation(this);
		}
		#endregion

		#region Memeto Methods
		/// <summary>
		/// Mementos this instance.
		/// </summary>
		/// <returns></returns>
		public Memento Memorize()
		{
			return new Memento(this);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		[XmlIgnore]
		string IPointAnnotation.Text
		{
			get { return this.text; }
			set { this.text = value; }
		}
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		[XmlElement]
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		/// <summary>
		/// Horizontal position in real value
		/// </summary>
		[XmlIgnore]
		double IPointAnnotation.RealX
		{
			get { return this.realX; }
			set { this.realX = value; }
		}
		/// <summary>
		/// Horizontal position in real value
		/// </summary>
		[XmlElement]
		public double RealX
		{
			get { return this.realX; }
			set { this.realX = value; }
		}

		/// <summary>
		/// Vertical position in real value
		/// </summary>
		[XmlIgnore]
		double IPointAnnotation.RealY
		{
			get { return this.realY; }
			set { this.realY = value; }
		}
		/// <summary>
		/// Vertical position in real value
		/// </summary>
		[XmlElement]
		public double RealY
		{
			get { return this.realY; }
			set { this.realY = value; }
		}

		/// <summary>
		/// Gets or sets the color of the fore.
		/// </summary>
		/// <value>
		/// The color of the fore.
		/// </value>
		[XmlIgnore]
		Color IPointAnnotation.ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; }
		}
		/// <summary>
		/// Gets or sets the color of the fore.
		/// </summary>
		/// <value>
		/// The color of the fore.
		/// </value>
		[XmlElement]
		public int ForeColor
		{
			// The public property carries ARGB for XML, while IPointAnnotation.ForeColor exposes
			// the Color itself.
			get { return this.foreColor.ToArgb(); }
			set { this.foreColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// Gets or sets the color of the back.
		/// </summary>
		/// <value>
		/// The color of the back.
		/// </value>
		[XmlIgnore]
		Color IPointAnnotation.BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}
		/// <summary>
		/// Gets or sets the color of the back.
		/// </summary>
		/// <value>
		/// The color of the back.
		/// </value>
		[XmlElement]
		public int BackColor
		{
			get { return this.backColor.ToArgb(); }
			set { this.backColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// 枠の有無
		/// </summary>
		[XmlIgnore]
		bool IPointAnnotation.Framing
		{
			get { return this.framing; }
			set { this.framing = value; }
		}
		/// <summary>
		/// 枠の有無
		/// </summary>
		[XmlElement]
		public bool Framing
		{
			get { return this.framing; }
			set { this.framing = value; }
		}

		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <value>
		/// The font.
		/// </value>
		[XmlIgnore]
		IFontPreferenceSetup IPointAnnotation.Font
		{
			// This returns the live font, so edits through it change this annotation. The public
			// Font property returns a copy instead.
			get { return this.font; }
		}
		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <value>
		/// The font.
		/// </value>
		[XmlElement]
		public FontPreferenceSetup Font
		{
			get { return (FontPreferenceSetup)this.font.Clone(); }
			// A null value throws NullReferenceException.
			set { this.font = (FontPreferenceSetup)value.Clone(); }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Sets this instance's current to an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		/// <param name="index">The index.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPointAnnotation traits, int index)
		{
			// Parameters are keyed by trait and index, so several annotations can share the same
			// traits in one package.
			Throw.ForNull(package);
			package.AddParameter(traits.Text, index, this.text);
			package.AddParameter(traits.X, index, this.realX);
			package.AddParameter(traits.Y, index, this.realY);
			package.AddParameter(traits.Framing, index, this.framing);
			package.AddParameter(traits.TextAppearance.ForeColor, index, this.foreColor.ToArgb());
			package.AddParameter(traits.TextAppearance.BackColor, index, this.backColor.ToArgb());
			// The font writes its own parameters under TextAppearance.Font at the same index.
			this.font.Pack(package, traits.TextAppearance.Font, index);
		}

		/// <summary>
		/// Gets this instance's current from an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		/// <param name="index">The index.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPointAnnotation traits, int index)
		{
			Throw.ForNull(package);
			// A missing parameter leaves that field unchanged.
			Parameter text = package.Parameters[traits.Text, index];
			if (text != null)
			{
				string t = string.Empty;
				text.GetValue(ref t);
				this.text = t;
			}

			Parameter realX = package.Parameters[traits.X, index];
			if (realX != null)
			{
				double x = 0.0;
				realX.GetValue(ref x);
				this.realX = x;
			}

			Parameter realY = package.Parameters[traits.Y, index];
			if (realY != null)
			{
				double y = 0.0;
				realY.GetValue(ref y);
				this.realY = y;
			}

			Parameter framing = package.Parameters[traits.Framing, index];
			if (framing != null)
			{
				bool f = true;
				framing.GetValue(ref f);
				this.framing = f;
			}

			Parameter foreColor = package.Parameters[traits.TextAppearance.ForeColor, index];
			if (foreColor != null)
			{
				// The seed is 0, the ARGB value of Color.Empty.
				int ci = Color.Empty.ToArgb();
				foreColor.GetValue(ref ci);
				this.foreColor = Color.FromArgb(ci);
			}

			Parameter backColor = package.Parameters[traits.TextAppearance.BackColor, index];
			if (backColor != null)
			{
				int ci = Color.Empty.ToArgb();
				backColor.GetValue(ref ci);
				this.backColor = Color.FromArgb(ci);
			}

			// The font is always asked to unpack. Any of its parameters that are missing are
			// handled by the font itself.
			this.font.Unpack(package, traits.TextAppearance.Font, index);
		}
		#endregion
	}
}
