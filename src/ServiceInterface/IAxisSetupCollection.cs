using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The Y axes of a graph.
	/// </summary>
	public interface IAxisSetupCollection
	{
		IAxisSetup this[int index] { get; }

		int Count { get; }

		/// <summary>
		/// Returns the index of the axis, or -1.
		/// </summary>
		int IndexOf(IAxisSetup item);

		/// <summary>
		/// Returns the axes as an IAxisSetup[].
		/// </summary>
		Array ToArray();
	}
}
