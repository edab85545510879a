/*
 * Holds one graph preference setup and one graph preview setup, each created once in the
 * constructor. The get-only properties return those same instances, so callers change them in
 * place.
 */
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// プレビュー付き要素編集で使用する設定値を保持する。
	/// </summary>
	public class PreviewPreferenceSuite
	{
		#region 一次フィールド
		private GraphPreviewPreferenceSetup graphPreview;
		private GraphPreferenceSetup graph;
		#endregion
		
		#region コンストラクタ, Clone

		/// <summary>
		/// 新しいインスタンスを作成する
		/// </summary>
		public PreviewPreferenceSuite()
		{
			this.graph = new GraphPreferenceSetup();
			this.graphPreview = new GraphPreviewPreferenceSetup();
		}
		#endregion
		
		#region パブリックプロパティ
		/// <summary>
		/// グラフ表示条件を取得する
		/// </summary>
		[XmlIgnore]
		public GraphPreferenceSetup Graph
		{
			// Returns the held object rather than a clone, so edits made through it stay in this
			// suite.
			get { return this.graph; }
		}

		/// <summary>
		/// グラフプレビュー表示条件を取得する
		/// </summary>
		[XmlIgnore]
		public GraphPreviewPreferenceSetup GraphPreview
		{
			get { return this.graphPreview; }
		}
		#endregion
	}
}
