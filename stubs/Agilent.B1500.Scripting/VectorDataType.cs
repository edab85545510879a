// Stand-in for the maker's Agilent.B1500.Scripting assembly: a vector script value.
using System;
using System.Collections;

using Agilent.B1500.DataModels;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A vector script value laid out [step][point]: Count is the number of (Var2) steps,
	/// each step holds Dimension points.
	/// </summary>
	public class VectorDataType : ScriptDataType, IQualifiedDoubleVectorCollection
	{
		private readonly IQualifiedDouble[][] steps;

		public VectorDataType(IQualifiedDouble[][] steps)
		{
			this.steps = steps;
		}

		public int Dimension
		{
			get
			{
				return this.steps.Length > 0 ? this.steps[0].Length : 0;
			}
		}

		public IQualifiedDouble[] this[int step]
		{
			get
			{
				return this.steps[step];
			}
		}

		public int Count
		{
			get
			{
				return this.steps.Length;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this.steps.SyncRoot;
			}
		}

		public void CopyTo(Array array, int index)
		{
			this.steps.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
			return this.steps.GetEnumerator();
		}
	}
}
