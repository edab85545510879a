// Stand-in for the maker's Agilent.B1500.DataModels assembly: the description of a datum.
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A datum: name, description, physical unit and natural range. Equal to any datum descriptor
	/// of the same name. XML-serializable (the unit travels as UnitString).
	/// </summary>
	public class DatumDescriptor : IDatumDescriptor, ICloneable
	{
		private string name;
		private string description;
		private PhysicalUnit unit;
		private QualifiedDoubleRange range;

		public DatumDescriptor()
			: this(string.Empty)
		{
		}

		public DatumDescriptor(string name)
			: this(name, string.Empty, PhysicalUnit.None, new QualifiedDoubleRange())
		{
		}

		public DatumDescriptor(string name, string description, PhysicalUnit unit, QualifiedDoubleRange range)
		{
			this.name = name;
			this.description = description;
			this.unit = unit != null ? unit : PhysicalUnit.None;
			this.range = range != null ? (QualifiedDoubleRange)range.Clone() : new QualifiedDoubleRange();
		}

		public DatumDescriptor(IDatumDescriptor source)
		{
			DatumDescriptor other = source as DatumDescriptor;
			this.name = source.Name;
			this.description = other != null ? other.description : string.Empty;
			this.unit = source.Unit != null ? source.Unit : PhysicalUnit.None;
			this.range = source.Range != null
				? new QualifiedDoubleRange(source.Range.MinValue, source.Range.MaxValue)
				: new QualifiedDoubleRange();
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		[XmlIgnore]
		public PhysicalUnit Unit
		{
			get { return this.unit; }
		}

		/// <summary>
		/// The unit as text; setting it parses the text.
		/// </summary>
		public string UnitString
		{
			get { return this.unit.ToString(); }
			set { this.unit = PhysicalUnit.Parse(value); }
		}

		public QualifiedDoubleRange Range
		{
			get { return this.range; }
			set { this.range = value != null ? value : new QualifiedDoubleRange(); }
		}

		IQualifiedDoubleRange IDatumDescriptor.Range
		{
			get { return this.range; }
		}

		[XmlIgnore]
		public QualifiedDoubleRange RangeClone
		{
			get { return (QualifiedDoubleRange)this.range.Clone(); }
		}

		public DatumDescriptor Clone()
		{
			return new DatumDescriptor(this);
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		public override bool Equals(object obj)
		{
			IDatumDescriptor other = obj as IDatumDescriptor;
			return other != null && string.Equals(this.name, other.Name);
		}

		public override int GetHashCode()
		{
			return this.name != null ? this.name.GetHashCode() : 0;
		}
	}
}
