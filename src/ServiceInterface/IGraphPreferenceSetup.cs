using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The appearance preferences of a graph.
	/// </summary>
	public interface IGraphPreferenceSetup
	{
		/// <summary>
		/// Sets every preference to its default.
		/// </summary>
		void Reset();

		/// <summary>
		/// Copies the values of another setup.
		/// </summary>
		void SetValues(IGraphPreferenceSetup org);

		/// <summary>
		/// Returns an immutable copy of the preferences for drawing.
		/// </summary>
		GraphPreferenceSnapshot Snapshot();

		/// <summary>
		/// Gets the colour that stands for "transparent".
		/// </summary>
		Color TransparentColor { get; }

		IPlotPreferenceSetup Plot { get; }

		IGraphTextPreferenceSetup Text { get; }

		IGraphScalePreferenceSetup Scale { get; }
	}
}
