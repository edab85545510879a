using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A text size relative to the base font size, known by its size name.
	/// Sizes are compared by name; ToString and FromSizeName give one another back.
	/// </summary>
	[Serializable]
	public sealed class RelativeTextSize
	{
		/// <summary>
		/// No relative size; its name is the empty string.
		/// </summary>
		public static readonly RelativeTextSize Empty = new RelativeTextSize(string.Empty);

		/// <summary>
		/// The base size itself.
		/// </summary>
		public static readonly RelativeTextSize Medium = new RelativeTextSize("MEDIUM");

		/// <summary>
		/// The base size plus four points.
		/// </summary>
		public static readonly RelativeTextSize MuchLarger = new RelativeTextSize("MUCH_LARGER");

		private static readonly RelativeTextSize[] sizes = { Empty, Medium, MuchLarger };

		private readonly string sizeName;

		private RelativeTextSize(string sizeName)
		{
			this.sizeName = sizeName;
		}

		/// <summary>
		/// Returns the size of the given name.
		/// </summary>
		/// <exception cref="ArgumentException">no size has that name.</exception>
		public static RelativeTextSize FromSizeName(string sizeName)
		{
			foreach (RelativeTextSize size in sizes)
			{
				if (size.sizeName == sizeName)
				{
					return size;
				}
			}
			throw new ArgumentException(string.Format("'{0}' is not a relative text size name.", sizeName));
		}

		/// <summary>
		/// Returns the size name.
		/// </summary>
		public override string ToString()
		{
			return this.sizeName;
		}

		public override bool Equals(object obj)
		{
			RelativeTextSize other = obj as RelativeTextSize;
			return other != null && other.sizeName == this.sizeName;
		}

		public override int GetHashCode()
		{
			return this.sizeName.GetHashCode();
		}
	}
}
