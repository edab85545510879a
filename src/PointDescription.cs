using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Provides the functionality to describe the X and Y of a point.
	/// </summary>
	[XmlRoot("PointDescription", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class PointDescription : AutoMarshalByRefObject, IPointDescription, ICloneable
	{
		#region Memento
		/// <summary>
		/// The memento of the PointDescription.
		/// </summary>
		public class Memento
		{
			#region Private Fields
			/// <summary>
			/// visible is not captured, so a change in visibility alone does not make mementos
			/// unequal.
			/// </summary>
			private double realX;
			private double realY;
			#endregion

			#region constructor and Memorize
			/// <summary>
			/// Initializes a new instance of the <see cref="Memento"/> class.
			/// </summary>
			/// <param name="target">The target.</param>
			public Memento(PointDescription target)
			{
				this.realX = target.realX;
				this.realY = target.realY;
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
				// double.Equals treats NaN as equal to NaN, unlike ==, so two NaN positions still
				// compare equal.
				return (this.realX.Equals(another.realX)) && (this.realY.Equals(another.realY));
			}

			/// <summary>
			/// Serves as a hash function for a particular type.
			/// </summary>
			/// <returns>
			/// A hash code for the current <see cref="T:System.Object"/>.
			/// </returns>
			public override int GetHashCode()
			{
				// The hash combines the same two values that Equals compares.
				return this.realX.GetHashCode() ^ this.realY.GetHashCode();
			}
			#endregion
		}
		#endregion

		#region Private Fields
		private double realX;
		private double realY;
		/// <summary>
		/// visible is XmlIgnore and never packed. It survives only in memory and through Clone.
		/// </summary>
		private bool visible;
		#endregion

		#region constructors and Clone
		/// <summary>
		/// Initializes a new instance of the <see cref="PointDescription"/> class.
		/// </summary>
		public PointDescription()
		{
			this.realX = 0;
			this.realY = 0;
			this.visible = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PointDescription"/> class.
		/// </summary>
		/// <param name="org">The original.</param>
		protected PointDescription(PointDescription org)
		{
			this.realX = org.realX;
			this.realY = org.realY;
			this.visible = org.visible;
		}

		/// <summary>
		/// 本インスタンスの複製を返す
		/// </summary>
		/// <returns>このインスタンスのクローン</returns>
		public object Clone()
		{
			return new PointDescription(this);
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

		#region IPointDescription Members
		/// <summary>
		/// Gets or sets the position in real value.
		/// </summary>
		[XmlIgnore]
		double IPointDescription.RealX
		{
			// The explicit interface members and the public ones share the same fields.
			get { return this.realX; }
			set
			{
				this.realX = value;
			}
		}
		/// <summary>
		/// Gets or sets the position in real value.
		/// </summary>
		[XmlElement]
		public double RealX
		{
			get { return this.realX; }
			set
			{
				this.realX = value;
			}
		}
		/// <summary>
		/// Gets or sets the position in real value.
		/// </summary>
		[XmlIgnore]
		double IPointDescription.RealY
		{
			get { return this.realY; }
			set
			{
				this.realY = value;
			}
		}
		/// <summary>
		/// Gets or sets the position in real value.
		/// </summary>
		[XmlElement]
		public double RealY
		{
			get { return this.realY; }
			set
			{
				this.realY = value;
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a value indicating whether this <see cref="PointDescription"/> is visible.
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
		#endregion

		#region Public Methods

		/// <summary>
		/// Sets this instance's current to an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="index">The index.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		/// <param name="traits">The traits.</param>
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPointDescription traits, int index)
		{
			// Only X and Y are packed, at the given index. Visibility is not sent.
			Throw.ForNull(package);
			package.AddParameter(traits.X, index, this.realX);
			package.AddParameter(traits.Y, index, this.realY);
		}

		/// <summary>
		/// Gets this instance's current from an package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="index">The index.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="package"/> is an <see langword="null"/> reference.
		/// </exception>
		/// <param name="traits">The traits.</param>
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPointDescription traits, int index)
		{
			Throw.ForNull(package);
			// A missing parameter leaves that coordinate unchanged.
			Parameter rx = package.Parameters[traits.X, index];
			if (rx != null)
			{
				double x = 0.0;
				rx.GetValue(ref x);
				this.realX = x;
			}
			Parameter ry = package.Parameters[traits.Y, index];
			if (ry != null)
			{
				double y = 0.0;
				ry.GetValue(ref y);
				this.realY = y;
			}
		}
		#endregion

	}
}
