// Stand-in for the maker's Agilent.B1500.DataModels assembly: rows of qualified values of one dimension.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// Rows of qualified values, every row holding Dimension values; Count is the number of rows.
	/// </summary>
	public class QualifiedDoubleVectorCollection : IQualifiedDoubleVectorCollection
	{
		private readonly int dimension;
		private readonly List<IQualifiedDouble[]> rows = new List<IQualifiedDouble[]>();

		public QualifiedDoubleVectorCollection(int dimension)
		{
			this.dimension = dimension;
		}

		public int Dimension
		{
			get { return this.dimension; }
		}

		public int Count
		{
			get { return this.rows.Count; }
		}

		public IQualifiedDouble[] this[int row]
		{
			get { return this.rows[row]; }
		}

		public void Add(IQualifiedDouble[] row)
		{
			if (row == null || row.Length != this.dimension)
			{
				throw new ArgumentException("row");
			}
			this.rows.Add(row);
		}

		public void AddRange(IQualifiedDouble[][] rows)
		{
			foreach (IQualifiedDouble[] row in rows)
			{
				this.Add(row);
			}
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)this.rows).CopyTo(array, index);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.rows.GetEnumerator();
		}
	}
}
