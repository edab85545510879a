/*
 * Declares a typed string list over ICollection, which already supplies Count, CopyTo and
 * enumeration, adding indexing, insertion, search and removal.
 */
using System.Collections;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A list of strings.
	/// </summary>
	public interface IStringCollection : ICollection
	{
		string this[int index] { get; set; }

		int Add(string value);

		void Insert(int index, string value);

		void Remove(string value);

		void RemoveAt(int index);

		bool Contains(string value);

		int IndexOf(string value);

		void Clear();

		bool IsReadOnly { get; }

		bool IsFixedSize { get; }
	}
}
