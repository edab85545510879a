namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// How units are shown in the list.
	/// </summary>
	public enum ListDisplayUnitDisplayStyle
	{
		DisplayedInBrackets,
		Invisible
	}
}
