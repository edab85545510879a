/*
 * Wraps an ArrayList of strings behind IStringCollection inside a marshal-by-reference object, so
 * callers across a remoting boundary edit this one list rather than a copy. Every member forwards
 * to the ArrayList, so index errors and null handling follow its rules.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	public class MarshalByRefStringCollection : AutoMarshalByRefObject, IStringCollection
	{
		System.Collections.ArrayList items;

		public MarshalByRefStringCollection()
		{
			this.items = new System.Collections.ArrayList();
		}

		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		public string this[int index]
		{
			get
			{
				// The as cast returns null for a null entry instead of throwing.
				return this.items[index] as string;
			}
			set
			{
				this.items[index] = value;
			}
		}

		public int Add(string value)
		{
			return this.items.Add(value);
		}

		public void Insert(int index, string value)
		{
			this.items.Insert(index, value);
		}

		public void Remove(string value)
		{
			this.items.Remove(value);
		}

		public void RemoveAt(int index)
		{
			this.items.RemoveAt(index);
		}

		public bool Contains(string value)
		{
			return this.items.Contains(value);
		}

		public int IndexOf(string value)
		{
			return this.items.IndexOf(value);
		}

		public void Clear()
		{
			this.items.Clear();
		}

		public void CopyTo(Array array, int index)
		{
			// Rejects a destination whose element type cannot hold a string, such as an int[],
			// before anything is copied. A null array is passed on for ArrayList.CopyTo to reject.
			if ((array != null) && !array.GetType().GetElementType().IsAssignableFrom(typeof(string)))
			{
				throw new ArrayTypeMismatchException();
			}
			this.items.CopyTo(array, index);
		}

		public bool IsReadOnly
		{
			get
			{
				return this.items.IsReadOnly;
			}
		}

		public bool IsFixedSize
		{
			get
			{
				return this.items.IsFixedSize;
			}
		}
		
		public bool IsSynchronized
		{
			get
			{
				return this.items.IsSynchronized;
			}
		}
		
		public object SyncRoot
		{
			get
			{
				return this.items.SyncRoot;
			}
		}
	}
}
