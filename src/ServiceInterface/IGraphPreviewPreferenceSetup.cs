namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The titles and dash styles of a preview graph.
	/// </summary>
	public interface IGraphPreviewPreferenceSetup
	{
		void Reset();

		/// <summary>
		/// Copies the values of another setup.
		/// </summary>
		void SetValues(IGraphPreviewPreferenceSetup org);

		string Title { get; set; }

		string XAxisTitle { get; set; }

		IStringCollection YAxesTitle { get; }

		IDashStyleCollection YPlotDashStyles { get; }

		/// <summary>
		/// Gets or sets the dash style of line 1; only members of <see cref="LineDashStyles"/> are taken.
		/// </summary>
		DashStyle Line1DashStyle { get; set; }

		/// <summary>
		/// Gets or sets the dash style of line 2; only members of <see cref="LineDashStyles"/> are taken.
		/// </summary>
		DashStyle Line2DashStyle { get; set; }
	}
}
