/*
 * Provides five shared, named dash styles and makes equality depend only on the name. Equals and
 * GetHashCode both use the name, so two instances named Dash, such as a clone and its original,
 * are equal and hash alike, and ToString returns that name.
 */
using System;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A dash style of a line. Styles are compared by name, so a clone equals its original.
	/// </summary>
	[Serializable]
	public sealed class DashStyle : DescriptorBase
	{
		public static readonly DashStyle Solid = new DashStyle("Solid");
		public static readonly DashStyle Dash = new DashStyle("Dash");
		public static readonly DashStyle Dot = new DashStyle("Dot");
		public static readonly DashStyle DashDot = new DashStyle("DashDot");
		public static readonly DashStyle DashDotDot = new DashStyle("DashDotDot");

		private readonly string name;

		/// <summary>
		/// Private, so code outside this class cannot construct instances with new names.
		/// </summary>
		private DashStyle(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return this.name; }
		}

		public override bool Equals(object obj)
		{
			DashStyle other = obj as DashStyle;
			return other != null && other.name == this.name;
		}

		public override int GetHashCode()
		{
			return this.name.GetHashCode();
		}

		public override string ToString()
		{
			return this.name;
		}
	}
}
