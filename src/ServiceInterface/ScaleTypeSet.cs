using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The scales an axis can take. The indexer, Find, Linear and CommonLog give the shared instances.
	/// </summary>
	public class ScaleTypeSet
	{
		public static readonly ScaleDescriptorBase Linear = new LinearScaleDescriptor();
		public static readonly ScaleDescriptorBase CommonLog = new CommonLogScaleDescriptor();

		private static readonly ScaleDescriptorBase[] items = { Linear, CommonLog };

		public ScaleTypeSet()
		{
		}

		/// <summary>
		/// Gets the scale at the index.
		/// </summary>
		public ScaleDescriptorBase this[int index]
		{
			get { return items[index]; }
		}

		/// <summary>
		/// Returns true if the set holds a scale equal to the descriptor.
		/// </summary>
		public bool Contains(IDescriptor descriptor)
		{
			return this.IndexOf(descriptor as ScaleDescriptorBase) >= 0;
		}

		/// <summary>
		/// Returns the index of the scale equal to the given one, or -1.
		/// </summary>
		public int IndexOf(ScaleDescriptorBase scale)
		{
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].Equals(scale))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the scale of that name, or null.
		/// </summary>
		public static ScaleDescriptorBase Find(string name)
		{
			foreach (ScaleDescriptorBase item in items)
			{
				if (item.Name == name)
				{
					return item;
				}
			}
			return null;
		}
	}
}
