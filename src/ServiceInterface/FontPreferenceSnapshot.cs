/*
 * Keeps a font's name, relative size, size, and minimum and maximum size in readonly fields set
 * once by the constructor, so each snapshot is fixed after creation and can be shared or
 * serialized.
 */
using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Immutable copy of a font preference.
	/// </summary>
	[Serializable]
	public sealed class FontPreferenceSnapshot
	{
		private readonly string fontName;
		private readonly RelativeTextSize relativeSize;
		private readonly float size;
		private readonly float minSize;
		private readonly float maxSize;

		/// <summary>
		/// Values are stored as given: size is not clamped to minSize..maxSize, and fontName may be
		/// null.
		/// </summary>
		public FontPreferenceSnapshot(string fontName, RelativeTextSize relativeSize, float size, float minSize, float maxSize)
		{
			this.fontName = fontName;
			this.relativeSize = relativeSize;
			this.size = size;
			this.minSize = minSize;
			this.maxSize = maxSize;
		}

		public string FontName
		{
			get { return this.fontName; }
		}

		public RelativeTextSize RelativeSize
		{
			get { return this.relativeSize; }
		}

		public float Size
		{
			get { return this.size; }
		}

		public float MinSize
		{
			get { return this.minSize; }
		}

		public float MaxSize
		{
			get { return this.maxSize; }
		}
	}
}
