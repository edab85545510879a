using System.Drawing;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A text annotation on the graph.
	/// </summary>
	public interface IPointAnnotation
	{
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		string Text { get; set; }

		/// <summary>
		/// Gets or sets the horizontal position in real value.
		/// </summary>
		double RealX { get; set; }

		/// <summary>
		/// Gets or sets the vertical position in real value.
		/// </summary>
		double RealY { get; set; }

		/// <summary>
		/// Gets or sets the text color.
		/// </summary>
		Color ForeColor { get; set; }

		/// <summary>
		/// Gets or sets the background color.
		/// </summary>
		Color BackColor { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the text is framed.
		/// </summary>
		bool Framing { get; set; }

		/// <summary>
		/// Gets the font.
		/// </summary>
		IFontPreferenceSetup Font { get; }
	}
}
