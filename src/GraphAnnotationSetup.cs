/*
 * Keeps point annotations grouped per graph plane, a plane being an X name, a Y name and a Y-axis
 * position, in a table from PlaneKey to PointAnnotationCollection. Axis names arrive through
 * SetAxesName and are used to build the key whenever annotations are added or looked up by Y
 * index. Sync rebuilds the table against the current axes, and SetAxesPlaneKey writes the stored
 * keys back onto those axes. The table goes out through the Planes property or through
 * Pack/Unpack, both ordered by GetSortedKeys. Modified reports a change only after Preserve has
 * taken a snapshot.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods {
	/// <summary>
	/// Planes is the only serialized member; Visible and Modified are XmlIgnore.
	/// </summary>
	[XmlRoot("GraphAnnotationSetup", Namespace="Agilent.B1500.Analysis.Methods")]
	public class GraphAnnotationSetup : AutoMarshalByRefObject , IGraphAnnotationSetup, ICloneable {
		/// <summary>
		/// Cap on the total number of annotations over all planes, checked by the interface Add.
		/// </summary>
		private const int maxCount = 20;
		/// <summary>
		/// Maps PlaneKey to PointAnnotationCollection; a key may remain with an empty collection
		/// after Remove.
		/// </summary>
		private Hashtable    table;
		private string        xName;
		/// <summary>
		/// Its length bounds the yIndex accepted by Annotate and Add.
		/// </summary>
		private string[]    yNames;
		private bool        visible;
		/// <summary>
		/// Null until Preserve is called, so Modified stays false until then.
		/// </summary>
		private Memento        memento;
		//[2004/07/12]


		public GraphAnnotationSetup() {
			table = new Hashtable();
			xName = String.Empty;
			yNames = new string[0];
			visible = true;
			memento = null;
		}
		
		// コピー
		protected GraphAnnotationSetup(GraphAnnotationSetup org) {
			this.table = new Hashtable();
			foreach (DictionaryEntry entry in org.table) {
				// Each collection is cloned so the copy can be edited without touching the
				// original's lists.
				this.table[entry.Key] = ((PointAnnotationCollection)entry.Value).Clone();
			}
			this.xName = (string)org.xName.Clone();
			this.yNames = (string[])org.yNames.Clone();
			this.visible = org.visible;
			// With the snapshot dropped, a fresh clone reports Modified as false.
			this.memento = null;                                 // [2004/07/12]履歴はコピーしない
		}
		
		// Cloneの実装
		public object Clone() {
			// Calls the copy constructor rather than MemberwiseClone, so the collections are
			// cloned as well.
			return new GraphAnnotationSetup(this);    // 仮想メソッドはこうしないとバイパスされない
		}
		//[2004/09/03]


		//===================================
		// 名前の更新
		//===================================
		public void SetAxesName(AxisSetup xAxis, AxisSetupCollection yAxes) {
			Throw.ForNullArgs(xAxis, yAxes);
			xName = xAxis.Descriptor.Name;
			// The array is replaced rather than resized, so yNames always matches the current
			// Y-axis count.
			yNames = new string[yAxes.Count];
			for (int k = 0; k < yAxes.Count; ++k) 
				yNames[k] = yAxes[k].Descriptor.Name;
		}
		//[2004/09/03][2004/09/06]



		//===================================
		// キー情報の更新
		//===================================
		public void SetAxesPlaneKey(AxisSetupCollection yAxes) {
			Throw.ForNull(yAxes);
			// A key whose YIndex is at or past yAxes.Count is skipped instead of raising an error.
			foreach(PlaneKey key in table.Keys) {
				if (key.YIndex < yAxes.Count) 
					yAxes[key.YIndex].SetPlaneKey(key);
			}
		}
		//[2004/09/10]



		//===================================
		// GraphDataSet の状態に同期
		//===================================
		//２．７．０以降、この方法は廃止予定
		public void Sync(IAxisSetup xAxis, IAxisSetup[] yAxes) {
			Throw.ForNullArgs(xAxis, yAxes);
			// Built as a separate table and swapped in at the end, so entries not carried over are
			// dropped.
			Hashtable    newTable = new Hashtable();;


			// キーの更新
			for (int i = 0; i < yAxes.Length; ++i) {
				// For each axis at position i, its annotations are kept only if the axis still has
				// a non-null key, the key is in the table and the key's YName equals the axis's
				// current name; for example, a renamed axis loses its annotations.
				IAxisSetup yAxis = yAxes[i];

				// 逆引きしてもキーの内容が一致していないか
				if (!PlaneKey.IsNull(yAxis.PlaneKey) &&
					table.ContainsKey(yAxis.PlaneKey) &&
					yAxis.PlaneKey.YName.Equals(yAxis.Descriptor.Name)) {
					
					PointAnnotationCollection    temp = (PointAnnotationCollection)table[yAxis.PlaneKey];
					// Rekeyed with the current X name and position i, so an axis that moved from
					// index 1 to index 0 keeps its annotations under a key with index 0.
					newTable[new PlaneKey(xAxis.Descriptor.Name, yAxis.Descriptor.Name, i)] = temp;
				}
			}
			
			// 入れ替え
			table = newTable;
		}
		//[2004/09/09]



		//
		//[状態の列挙]
		//
	
		// 表示／非表示取得
		[XmlIgnore]
		public bool Visible {
			get { return visible; }
			set { visible = value; }
		}
		//2004/11/05
		


		// Plane情報のリストアップ
		[XmlElement]
		public PlaneAnnotation[] Planes {
			get {
				// Built from the sorted keys, so the serialized order does not depend on Hashtable
				// enumeration order.
				ArrayList  planes = new ArrayList();


				// キーの一覧
				PlaneKey[] keys = this.GetSortedKeys();
				for (int i = 0; i < keys.Length; ++i) 
					planes.Add(new PlaneAnnotation(keys[i], table[keys[i]] as PointAnnotationCollection));
				
				return (PlaneAnnotation[])planes.ToArray(typeof(PlaneAnnotation));
			}
			set {
				// The old content is discarded even when value is null.
				table.Clear();
				if (value == null) return;

				// Hashtable.Add throws ArgumentException if two planes carry equal keys.
				for (int i = 0; i < value.Length; ++i) 
					this.table.Add(value[i].Key, value[i].Annotations);
			}
		}
		// [2004/09/08]

		
		// 変更の検知
		[XmlIgnore]
		public bool Modified {
			get { return IsModify(); }	
		}
		//[2004/07/12]


		//===================================
		// 文字列描画の要求
		//===================================
		//２．７．０以降、この方法は廃止予定
		IPointAnnotation[] IGraphAnnotationSetup.Annotate(int yIndex, out IPointAnnotation[] residual) {
			// yIndex must lie in 0 to yNames.Length-1, so SetAxesName must have run first.
			if (yIndex < 0 || yIndex >= yNames.Length) 
				throw new ArgumentOutOfRangeException("yIndex");
			

			// 指定された以外のプレーンのアノテーションすべて
			ArrayList   rect = new ArrayList();
			ArrayList   plane = new ArrayList();
			foreach(PlaneKey planeKey in table.Keys) {
				// Key equality decides the split: annotations of the matching plane go to the
				// return value, all others to residual.
				if (planeKey.Equals(new PlaneKey(xName, yNames[yIndex], yIndex))) 
					plane.AddRange((table[planeKey] as PointAnnotationCollection).ToArray());
				else 
					rect.AddRange((table[planeKey] as PointAnnotationCollection).ToArray());                        
			}
			// 返しオブジェクトの作成
			residual = new IPointAnnotation[rect.Count];
			for (int i = 0; i < residual.Length; ++i) 
				residual[i] = (IPointAnnotation)rect[i];
			IPointAnnotation[] target = new IPointAnnotation[plane.Count];
			for (int i = 0; i < target.Length; ++i) 
				target[i] = (IPointAnnotation)plane[i];

			return target;
		}
		//[2004/09/09]
		
		
		//===================================
		// アノテーションの追加削除
		//===================================
		// Add
		//２．７．０以降、この方法は廃止予定
		IPointAnnotation IGraphAnnotationSetup.Add(int yIndex) {
			// チェック
			if (yIndex < 0 || yIndex >= yNames.Length) 
				throw new ArgumentOutOfRangeException("yIndex");
			// The count is over all planes; with 20 annotations already stored, any further Add
			// throws.
			if (this.GetAnnotationCount() >= GraphAnnotationSetup.maxCount) 
				throw new TooManyAnnotationsException(GraphAnnotationSetup.maxCount);


			// データを作成する
			PlaneKey    key = new PlaneKey(xName, yNames[yIndex], yIndex);
			PointAnnotation    annotation = new PointAnnotation();
			// The first annotation on a plane creates its collection.
			if (!table.ContainsKey(key)) {
				PointAnnotationCollection c = new PointAnnotationCollection();
				c.Add(annotation);
				table[key] = c;                                                                                                    // キーの追加
			} else 
				((PointAnnotationCollection)table[key]).Add(annotation);
			
			return annotation;
		}
		
		// Remove
		//２．７．０以降、この方法は廃止予定
		void IGraphAnnotationSetup.Remove(IPointAnnotation item) {
			// Only the first collection holding the item loses it; the collection stays in the
			// table even when empty.
			foreach(PointAnnotationCollection list in table.Values) {
				if (list.Contains(item)) {
					list.Remove(item);
					return;
				}
			}
		}
		//２．７．０以降、この方法は廃止予定
		void IGraphAnnotationSetup.Clear() {
			this.table.Clear();
		}
		//[2004/09/20][2004/09/21]
		// GraphModelViwer 経由でも使うことにした
		public void Clear() {
			this.table.Clear();
		}
		//2005/02/07
		//[/2004/09/20]


		//
		//[IAutoMemento 実装]
		//


		// 記録
		// ・あらかじめ検出用のまだオブジェクトを生成して持たせておく
		public void Preserve() {
			// Snapshot taken now; IsModify later compares a new snapshot against it.
			memento = new Memento(this);
		}
		//[2004/07/12]



		//
		//[形式の解放]
		//


		// パック
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IAnnotation traits) {
			Throw.ForNull(package);


			// ４段
			PlaneKey[] planes = this.GetSortedKeys();
			// j runs across all planes, giving each annotation one flat index; with two
			// annotations on the first sorted plane and one on the second, indices are 0, 1 and 2.
			for (int i = 0, j = 0; i < planes.Length; ++i) {
				PointAnnotation[] itemArray = (table[planes[i]] as PointAnnotationCollection).ToArray();

				for (int k = 0; k < itemArray.Length; ++k, ++j) {
					// The plane key is packed again under every annotation's index, so each index
					// carries both its key and its point.
					planes[i].Pack(package, traits.Plane, j);
					itemArray[k].Pack(package, traits.Point, j);
				}
			}
		}
		//[2004/09/13][2004/09/14]



		// アンパック
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IAnnotation traits) {
			Throw.ForNull(package);


			// ４段
			table.Clear();
			// The indices found for the plane's YIndex parameter decide which annotations are
			// rebuilt.
			int[] list = package.Parameters.IndicesOf(traits.Plane.YIndex);
			for (int index = 0; index < list.Length; ++index) {
				// Index is the flat j written by Pack, used to read both the key and the point.
				int key = package.Parameters[list[index]].Index;

				// 解放
				PlaneKey plane = new PlaneKey();
				plane.Unpack(package, traits.Plane, key);
				PointAnnotation item = new PointAnnotation();
				item.Unpack(package, traits.Point, key);

				// 格納
				if (!table.ContainsKey(plane)) {
					PointAnnotationCollection data = new PointAnnotationCollection();
					data.Add(item);
					table.Add(plane, data);
				} else 
					(table[plane] as PointAnnotationCollection).Add(item);
			}
		}
		//[2004/09/13]



		//
		//[メモリの操作]
		//

		// キーをすべて並べて配列化する
		private PlaneKey[] GetSortedKeys() {
			PlaneKey[] planes = new PlaneKey[this.table.Count];

			// キーの数分消費してなくなるまで読み込む : 適当にならんだ配列になっている
			int i = 0;
			foreach(PlaneKey key in this.table.Keys) 
				planes[i++] = key;

			// 配列を並び直す
			Array.Sort(planes);

			return planes;
		}
		//[2004/09/10]


		// 変更をチェック
		private bool IsModify() {
			if (memento == null) return false;
			else {
				Memento current = new Memento(this);
				// Any difference between the stored snapshot and the current one counts as
				// modified.
				return !memento.Equals(current);
			}
		}
		//[2004/07/12]
			

		// 注釈の数を数える
		private int GetAnnotationCount() {
			int num = 0;

			foreach(PointAnnotationCollection p in table.Values)
				num += p.Count;

			return num;
		}
		//[2004/09/09]




		//
		//[IMemento 実装]
		//

		
		// 変化記録
		private class Memento {
			private Hashtable table;


			// コンストラクタ
			public Memento(GraphAnnotationSetup target) {
				// Only non-empty collections are recorded, so an empty plane and an absent plane
				// compare equal.
				this.table = new Hashtable();

				foreach(PlaneKey key in target.table.Keys) {
					PointAnnotationCollection list = target.table[key] as PointAnnotationCollection;

					if (list != null && list.Count > 0) 
						this.table[key.Clone()] = list.Memorize();
				}
			}
			//[2004/07/12]


			// オブジェクト比較
			public override bool Equals(object obj) {
				Memento target = obj as Memento;
				if (target == null) return false;

				// Compares this snapshot's table with the other snapshot's table through the
				// private overload below.
				return this.Equals(target.table);
			}
			//[2004/07/12]


			// ハッシュコード算出
			public override int GetHashCode() {
				return this.table.GetHashCode();
			}
			//[2004/07/12]


			// 変化情報比較
			private bool Equals(Hashtable target) {
				// 数チェック
				if (target.Keys.Count != this.table.Keys.Count) return false;


				// 内容をすべて比較する
				foreach(PlaneKey key in this.table.Keys) {
					// Each key needs a stored value equal to this one; together with the count
					// check, this makes the tables match entry for entry.
					if (!target.ContainsKey(key) || !target[key].Equals(this.table[key])) 
						return false;
				}
				
				return true;
			}
			//[2004/07/12]

		}


	}



	

}
