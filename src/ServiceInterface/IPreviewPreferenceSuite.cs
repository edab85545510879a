namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The preferences used while editing with a preview.
	/// </summary>
	public interface IPreviewPreferenceSuite
	{
		IGraphPreferenceSetup Graph { get; }

		IGraphPreviewPreferenceSetup GraphPreview { get; }
	}
}
