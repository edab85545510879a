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
		private readonly Type codeModule;
		private readonly Type dataModule;
		private readonly Type profile;
		private bool modificationControl;

		public FunctionModuleAttribute(Type codeModule, Type dataModule, Type profile)
		{
			this.codeModule = codeModule;
			this.dataModule = dataModule;
			this.profile = profile;
			this.modificationControl = true;
		}

		public Type CodeModule
		{
			get
			{
				return this.codeModule;
			}
		}

		public Type DataModule
		{
			get
			{
				return this.dataModule;
			}
		}

		public Type Profile
		{
			get
			{
				return this.profile;
			}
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
