namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The preference of one font: family, relative size and size in points.
	/// </summary>
	public interface IFontPreferenceSetup
	{
		string FontName { get; set; }

		RelativeTextSize RelativeSize { get; set; }

		float Size { get; set; }
	}
}
