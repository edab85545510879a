/*
 * Maps datum descriptors to VectorDataType values in insertion order, the same way NamedScalarSet
 * does, except that the caller's descriptor objects are stored as given rather than cloned.
 */
using System;
using System.Collections;

using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Analysis.Methods
{
	public class NamedVectorSet
	{
		/// <summary>
		/// Shared sealed instance whose Add does nothing, which keeps it empty.
		/// </summary>
		public static readonly NamedVectorSet Empty = new NamedVectorSet(true);

		private readonly bool isSealed;
		private Hashtable items;
		private ArrayList order;

		public NamedVectorSet()
			: this(false)
		{
		}

		private NamedVectorSet(bool isSealed)
		{
			this.isSealed = isSealed;
			this.items = new Hashtable();
			this.order = new ArrayList();
		}
		
		public void Add(IDatumDescriptor datum, VectorDataType vector)
		{
			if (this.isSealed)
			{
				return;
			}
			
			if ((datum == null) || (vector == null))
			{
				throw new ArgumentNullException();
			}
			if (this.items.Contains(datum))
			{
				throw new ArgumentException();
			}
			// Both the table key and the order list hold the caller's own descriptor object.
			this.items.Add(datum, vector);
			this.order.Add(datum);
		}

		public void Clear()
		{
			this.order.Clear();
			this.items.Clear();
		}

		public VectorDataType this[IDatumDescriptor datum]
		{
			get
			{
				// An unknown descriptor yields null rather than an exception.
				if (!this.items.Contains(datum))
				{
					return null;
				}
				return (VectorDataType)this.items[datum];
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
