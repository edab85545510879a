// Stand-in for the maker's Agilent.B1500.InterOpModels assembly: remoting base with an unlimited lease.
using System;

namespace Agilent.B1500.InterOpModels
{
	/// <summary>
	/// A MarshalByRefObject whose remoting lease never expires.
	/// </summary>
	public abstract class AutoMarshalByRefObject : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
