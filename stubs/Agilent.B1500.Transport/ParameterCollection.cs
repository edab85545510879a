// Stand-in for the maker's Agilent.B1500.Transport assembly: the flat store of a setup's parameters.
using System.Collections.Generic;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Parameters in the order they were first added, one per (name, index): adding an existing
	/// (name, index) replaces its value in place. The indexers return null when there is no match.
	/// </summary>
	public class ParameterCollection
	{
		private readonly List<Parameter> items = new List<Parameter>();

		/// <summary>
		/// The parameter of that name at index 0, or else the first one of that name.
		/// </summary>
		public Parameter this[string name]
		{
			get
			{
				Parameter first = null;
				foreach (Parameter item in this.items)
				{
					if (item.Name == name)
					{
						if (item.Index == 0)
						{
							return item;
						}
						if (first == null)
						{
							first = item;
						}
					}
				}
				return first;
			}
		}

		public Parameter this[string name, int index]
		{
			get
			{
				foreach (Parameter item in this.items)
				{
					if (item.Name == name && item.Index == index)
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The parameter at that position of the collection.
		/// </summary>
		public Parameter this[int position]
		{
			get { return position >= 0 && position < this.items.Count ? this.items[position] : null; }
		}

		/// <summary>
		/// The positions (not the indices) of all parameters of that name, in order; never null.
		/// </summary>
		public int[] IndicesOf(string name)
		{
			List<int> positions = new List<int>();
			for (int i = 0; i < this.items.Count; i++)
			{
				if (this.items[i].Name == name)
				{
					positions.Add(i);
				}
			}
			return positions.ToArray();
		}

		internal void Set(string name, int index, object value)
		{
			Parameter existing = this[name, index];
			if (existing != null)
			{
				existing.Value = value;
			}
			else
			{
				this.items.Add(new Parameter(name, index, value));
			}
		}
	}
}
