using System;
using System.Collections.Generic;
using System.Text;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Supplementary information of a setup: an ordered list of text items,
	/// carried in transport as one tab-separated string.
	/// </summary>
	[Serializable]
	public class SetupInfo
	{
		private List<string> items;

		public SetupInfo()
		{
			this.items = new List<string>();
		}

		/// <summary>
		/// Gets or sets the items; tabs inside an item are not allowed.
		/// </summary>
		public List<string> Items
		{
			get { return this.items; }
			set { this.items = (value == null) ? new List<string>() : value; }
		}

		/// <summary>
		/// Returns the items separated by tabs; the empty string when there is none.
		/// </summary>
		public string ToTsv()
		{
			StringBuilder buf = new StringBuilder();
			for (int i = 0; i < this.items.Count; i++)
			{
				if (i > 0)
				{
					buf.Append('\t');
				}
				buf.Append(this.items[i]);
			}
			return buf.ToString();
		}

		/// <summary>
		/// Replaces the items with those of a string made by <see cref="ToTsv"/>.
		/// </summary>
		public void FromTsv(string tsv)
		{
			this.items = new List<string>();
			if (!string.IsNullOrEmpty(tsv))
			{
				this.items.AddRange(tsv.Split('\t'));
			}
		}
	}
}
