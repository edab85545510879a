// Stand-in for the maker's Agilent.B1500.Library assembly: a serializable reference to a live function module.
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Library
{
	/// <summary>
	/// Refers to a function module by its module id; the id is what goes into XML.
	/// </summary>
	public class ModuleBinding
	{
		private Guid moduleId;
		private FunctionModule module;

		public ModuleBinding()
		{
			this.moduleId = Guid.Empty;
			this.module = null;
		}

		public ModuleBinding(Guid moduleId)
		{
			this.ModuleId = moduleId;
		}

		public ModuleBinding(FunctionModule module)
		{
			FunctionModule.Register(module);
			this.moduleId = module.ModuleId;
			this.module = module;
		}

		/// <summary>
		/// Gets or sets the id of the bound module; setting it binds the live module of that id.
		/// </summary>
		public Guid ModuleId
		{
			get
			{
				return this.moduleId;
			}
			set
			{
				this.moduleId = value;
				this.module = FunctionModule.Find(value);
			}
		}

		/// <summary>
		/// Gets the bound module, or null when no live module has the id.
		/// </summary>
		[XmlIgnore]
		public FunctionModule FunctionModule
		{
			get
			{
				return this.module;
			}
		}
	}
}
