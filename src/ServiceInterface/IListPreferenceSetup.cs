using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The preferences of the list pane.
	/// </summary>
	public interface IListPreferenceSetup
	{
		bool DataStatusVisible { get; set; }

		ListDisplayUnitDisplayStyle UnitDisplayStyle { get; set; }

		NumberDisplayFormat NumberFormat { get; set; }

		ListDisplayPosition DisplayPosition { get; set; }

		Size DisplaySizeAtBottom { get; set; }

		Size DisplaySizeAtRight { get; set; }

		void Reset();

		/// <summary>
		/// Copies the values of another setup.
		/// </summary>
		void SetValues(IListPreferenceSetup x);
	}
}
