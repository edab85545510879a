// Stand-in for the maker's Agilent.B1500.Library.ServiceInterface assembly: declares a class as a function module.
using System;

namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// Marks a function module with its code module, data module and profile kind.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class FunctionModuleAttribute : Attribute
	{
		private bool modificationControl;

		public FunctionModuleAttribute(Type codeModule, Type dataModule, Type profile)
		{
			this.modificationControl = true;
		}

		/// <summary>
		/// Gets or sets whether modifications of the module are controlled by the framework.
		/// </summary>
		public bool ModificationControl
		{
			get
			{
				return this.modificationControl;
			}
			set
			{
				this.modificationControl = value;
			}
		}
	}
}
