// Stand-in for the maker's Agilent.B1500.Library assembly: the base of the program's function modules.
using System;
using System.Collections.Generic;

using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Library
{
	/// <summary>
	/// A function module: an object whose default instance is kept in its profile
	/// (see <see cref="PrivateProfile"/>) and that a <see cref="ModuleBinding"/> can refer to by its id.
	/// </summary>
	public class FunctionModule
	{
		private static readonly Dictionary<Guid, WeakReference> boundModules = new Dictionary<Guid, WeakReference>();

		private readonly Guid moduleId;
		private ModuleProperties properties;

		public FunctionModule()
		{
			this.moduleId = Guid.NewGuid();
			this.properties = ModuleProperties.None;
		}

		internal Guid ModuleId
		{
			get
			{
				return this.moduleId;
			}
		}

		/// <summary>
		/// Stores this instance as the default instance of its module type.
		/// </summary>
		public void Save()
		{
			this.OnSave();
			PrivateProfile.Write(this);
		}

		/// <summary>
		/// Reads the default instance of the given module type from its profile.
		/// </summary>
		/// <exception cref="ModuleNotFoundException">No instance of that type is stored.</exception>
		public static object CreateDefaultModuleInstance(Type moduleType)
		{
			return PrivateProfile.Read(moduleType);
		}

		/// <summary>
		/// Called by <see cref="Save"/> before the module is written.
		/// </summary>
		protected virtual void OnSave()
		{
		}

		protected void SetProperty(ModuleProperties property)
		{
			this.properties |= property;
		}

		internal static void Register(FunctionModule module)
		{
			lock (boundModules)
			{
				List<Guid> dead = new List<Guid>();
				foreach (KeyValuePair<Guid, WeakReference> entry in boundModules)
				{
					if (!entry.Value.IsAlive)
					{
						dead.Add(entry.Key);
					}
				}
				foreach (Guid id in dead)
				{
					boundModules.Remove(id);
				}
				boundModules[module.ModuleId] = new WeakReference(module);
			}
		}

		internal static FunctionModule Find(Guid moduleId)
		{
			lock (boundModules)
			{
				WeakReference entry;
				if (!boundModules.TryGetValue(moduleId, out entry))
				{
					return null;
				}
				return (FunctionModule)entry.Target;
			}
		}
	}
}
