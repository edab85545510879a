/*
 * Maps datum descriptors to Function objects and remembers the insertion order, which Descriptors
 * returns. Keys are cloned on Add, so later changes to the caller's descriptor do not affect
 * lookup.
 */
using System;
using System.Collections;

using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Analysis.Methods
{
	public class NamedScalarSet
	{
		/// <summary>
		/// Shared sealed instance. Add returns silently on it, so it always stays empty.
		/// </summary>
		public static readonly NamedScalarSet Empty = new NamedScalarSet(true);

		private readonly bool isSealed;
		private Hashtable items;
		private ArrayList order;

		public NamedScalarSet()
			: this(false)
		{
		}

		private NamedScalarSet(bool isSealed)
		{
			this.isSealed = isSealed;
			this.items = new Hashtable();
			this.order = new ArrayList();
		}
		
		public void Add(IDatumDescriptor datum, Function function)
		{
			if (this.isSealed)
			{
				return;
			}
			
			if ((datum == null) || (function == null))
			{
				throw new ArgumentNullException();
			}
			// Duplicates are detected with the descriptor's Equals and hash code, and a second Add
			// of the same descriptor throws.
			if (this.items.Contains(datum))
			{
				throw new ArgumentException();
			}
			this.items.Add((IDatumDescriptor)((ICloneable)datum).Clone(), function);
			this.order.Add((IDatumDescriptor)((ICloneable)datum).Clone());
		}

		public void Clear()
		{
			this.order.Clear();
			this.items.Clear();
		}

		public Function this[IDatumDescriptor datum]
		{
			get
			{
				// An unknown descriptor yields null rather than an exception.
				if (!this.items.Contains(datum))
				{
					return null;
				}
				return (Function)this.items[datum];
			}
		}

		public IDatumDescriptor[] Descriptors
		{
			get
			{
				return (IDatumDescriptor[])this.order.ToArray(typeof(IDatumDescriptor));
			}
		}
	}
}
