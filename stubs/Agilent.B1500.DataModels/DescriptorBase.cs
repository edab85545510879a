// Stand-in for the maker's Agilent.B1500.DataModels assembly: the copyable base of descriptors.
using System;

namespace Agilent.B1500.DataModels
{
	[Serializable]
	public abstract class DescriptorBase : ICloneable
	{
		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
