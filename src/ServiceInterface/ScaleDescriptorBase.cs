using System;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The scale of an axis. Scales are compared by kind: two descriptors of the same scale are equal,
	/// with Equals as with == and !=.
	/// </summary>
	public abstract class ScaleDescriptorBase : IDescriptor, ICloneable
	{
		/// <summary>
		/// Gets the name of the scale; ScaleTypeSet.Find(Name) gives the scale back.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Returns true for a logarithmic scale.
		/// </summary>
		public abstract bool IsLog();

		/// <summary>
		/// Returns true for a linear scale.
		/// </summary>
		public bool IsLinear()
		{
			return !this.IsLog();
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}

		public override bool Equals(object obj)
		{
			return obj != null && obj.GetType() == this.GetType();
		}

		public override int GetHashCode()
		{
			return this.Name.GetHashCode();
		}

		public override string ToString()
		{
			return this.Name;
		}

		public static bool operator ==(ScaleDescriptorBase a, ScaleDescriptorBase b)
		{
			if (ReferenceEquals(a, null))
			{
				return ReferenceEquals(b, null);
			}
			return a.Equals(b);
		}

		public static bool operator !=(ScaleDescriptorBase a, ScaleDescriptorBase b)
		{
			return !(a == b);
		}
	}
}
