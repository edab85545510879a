using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Transport;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Provides the functionality to point to a particular point.
	/// </summary>
	[XmlRoot("Pointer", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class Pointer : AutoMarshalByRefObject, IPointer, ICloneable
	{
		#region Memento
		/// <summary>
		/// The memento of the Pointer.
		/// </summary>
		public class Memento
		{
			#region Private Fields
			/// <summary>
			/// The lookup and index delegates are not captured. Two pointers with different
			/// delegates but the same state therefore produce equal mementos.
			/// </summary>
			private double dataIndex;
			private PointerShape shape;
			private string label;
			private PointDescription.Memento description;
			#endregion

			#region constructor and Memorize
			/// <summary>
			/// Initializes a new instance of the <see cref="Memento"/> class.
			/// </summary>
			/// <param name="target">The target.</param>
			public Memento(Pointer target)
			{
				this.dataIndex = target.dataIndex;
				this.shape = target.shape;
				this.label = target.label;
				this.description = target.description.Memorize();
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
				// Requires a non-null label on both mementos. Equals and GetHashCode call methods
				// on it directly.
				return
					(this.dataIndex.Equals(another.dataIndex)) &&
					(this.shape.Equals(another.shape)) &&
					(this.label.Equals(another.label)) &&
					(this.description.Equals(another.description));
			}

			/// <summary>
			/// Serves as a hash function for a particular type.
			/// </summary>
			/// <returns>
			/// A hash code for the current <see cref="T:System.Object"/>.
			/// </returns>
			public override int GetHashCode()
			{
				// The XOR hash agrees with Equals because it combines exactly the four fields that
				// Equals compares.
				return this.dataIndex.GetHashCode() ^ this.shape.GetHashCode() ^ this.label.GetHashCode() ^ this.description.GetHashCode();
			}
			#endregion
		}
		#endregion

		#region Private Fields
		private double dataIndex;
		private PointerShape shape;
		private string label;
		private PointDescription description;
		private DataLookingUpMethod lookUpData;
		private IndexSettingMethod setIndex;
		#endregion

		#region constructors and Clone
		/// <summary>
		/// Initializes a new instance of the <see cref="Pointer"/> class.
		/// </summary>
		public Pointer()
		{
			// Starts at -1, the same value Unpack starts from before reading the index parameter.
			this.dataIndex = -1;
			this.shape = PointerShape.FilledCircle;
			this.label = string.Empty;
			this.description = new PointDescription();
			// Both delegates default to Fallback, and the setters below replace null with
			// Fallback. GetData and MoveOffset therefore always have a target.
			this.lookUpData = new DataLookingUpMethod(Pointer.Fallback);
			this.setIndex = new IndexSettingMethod(Pointer.Fallback);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Pointer"/>.
		/// </summary>
		/// <param name="org">The original.</param>
		protected Pointer(Pointer org)
		{
			this.dataIndex = org.dataIndex;
			this.shape = org.shape;
			this.label = org.label;
			this.description = (PointDescription)org.description.Clone();
			// The description is cloned but the delegates are shared, so a clone looks up data and
			// moves exactly like its source until a setter replaces them.
			this.lookUpData = org.lookUpData;
			this.setIndex = org.setIndex;
		}

		/// <summary>
		/// Returns a duplicate of this instance.
		/// </summary>
		/// <returns>
		/// The clone of this instance.
		/// </returns>
		public object Clone()
		{
			return new Pointer(this);
		}
		#endregion

		public delegate void DataLookingUpMethod(Pointer pointer, out IQualifiedDouble x, out IQualifiedDouble y);
		public delegate void IndexSettingMethod(Pointer pointer, double offsetIndex);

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

		#region Public Methods
		/// <summary>
		/// Sets the data looking up method.
		/// </summary>
		/// <param name="method">The method.</param>
		public void SetDataLookingUpMethod(DataLookingUpMethod method)
		{
			if (method == null)
			{
				method = new DataLookingUpMethod(Pointer.Fallback);
			}
			this.lookUpData = method;
		}

		/// <summary>
		/// Sets the index setting method.
		/// </summary>
		/// <param name="method">The method.</param>
		public void SetIndexSettingMethod(IndexSettingMethod method)
		{
			if (method == null)
			{
				method = new IndexSettingMethod(Pointer.Fallback);
			}
			this.setIndex = method;
		}
		#endregion

		#region IPointer Members

		void IPointer.GetData(out IQualifiedDouble x, out IQualifiedDouble y)
		{
			// The pointer passes itself in, so one delegate instance can serve many pointers.
			this.lookUpData(this, out x, out y);
		}
		void IPointer.MoveOffset(double offsetIndex)
		{
			this.setIndex(this, offsetIndex);
		}

		/// <summary>
		/// Gets or sets the position in data index.
		/// </summary>
		[XmlElement]
		public double Index
		{
			get { return this.dataIndex; }
			set { this.dataIndex = value; }
		}

		/// <summary>
		/// Gets or sets the shape of the pointer.
		/// </summary>
		[XmlIgnore]
		PointerShape IPointer.Shape
		{
			get { return this.shape; }
			set { this.shape = value; }
		}
		/// <summary>
		/// Gets or sets the shape of the pointer.
		/// </summary>
		[XmlIgnore]
		public PointerShape Shape
		{
			get { return this.shape; }
			set { this.shape = value; }
		}
		/// <summary>
		/// Gets or sets the shape of the pointer.
		/// </summary>
		[XmlElement]
		public string ShapeIO
		{
			get { return this.shape.ToString(); }
			set
			{
				try
				{
					// An unknown name read from XML falls back to FilledCircle. Unpack does not
					// catch this and lets the ArgumentException through.
					this.shape = PointerShape.FromShapeName(value);
				}
				catch (ArgumentException)
				{
					this.shape = PointerShape.FilledCircle;
				}
			}
		}

		/// <summary>
		/// Gets or sets the label string.
		/// </summary>
		[XmlIgnore]
		string IPointer.Label
		{
			get { return this.label; }
			set { this.label = value; }
		}
		/// <summary>
		/// Gets or sets the label string.
		/// </summary>
		[XmlElement]
		public string Label
		{
			get { return this.label; }
			set { this.label = value; }
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		[XmlIgnore]
		IPointDescription IPointer.Description
		{
			get { return this.description; }
		}
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		[XmlElement]
		public PointDescription Description
		{
			// The getter returns a copy, so edits to it do not reach this pointer until they are
			// assigned back. The setter also copies, and a null value throws.
			get { return (PointDescription)this.description.Clone(); }
			set { this.description = (PointDescription)value.Clone(); }
		}
		#endregion

		/// <summary>
		/// Sets this instance's current to an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="traits">The traits.</param>
		/// <param name="index">The index.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPointPointer traits, int index)
		{
			Throw.ForNull(package);
			package.AddParameter(traits.Index, index, this.dataIndex);
			package.AddParameter(traits.Shape, index, this.shape.ToString());
			package.AddParameter(traits.Label, index, this.label);
			this.description.Pack(package, traits.Description, index);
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
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPointPointer traits, int index)
		{
			Throw.ForNull(package);
			Parameter index_ = package.Parameters[traits.Index, index];
			if (index_ != null)
			{
				double i = -1.0;
				index_.GetValue(ref i);
				this.dataIndex = i;
			}

			Parameter shape = package.Parameters[traits.Shape, index];
			if (shape != null)
			{
				string s = string.Empty;
				shape.GetValue(ref s);
				this.shape = PointerShape.FromShapeName(s);
			}

			Parameter label = package.Parameters[traits.Label, index];
			if (label != null)
			{
				string l = string.Empty;
				label.GetValue(ref l);
				this.label = l;
			}

			// The description is always unpacked, even when the index, shape and label parameters
			// are all absent.
			this.description.Unpack(package, traits.Description, index);
		}

		private static void Fallback(Pointer pointer, out IQualifiedDouble x, out IQualifiedDouble y)
		{
			// Without a lookup method, both coordinates report NaN.
			x = new QualifiedDouble(double.NaN);
			y = new QualifiedDouble(double.NaN);
		}

		/// <summary>
		/// Without an index method, MoveOffset has no effect.
		/// </summary>
		private static void Fallback(Pointer pointer, double offsetIndex)
		{
			// nothing to do
		}

	}
}
