// Stand-in for the maker's Agilent.B1500.DataModels assembly: an ordered set of datum descriptors.
using System.Collections.Generic;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// Datum descriptors in the order they were added; looked up by name (-1 when absent).
	/// </summary>
	public class DatumDescriptorSet : IDatumDescriptorSet
	{
		private readonly List<DatumDescriptor> items = new List<DatumDescriptor>();

		public int Count
		{
			get { return this.items.Count; }
		}

		public IDatumDescriptor this[int index]
		{
			get { return this.items[index]; }
		}

		public void Add(DatumDescriptor descriptor)
		{
			this.items.Add(descriptor);
		}

		public int IndexOf(IDatumDescriptor descriptor)
		{
			if (descriptor == null)
			{
				return -1;
			}
			for (int i = 0; i < this.items.Count; i++)
			{
				if (string.Equals(this.items[i].Name, descriptor.Name))
				{
					return i;
				}
			}
			return -1;
		}

		public bool Contains(IDatumDescriptor descriptor)
		{
			return this.IndexOf(descriptor) >= 0;
		}
	}
}
