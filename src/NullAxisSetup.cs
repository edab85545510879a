/*
 * Provides an AxisSetup whose descriptor has an empty name and unit, PhysicalUnit.None, and a
 * range whose two ends are one value with an invalid qualifier. It is paired with a NullNormalizer
 * built with 1.0.
 */
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	[XmlRoot("NullAxisSetup", Namespace="Agilent.B1500.Analysis.Methods")]
	public class NullAxisSetup : AxisSetup
	{
		private INormalizer normalizer;

		public NullAxisSetup()
			: base(CreateDatumDescriptor())
		{
			this.normalizer = new B1500.Analysis.Methods.ServiceInterface.NullNormalizer(1.0);
		}

		[XmlIgnore]
		public override INormalizer Normalizer
		{
			get
			{
				return this.normalizer;
			}
		}
		
		/// <summary>
		/// Must be static because it runs inside the base constructor call, before the instance
		/// exists.
		/// </summary>
		private static DatumDescriptor CreateDatumDescriptor()
		{
			QualifiedDouble target = new QualifiedDouble(0.0, 1, 0.0, new InvalidValidityQualifier());
			QualifiedDoubleRange range = new QualifiedDoubleRange(target, target); 
			return new DatumDescriptor(string.Empty, 
				string.Empty,
				PhysicalUnit.None,
				range);
		}
	}
}
