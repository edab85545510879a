// Stand-in for the maker's Agilent.B1500.Scripting assembly: a pool of named script objects with a parent pool.
using System;
using System.Collections.Generic;

using Agilent.B1500.Scripting.ServiceInterface;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// Named constants and functions; a name not found here is looked up in <see cref="Parent"/>.
	/// </summary>
	public class IdentifiableScriptObjectPool : IIdentifiableScriptObjectPool
	{
		private readonly Dictionary<string, IdentifiableScriptObject> objects;
		private IdentifiableScriptObjectPool parent;

		public IdentifiableScriptObjectPool()
			: this(null)
		{
		}

		public IdentifiableScriptObjectPool(IdentifiableScriptObjectPool parent)
		{
			this.objects = new Dictionary<string, IdentifiableScriptObject>();
			this.parent = parent;
		}

		/// <summary>
		/// Gets a pool holding the built-in functions MAX and MIN (of a vector).
		/// </summary>
		public static IIdentifiableScriptObjectPool CreateBuiltinScriptObjectPool()
		{
			IdentifiableScriptObjectPool pool = new IdentifiableScriptObjectPool();
			pool.Add(new Function("MAX", new ExtremumImplementation(true)));
			pool.Add(new Function("MIN", new ExtremumImplementation(false)));
			return pool;
		}

		public IdentifiableScriptObjectPool Parent
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}

		/// <summary>
		/// Adds an object; throws ArgumentException when this pool already has one of that name.
		/// </summary>
		public void Add(IdentifiableScriptObject obj)
		{
			lock (this.objects)
			{
				this.objects.Add(obj.Name, obj);
			}
		}

		/// <summary>
		/// Removes an object of this pool; throws ArgumentException when it is not in this pool.
		/// </summary>
		public void Delete(IdentifiableScriptObject obj)
		{
			lock (this.objects)
			{
				IdentifiableScriptObject held;
				if (!this.objects.TryGetValue(obj.Name, out held) || !ReferenceEquals(held, obj))
				{
					throw new ArgumentException("The object is not in this pool: " + obj.Name);
				}
				this.objects.Remove(obj.Name);
			}
		}

		public IdentifiableScriptObject QueryObject(string name)
		{
			IdentifiableScriptObject result;
			lock (this.objects)
			{
				if (this.objects.TryGetValue(name, out result))
				{
					return result;
				}
			}
			return this.parent == null ? null : this.parent.QueryObject(name);
		}
	}
}
