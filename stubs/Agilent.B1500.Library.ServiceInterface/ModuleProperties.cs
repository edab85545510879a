// Stand-in for the maker's Agilent.B1500.Library.ServiceInterface assembly: state flags of a function module.
using System;

namespace Agilent.B1500.Library.ServiceInterface
{
	[Flags]
	public enum ModuleProperties
	{
		None = 0,
		Dirty = 1,
		SelfUpdate = 2
	}
}
