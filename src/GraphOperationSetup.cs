/*
 * Coordinates the graph analysis tools: one marker, one free cursor (pureCursor) and two lines
 * with two cursors each. These five cursors sit in the cursors array, and activeCursor names the
 * one that is active, copied into both lines through CopyActiveCursor. Assign binds the tools to
 * an analysis setup and a VectorDataAnalyzer and subscribes to the lines' events. The private
 * handlers then enforce the rules between the tools: at most one active line, which cursor becomes
 * active for each line type, and the return to the pure cursor when lines are disabled. The Copy
 * methods push graph state down to the parts, and Pack/Unpack transfer them in a fixed order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods {
	[XmlRoot("GraphOperationSetup", Namespace="Agilent.B1500.Analysis.Methods")]
	public class GraphOperationSetup : AutoMarshalByRefObject , IGraphOperationSetup, ICloneable {
		//
		//[通常メンバ]
		//

		// カーソル群
		private AnalysisMarker marker;
		/// <summary>
		/// The free cursor used when no line cursor is active; it is the fallback for every
		/// active-cursor choice.
		/// </summary>
		private AnalysisCursor pureCursor;
		/// <summary>
		/// Always two lines; GetAnotherLine and the copy code index 0 and 1 directly.
		/// </summary>
		private AnalysisLine[] lines;
		/// <summary>
		/// The pure cursor followed by Cursor1 and Cursor2 of each line; it stays null until Assign
		/// or the copy constructor fills it, and ActivateCursor (and so Reset) iterates it.
		/// </summary>
		private AnalysisCursor[] cursors;
		private AnalysisCursor activeCursor;
		
		
		// その他データ
		private bool graphEnabled;
		/// <summary>
		/// -1 means no Y axis; IsAxisAvailable requires a value of 0 or more.
		/// </summary>
		private int yAxisIndex;
		/// <summary>
		/// Shared rather than cloned; CheckDataSet throws while it is null.
		/// </summary>
		private VectorDataAnalyzer vector;


		// イベント
		private EventHandler    activeLineChanged;
		/// <summary>
		/// Both event fields begin with the no-op Fallback delegate, so the On methods can invoke
		/// them without a null check.
		/// </summary>
		private EventHandler    lineFixChanging;


		//
		//[コンストラクタ]
		//

		// デフォルト
		public GraphOperationSetup() {
			// インスタンスの生成
			this.marker = new AnalysisMarker();
			this.pureCursor = new AnalysisCursor();
			this.lines = new AnalysisLine[]{new AnalysisLine(), new AnalysisLine()};


			// 状態の初期化
			this.vector = null;
			this.graphEnabled = false;
			this.yAxisIndex = -1;
			this.cursors = null;

			this.pureCursor.Active = true;
			this.activeCursor = this.pureCursor;
			// Sets the pure cursor as active in both lines right away, before any Assign.
			this.CopyActiveCursor();


			// イベントハンドラの初期化(Fallbackが呼ばれないと落ちる)
			this.activeLineChanged = new EventHandler(this.Fallback);
			this.lineFixChanging = new EventHandler(this.Fallback);
		}
		
		
		// 一括初期化
		public GraphOperationSetup(GraphAnalysisSetup analysis, VectorDataAnalyzer vector) : this() {
			if (analysis == null || vector == null) throw new ArgumentNullException();

			// Throws ArgumentNullException first, unlike Assign, which returns silently on null
			// arguments.
			this.Assign(analysis, vector);
		}
		

		// コピー
		protected GraphOperationSetup(GraphOperationSetup org) {
			if (org == null) throw new ArgumentNullException();


			// インスタンスの複製
			this.marker = (AnalysisMarker)org.marker.Clone();
			this.pureCursor = (AnalysisCursor)org.pureCursor.Clone();
			this.lines = new AnalysisLine[]{(AnalysisLine)org.lines[0].Clone(), (AnalysisLine)org.lines[1].Clone()};
			// The same analyzer is shared between the copy and the original.
			this.vector = org.vector;                          // シャローコピー
			this.graphEnabled = org.graphEnabled;
			this.yAxisIndex = org.yAxisIndex;
			// Built from the cloned instances, so activating cursors in the copy leaves the
			// original untouched.
			this.cursors = new AnalysisCursor[]{this.pureCursor, this.lines[0].Cursor1, this.lines[0].Cursor2, this.lines[1].Cursor1, this.lines[1].Cursor2};
			

			// アクティブオブジェクトの指定
			this.activeCursor = null;
			// When several cursors are flagged Active, the last one in array order wins.
			foreach (AnalysisCursor cursor in this.cursors) {
				if (cursor.Active) this.activeCursor = cursor;
			}
			// If no cursor is flagged Active, the pure cursor is forced active and all line
			// cursors are cleared.
			if (this.activeCursor == null) {            // 保険
				this.pureCursor.Active = true;
				this.lines[0].Cursor1.Active = this.lines[0].Cursor2.Active = this.lines[1].Cursor1.Active = this.lines[1].Cursor2.Active = false;
				this.activeCursor = this.pureCursor;
			}
			this.CopyActiveCursor();


			// イベントハンドラの初期化(Fallbackが呼ばれないと落ちる)
			this.activeLineChanged = new EventHandler(this.Fallback);
			this.lineFixChanging = new EventHandler(this.Fallback);
		}
		

		// Cloneの実装
		public object Clone() {
			return new GraphOperationSetup(this);    // 仮想メソッドはこうしないとバイパスされない
		}

		// フォールバック
		private void Fallback(object sender, EventArgs e) {
		}


		//
		//[Assign]
		//

		
		// 割り当て
		public void Assign(GraphAnalysisSetup analysis, VectorDataAnalyzer argVector) {
			// Null arguments leave the state unchanged, with no exception.
			if (analysis == null || argVector == null) return;


			// データの更新
			this.vector = argVector;
			this.graphEnabled = analysis.Enabled;
			this.yAxisIndex = analysis.ActiveYAxisIndex;
			this.cursors = new AnalysisCursor[]{this.pureCursor, this.lines[0].Cursor1, this.lines[0].Cursor2, this.lines[1].Cursor1, this.lines[1].Cursor2};


			// 割り当てる : イベントハンドラは追加の前に必ず取り消しておく
			foreach (AnalysisLine line in this.lines) {
				// Removing before adding keeps a repeated Assign from subscribing the same handler
				// twice, since delegate removal matches on target and method.
				line.EnabledChanging -= new LineToggleEventHandler(this.Line_EnabledChanging);
				line.Activating -= new EventHandler(this.Line_Activating);
				line.TypeChanging -= new LineTypeEventHandler(this.Line_TypeChanging);
				line.FixChanging -= new LineFixChangingEventHandler(this.Line_FixChanging);

				line.Cursor1.Activating -= new EventHandler(this.LineCursor_Activating);
				line.Cursor2.Activating -= new EventHandler(this.LineCursor_Activating);

				line.EnabledChanging += new LineToggleEventHandler(this.Line_EnabledChanging);
				line.Activating += new EventHandler(this.Line_Activating);
				line.TypeChanging += new LineTypeEventHandler(this.Line_TypeChanging);
				line.FixChanging += new LineFixChangingEventHandler(this.Line_FixChanging);

				line.Cursor1.Activating += new EventHandler(this.LineCursor_Activating);
				line.Cursor2.Activating += new EventHandler(this.LineCursor_Activating);
			}


			// アクティブオブジェクトの指定
			this.activeCursor = null;
			// Same selection as in the copy constructor: the last Active cursor wins, with the
			// pure cursor as fallback.
			foreach (AnalysisCursor cursor in this.cursors) {
				if (cursor.Active) this.activeCursor = cursor;
			}
			if (this.activeCursor == null) {            // 保険
				this.pureCursor.Active = true;
				this.lines[0].Cursor1.Active = this.lines[0].Cursor2.Active = this.lines[1].Cursor1.Active = this.lines[1].Cursor2.Active = false;
				this.activeCursor = this.pureCursor;
			}


			// 設定の受け取り
			this.marker.Assign(analysis, this.vector);
			this.pureCursor.Assign(analysis);
			foreach (AnalysisLine line in this.lines) 
				line.Assign(analysis, this.vector);
		}
		
		
		//
		// [IGraphOperationSetup.ApplyGraphSetup]
		//

		// 全カーソルの最大逆引き
		//２．７．０以降、この方法は廃止予定
		void IGraphOperationSetup.ApplyGraphSetup() {
			this.pureCursor.ApplyGraphSetup();
			this.lines[0].ApplyGraphSetup();
			this.lines[1].ApplyGraphSetup();
		}


		//
		//[Reset]
		//

		// リセット
		public void Reset() {
			this.marker.Reset();
			this.pureCursor.Reset();
			this.lines[0].Reset();
			this.lines[1].Reset();


			// Puts the pure cursor back as the only active cursor and copies it into both lines.
			this.ActivateCursor(this.pureCursor);  // 一番上のカーソルを有効にする
		}
		
		
		
		
		//
		//[プロパティ]
		//

		// Marker
		[XmlIgnore]
		public AnalysisMarker Marker {
			get { return this.marker; }
		}
		
		//２．７．０以降、この方法は廃止予定
		[XmlIgnore]
		IAnalysisMarker IGraphOperationSetup.Marker {
			get { return this.marker; }
		}

		[XmlElement("GraphOperationSetup.Marker")]
		public AnalysisMarker MarkerIO {
			get { return this.marker; }
			// The value is cloned; the new instance does not get the analysis settings until
			// Assign runs again.
			set { this.marker = (AnalysisMarker)value.Clone(); }
		}
		


		// PureCursor
		[XmlIgnore]
		public AnalysisCursor PureCursor {
			get { return this.pureCursor; }
		}
		
		//２．７．０以降、この方法は廃止予定
		[XmlIgnore]
		IAnalysisCursor IGraphOperationSetup.PureCursor {
			get { return this.pureCursor; }
		}

		[XmlElement("GraphOperationSetup.PureCursor")]
		public AnalysisCursor PureCursorIO {
			get { return this.pureCursor; }
			// This replaces the instance held in pureCursor but not the one already held in
			// cursors, until Assign or a copy rebuilds that array.
			set { this.pureCursor = (AnalysisCursor)value.Clone(); }
		}



		// Lines
		[XmlIgnore]
		public AnalysisLine[] Lines {
			// Only the array is copied; callers share the line objects themselves.
			get { return (AnalysisLine[])this.lines.Clone(); }
		}
		
		//２．７．０以降、この方法は廃止予定
		[XmlIgnore]
		IAnalysisLine[] IGraphOperationSetup.Lines {
			get {
				IAnalysisLine[]    result = new IAnalysisLine[this.lines.Length];
				for (int i = 0; i < this.lines.Length; ++i) 
					result[i] = this.lines[i];
				return result;
			}
		}

		[XmlArrayItem("GraphOperationSetup.Lines", typeof(AnalysisLine))]
		public AnalysisLine[] LinesIO {
			get { return (AnalysisLine[])this.lines.Clone(); }
			set {
				// Any array without exactly two lines is ignored.
				if (value == null || value.Length != 2) return;
				// The new lines are not subscribed to events, and cursors still points at the old
				// line cursors, until Assign runs again.
				this.lines = new AnalysisLine[]{(AnalysisLine)value[0].Clone(), (AnalysisLine)value[1].Clone()};
			}
		}
		
		

		// ActiveCursor
		[XmlIgnore]
		internal AnalysisCursor ActiveCursor {
			get {return this.activeCursor; }
		}
		
		//２．７．０以降、この方法は廃止予定
		[XmlIgnore]
		IAnalysisCursor IGraphOperationSetup.ActiveCursor {
			get { return this.activeCursor; }
		}

		//
		//[状態制御]
		//

		// アクティブカーソルのコピー
		private void CopyActiveCursor() {
			// Both lines receive the same active cursor, whichever line it belongs to.
			this.lines[0].SetActiveCursor(this.activeCursor);
			this.lines[1].SetActiveCursor(this.activeCursor);
		}


		//
		//[イベントの一括操作]
		//
		
		// アクティブ設定されたらイベント : 対象はカーソルとライン
		internal event EventHandler    ActiveLineChanged {
			add { this.activeLineChanged += value; }
			remove { this.activeLineChanged -= value; }
		}
		
		protected void OnActiveLineChanged() {
			// Raised after a line is enabled or activated.
			this.activeLineChanged(this, EventArgs.Empty);
		}


		// 固定状態変更されたらイベント : 対象はラインオブジェクト
		internal event EventHandler    LineFixChanging {
			add { this.lineFixChanging += value; }
			remove { this.lineFixChanging -= value; }
		}
		
		protected void OnLineFixChanging() {
			// Raised before a line's fix state is changed, so listeners still see the old state.
			this.lineFixChanging(this, EventArgs.Empty);
		}



		//
		//[データセットに依存する一連の操作]
		//
		
		
		// カレント設定時の一斉カスレ現象防止機構
		//	・処理途中で一斉に消えて書き出されるのを防ぐ
		//	・再内部コンテキスト参照以外は最上位のメソッド以外から呼んではいけない
		internal void CopyGraphEnabled(bool value) {
			this.graphEnabled = value;
			// The stored flag and every part change in one call, so no part is left with a
			// different enabled state.
			this.pureCursor.SetGraphEnabled(value);
			this.marker.SetGraphEnabled(value);
			this.lines[0].SetGraphEnabled(value);
			this.lines[1].SetGraphEnabled(value);
		}

		// アクティブＹ軸設定時の一斉カスレ現象防止機構
		//	・処理途中で一斉に消えて書き出されるのを防ぐ
		//	・再内部コンテキスト参照以外は最上位のメソッド以外から呼んではいけない
		internal void CopyActiveYAxisIndex(int value) {
			// Only the pure cursor and the marker take the Y index; the lines do not.
			this.yAxisIndex = value;
			this.pureCursor.SetYAxisIndex(value);
			this.marker.SetActiveYAxisIndex(value);
		}

		// X 軸設定
		//	・処理途中で一斉に消えて書き出されるのを防ぐ
		//	・再内部コンテキスト参照以外は最上位のメソッド以外から呼んではいけない
		internal void CopyXAxisSetup(AxisSetup value) {
			// The X axis setup goes to all four parts: pure cursor, marker and both lines.
			this.pureCursor.SetXAxisSetup(value);
			this.marker.SetXAxisSetup(value);
			this.lines[0].SetXAxisSetup(value);
			this.lines[1].SetXAxisSetup(value);
		}

		// Y 軸コレクション設定
		//	・処理途中で一斉に消えて書き出されるのを防ぐ
		//	・再内部コンテキスト参照以外は最上位のメソッド以外から呼んではいけない
		internal void CopyYAxesSetup(AxisSetupCollection value) {
			this.pureCursor.SetYAxesSetup(value);
			this.marker.SetYAxesSetup(value);
			this.lines[0].SetYAxesSetup(value);
			this.lines[1].SetYAxesSetup(value);
		}
		
		
		// DataSet 参照の確認
		private void CheckDataSet() {
			// Any operation that needs data before Assign or the analyzer constructor throws here.
			if (this.vector == null) throw new InvalidOperationException();
		}
		
		
		// 利用可能な Y 軸かどうか
		private bool IsAxisAvailable() {
			this.CheckDataSet();

			// Throws through CheckDataSet when no analyzer is set; otherwise it needs the graph
			// enabled and a Y index of 0 or more.
			return this.graphEnabled && this.yAxisIndex >= 0;
		}


		// もう一方のラインを取得する
		private AnalysisLine GetAnotherLine(AnalysisLine line) {
			if (line == null) throw new ArgumentNullException();

			if (line.Equals(this.lines[0])) return this.lines[1];
			if (line.Equals(this.lines[1])) return this.lines[0];
			// Only the two held lines are accepted; any other line throws.
			throw new ArgumentException();
		}
		
		
		//
		//[カーソルの操作]
		//

	
		
		//２．７．０以降、この方法は廃止予定
		bool IGraphOperationSetup.CursorEnabled {
			get {
				this.CheckDataSet();
				return this.pureCursor.Enabled;
			}
			set {
				// 固定状態にする条件
				if (!this.IsAxisAvailable()) return;
				// Refused while either line is active, unfixed and not a tangent line; for
				// example, an active unfixed Normal line blocks the change.
				if ((this.lines[0].Active && !this.lines[0].Fix && this.lines[0].Type != LineType.TangentLine) ||
					(this.lines[1].Active && !this.lines[1].Fix && this.lines[1].Type != LineType.TangentLine)) 
					return;


				// 設定
				this.pureCursor.Enabled = value;
				// When enabled, the pure cursor moves to the point of the cursor active until now.
				if (value) this.pureCursor.SetNormalPoint(this.activeCursor);
					
				

				// 自身をアクティブにする : ２つめのライン参照に直接渡すと都合が悪い(展開後に更新される)ので手動展開する
				this.pureCursor.Active = true;
				// Only the pure cursor's flag and activeCursor change here; the other cursors'
				// Active flags and the lines' copies are not updated.
				this.activeCursor = this.pureCursor;
			}
		}
		



		// 指定されたカーソルをアクティブにする : 他を無効とし、ラインにカーソルをコピーする
		private void ActivateCursor(AnalysisCursor cursor) {
			if (cursor == null) throw new ArgumentNullException();


			// 指定されたカーソルのみアクティブにする
			for (int i = 0; i < this.cursors.Length; ++i) {
				// Matched with Equals; every other cursor in the array is deactivated.
				if (this.cursors[i].Equals(cursor)) {
					cursor.Active = true;
					this.activeCursor = cursor;
				} else 
					this.cursors[i].Active = false;
			}

			// Pure 切り替えならばそちらも考慮する必要がある
			if (!cursor.Equals(this.pureCursor)) this.pureCursor.Enabled = false;


			// 展開
			this.CopyActiveCursor();
		}
		


		//
		//[ラインの操作 : Pure へのアクティブ切り替え機能も含む]
		//
		
			
		// カーソルの有効化
		private void Line_EnabledChanging(object sender, LineToggleEventArgs e) {
			AnalysisLine line = sender as AnalysisLine;
			if (line == null) return;

			
			// Enabling a line goes to EnableLine; disabling passes activity to the other line when
			// that line is enabled, and otherwise to the pure cursor.
			if (e.Enabled) 
				this.EnableLine(line);
			else {
				this.DisableLine(line);
				AnalysisLine another = this.GetAnotherLine(line);
				if (another.Enabled) 
					this.ActivateLine(another);
				else {
					// The point is copied before ActivateCursor, because afterwards activeCursor
					// would already be the pure cursor.
					this.pureCursor.SetNormalPoint(this.activeCursor);             // Line 切り替えで位置の Line への移動はこっち
					this.ActivateCursor(this.pureCursor);
				}
			}
		}
		
		
		// ラインを有効にする
		private void EnableLine(AnalysisLine line) {
			if (line == null) throw new ArgumentNullException();


			// ライン単独操作
			line.Enabled = true;
			// Only a line that was not active gets both its cursors moved to the current active
			// cursor's point.
			if (!line.Active) {
				line.Active = true;
				line.Cursor1.SetNormalPoint(this.activeCursor);               // 表示中のカーソルか Pure のいずれかの位置に移動する
				line.Cursor2.SetNormalPoint(this.activeCursor);	
			}
			// The line is regenerated with its current type before the active cursor is chosen.
			line.Generate(line.Type);
			
			// カーソル制御
			if (line.Type == LineType.Normal || line.Type == LineType.Regression) 
				this.ActivateCursor(line.ActiveLineCursor);
			else if (line.Type == LineType.Grad) 
				this.ActivateCursor(line.Cursor1);
			else if (line.Type == LineType.TangentLine) 
				this.marker.Enabled = true;
			
			// もう一方無効化 
			AnalysisLine second = this.GetAnotherLine(line);
			// Keeps at most one active line.
			if (second.Active) second.Active = false;

			
			// アクティブ通知
			this.OnActiveLineChanged();
		}
		
		
		// ライン無効に際しての管理
		private void DisableLine(AnalysisLine line) {
			if (line == null) throw new ArgumentNullException();
			
			line.Enabled = false;
			line.Active = false;
		}
		
		
		//
		//[ラインの操作 : アクティブに関連する]
		//
		
		
		// ラインのアクティブ化	
		private void Line_Activating(object sender, EventArgs e) {
			AnalysisLine newLine = sender as AnalysisLine;
			if (newLine == null) return;


			// Ignored unless the axis is usable and the line is enabled; throws when no analyzer
			// is set.
			if (this.IsAxisAvailable() && newLine.Enabled) 
				this.ActivateLine(newLine);
		}

		
		internal void ActivateLine(AnalysisLine line) {
			if (line == null) throw new ArgumentNullException();


			// もう一方を非アクティブに
			line.Active = true;
			// The other line is deactivated whatever its state.
			this.GetAnotherLine(line).Active = false;

			// 選択カーソルをコピーする
			if (line.Type != LineType.TangentLine) this.ActivateCursor(line.ActiveLineCursor);
			

			// アクティブ通知
			this.OnActiveLineChanged();
		}
		


		//
		//[カーソルの操作 : 実はラインの操作]
		//
		
		
		
		// 精密カーソルのアクティベート禁止(次回)
		// ライン切り替えて精密アクティベートしていても、ラインにフォーカスが移ると精密が奪われる
		// 暫定的に単一ラインのみ許可とする
		private void LineCursor_Activating(object sender, EventArgs e) {
			AnalysisCursor cursor = sender as AnalysisCursor;
			if (cursor == null) return;
			

			// Only cursors of an active line can take activity; those of inactive lines are
			// ignored.
			foreach (AnalysisLine line in this.lines) {
				if (line.Active) {
					// アクティブな置き換え
					if (line.Cursor1.Equals(cursor) && line.Type != LineType.TangentLine) this.ActivateCursor(cursor);
					if (line.Cursor2.Equals(cursor)) {
						// Cursor2 is accepted only for Normal and Regression, so a Grad line works
						// through Cursor1 alone.
						if (line.Type == LineType.Normal || line.Type == LineType.Regression) this.ActivateCursor(cursor);
					}
				}
			}
		}


		//
		//[ラインの操作 : タイプ操作]
		//

		// ラインタイプ変更
		private void Line_TypeChanging(object sender, LineTypeEventArgs e) {
			AnalysisLine line = sender as AnalysisLine;
			if (line != null) this.SwitchLineType(line, e.Type);
		}
		
		// ライン型変更
		private void SwitchLineType(AnalysisLine line, LineType value) {
			// Ignored unless the axis is usable and the line is active.
			if (!this.IsAxisAvailable() || !line.Active) return;
			

			// マーカーからライン切り換えは座標を引き継ぐ(位置が遠い問題などの回避)
			if (line.Type == LineType.TangentLine && value == LineType.Grad) line.Cursor1.GoToMarker();


			// 線の移動
			line.Generate(value);
			line.Type = value;
			line.Active = true;
			
			
			// カーソル移動
			if (value == LineType.Grad) 
				this.ActivateCursor(line.Cursor1);
			else if (value == LineType.Normal || value == LineType.Regression) 
				this.ActivateCursor(line.ActiveLineCursor);
			else if (value == LineType.TangentLine) 
				this.marker.Enabled = true;
		}
		
		
		//
		//[ラインの操作 : ラインの固定]
		//

		// ライン固定
		private void Line_FixChanging(object sender, LineFixChangingEventArgs e) {
			AnalysisLine line = sender as AnalysisLine;
			if (line != null) {
				// 古いデータの削除を指示する
				this.OnLineFixChanging();
				
				// 固定
				line.Fix = e.Fix;
				line.Generate(line.Type);
				// An unfixed line that is not a tangent line takes the active cursor back.
				if (!line.Fix && line.Type != LineType.TangentLine) 
					this.ActivateCursor(line.ActiveLineCursor);
			}
		}
		//2004/11/01



		//
		//[パック]
		//

		// パック
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IOperation traits) {
			this.marker.Pack(package, traits.Marker);
			this.pureCursor.Pack(package, traits.PureCursor);
			this.lines[0].Pack(package, traits.Line1);
			this.lines[1].Pack(package, traits.Line2);
		}
		
		// アンパック
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IOperation traits) {
			// Restores into the existing instances, so the event subscriptions made by Assign stay
			// in place.
			this.marker.Unpack(package, traits.Marker);
			this.pureCursor.Unpack(package, traits.PureCursor);
			this.lines[0].Unpack(package, traits.Line1);
			this.lines[1].Unpack(package, traits.Line2);
		}
		
	}	
}
