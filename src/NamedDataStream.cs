/*
 * Provides a DataStream whose sink is built from a descriptor set, so callers can read those
 * descriptors and look one up by name. Empty is one sealed instance built over DataSink.Empty.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	public class NamedDataStream : DataStream, INamedDataStream
	{
		public static readonly NamedDataStream Empty;

		static NamedDataStream()
		{
			Empty = new NamedDataStream();
			Empty.Seal();
		}

		private NamedDataStream()
			: base(Agilent.B1500.Analysis.Methods.DataSink.Empty)
		{
		}
		
		public NamedDataStream(DatumDescriptorSet descriptors, int partitionSize)
			: base (new DataSink(descriptors, partitionSize))
		{
		}
		
		[XmlIgnore]
		public IDatumDescriptorSet Descriptors
		{
			get
			{
				return this.GetDataSink().Descriptors;
			}
		}

		/// <summary>
		/// Scans in order and returns the first descriptor whose name matches exactly,
		/// case-sensitive, or null if none matches. The name argument must not be null.
		/// </summary>
		internal IDatumDescriptor FindDescriptor(string name)
		{
			IDatumDescriptorSet set = this.Descriptors;
			for (int i = 0; i<set.Count ; i++)
			{
				if (name.Equals(set[i].Name))
				{
					return set[i];
				}
			}
			return null;
		}
	}
}
