using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The shape of a pointer, known by its shape name.
	/// </summary>
	[Serializable]
	public sealed class PointerShape
	{
		/// <summary>
		/// A filled circle.
		/// </summary>
		public static readonly PointerShape FilledCircle = new PointerShape("FilledCircle");

		private static readonly PointerShape[] shapes = new PointerShape[] { PointerShape.FilledCircle };

		private readonly string name;

		private PointerShape(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Returns the shape of the specified shape name.
		/// </summary>
		/// <param name="name">The shape name, as given by <see cref="ToString"/>.</param>
		/// <returns>The shape.</returns>
		/// <exception cref="ArgumentException">The name is no shape name.</exception>
		public static PointerShape FromShapeName(string name)
		{
			foreach (PointerShape shape in PointerShape.shapes)
			{
				if (shape.name == name)
				{
					return shape;
				}
			}
			throw new ArgumentException("Unknown pointer shape name: " + name, "name");
		}

		/// <summary>
		/// Returns the shape name.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}

		public override bool Equals(object obj)
		{
			PointerShape another = obj as PointerShape;
			return another != null && this.name == another.name;
		}

		public override int GetHashCode()
		{
			return this.name.GetHashCode();
		}
	}
}
