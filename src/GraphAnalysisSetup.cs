/*
 * Holds the full display setup of one analysis graph: an X axis, a collection of Y axes, cursor
 * and line state, preferences, annotations, pointers, notes and setup info, plus which Y axis is
 * active, left and right. Assign binds a VectorDataAnalyzer and passes its descriptors on to the
 * operation, annotation and pointer objects, and later axis edits reach annotations and pointers
 * through Sync and SetAxesName. Zoom, reverse, scale and polarity commands wrap the axes in
 * AxisSetupManipulation objects and call AnalysisFunctions. When a command succeeds, the state
 * from before the change is pushed onto a bounded undo list and the redo list is emptied. Handlers
 * on the operation object and the Y-axis collection keep the axis indices inside the current
 * Y-axis count. State is saved through the *IO properties for XML, through Pack/Unpack for
 * transport, and through Clone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using Agilent.B1500.DataModels;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using System.Drawing;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// グラフ解析設定クラス。
	/// </summary>
	[XmlRoot("GraphAnalysisSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class GraphAnalysisSetup : Agilent.B1500.InterOpModels.AutoMarshalByRefObject, IGraphAnalysisSetup, ICloneable
	{
		/// <summary>
		/// Yの数。
		/// </summary>
		public const int MaxYAxes = 8;

		/// <summary>
		/// 拡大縮小履歴バッファ(Undo)数
		/// </summary>
		private const int MaxUndoScalingBufferCount = 10;

		/// <summary>
		/// 拡大縮小履歴バッファ（Redo)数
		/// </summary>
		private const int MaxRedoScalingBufferCount = 10;


		/// <summary>
		/// The live X axis; the properties, the zoom commands and Pack all read and write this
		/// instance directly.
		/// </summary>
		private AxisSetup xAxis;
		/// <summary>
		/// Snapshot taken by PreserveXAxis; null until the first snapshot, and RestoreAxesSet does
		/// nothing while it is null.
		/// </summary>
		private AxisSetup preservedXAxis;
		/// <summary>
		/// Live Y axes; CountChanged on this collection triggers UpdateYAxisIndices, so every
		/// constructor and setter that creates it must attach the handler.
		/// </summary>
		private AxisSetupCollection yAxes;
		/// <summary>
		/// Snapshot counterpart of yAxes, compared by IsEquivalentAxes and applied by
		/// RestoreAxesSet.
		/// </summary>
		private AxisSetupCollection preservedYAxes;
		/// <summary>
		/// Bound data source; null until Assign runs, and the copy constructor shares the same
		/// instance with the original.
		/// </summary>
		private VectorDataAnalyzer vector;
		/// <summary>
		/// Descriptors cached by Assign; IsValidAxesDescriptors checks incoming axes against this
		/// set, whereas the public Descriptors property asks the vector again.
		/// </summary>
		private IDatumDescriptorSet descriptors;
		private GraphOperationSetup operation;
		private GraphPreferenceSetup preferences;
		private GraphAnnotationSetup annotations;
		private GraphPointerSetup pointers;
		/// <summary>
		/// Y-axis index used when neither analysis line is active and unfixed; -1 means no Y axis
		/// is chosen.
		/// </summary>
		private int defaultYAxisIndex;

		/// <summary>
		/// Index of the Y axis on the left; -1 when unset or when there are no Y axes, otherwise
		/// kept between 0 and Count-1 by ValidateLeftYAxisIndex.
		/// </summary>
		private int leftYAxisIndex;
		/// <summary>
		/// Index of the Y axis on the right; -1 unless there are at least two Y axes, and never 0
		/// after validation, because index 0 is reserved for the left side.
		/// </summary>
		private int rightYAxisIndex;
		/// <summary>
		/// Free-text notes, stored as one tab-joined string for XML and transport, so a note that
		/// itself contains a tab splits into two when read back.
		/// </summary>
		private List<string> notes;
		/// <summary>
		/// Master switch for graph operations: most zoom, scale and undo commands return false
		/// while it is false.
		/// </summary>
		private bool enabled;

		/// <summary>
		/// 設定情報。
		/// </summary>
		public SetupInfo setupInfo;

		/// <summary>
		/// 拡大縮小履歴バッファ(Undo)
		/// </summary>
		private List<RangeScalePlane> undoScalingBuffer;

		/// <summary>
		/// 拡大縮小履歴バッファ（Redo)
		/// </summary>
		private List<RangeScalePlane> redoScalingBuffer;

		/// <summary>
		/// GraphAnalysisSetupクラスの新しいインスタンスを初期化する。
		/// </summary>
		public GraphAnalysisSetup()
		{
			// Starts with empty axes; Assign supplies the data descriptors later.
			xAxis = new AxisSetup();
			yAxes = new AxisSetupCollection();
			// Attached before any Y axis is added, so every later change in count clamps the
			// stored axis indices.
			yAxes.CountChanged += this.YAxes_CountChanged;

			descriptors = new DatumDescriptorSet();
			vector = null;
			preservedXAxis = null;
			preservedYAxes = null;

			// -1 marks "no axis" for all three indices until a Y axis exists and an event or a
			// load sets them.
			defaultYAxisIndex = -1;
			leftYAxisIndex = -1;
			rightYAxisIndex = -1;
			enabled = false;

			operation = new GraphOperationSetup();
			preferences = new GraphPreferenceSetup();
			// Attached before CopyXAxisSetup and CopyYAxesSetup, so the operation object raises
			// line events to this instance from the start.
			operation.ActiveLineChanged += this.Operation_ActiveLineChanged;
			operation.LineFixChanging += this.Operation_LineFixChanging;

			operation.CopyXAxisSetup(xAxis);
			operation.CopyYAxesSetup(yAxes);

			annotations = new GraphAnnotationSetup();
			pointers = new GraphPointerSetup();
			notes = new List<string>();
			setupInfo = new SetupInfo();

			// The undo and redo lists hold RangeScalePlane snapshots, oldest first and newest
			// last; each is limited to ten entries.
			undoScalingBuffer = new List<RangeScalePlane>();
			redoScalingBuffer = new List<RangeScalePlane>();
		}

		/// <summary>
		/// GraphAnalysisSetupクラスの新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="argVector"></param>
		public GraphAnalysisSetup(VectorDataAnalyzer argVector)
			: this()
		{
			Assign(argVector);
		}

		/// <summary>
		/// GraphAnalysisSetupクラスの新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="org">元となるクラス。</param>
		protected GraphAnalysisSetup(GraphAnalysisSetup org)
		{
			// Axes, operation, preferences, annotations and pointers are cloned, so editing the
			// copy leaves the original's settings untouched.
			xAxis = (AxisSetup)org.xAxis.Clone();
			yAxes = (AxisSetupCollection)org.yAxes.Clone();
			// The cloned collection needs its own subscription; a handler on the original's
			// collection would update the original, not this copy.
			yAxes.CountChanged += this.YAxes_CountChanged;

			defaultYAxisIndex = org.defaultYAxisIndex;
			leftYAxisIndex = org.leftYAxisIndex;
			rightYAxisIndex = org.rightYAxisIndex;
			enabled = org.enabled;

			operation = (GraphOperationSetup)org.operation.Clone();
			preferences = (GraphPreferenceSetup)org.preferences.Clone();
			// The handlers are re-attached on the cloned operation so that its line events update
			// this copy's indices.
			operation.ActiveLineChanged += this.Operation_ActiveLineChanged;
			operation.LineFixChanging += this.Operation_LineFixChanging;

			// The data source, descriptors and setupInfo are shared by reference with the original
			// rather than cloned.
			vector = org.vector;
			descriptors = org.descriptors;
			operation.CopyXAxisSetup(xAxis);
			operation.CopyYAxesSetup(yAxes);

			annotations = (GraphAnnotationSetup)org.annotations.Clone();
			pointers = (GraphPointerSetup)org.pointers.Clone();
			notes = new List<string>(org.notes);
			setupInfo = org.setupInfo;

			// New lists, so pushing or popping undo and redo entries on the copy does not change
			// the original's lists; the entries themselves are the same objects.
			undoScalingBuffer = new List<RangeScalePlane>(org.undoScalingBuffer);
			redoScalingBuffer = new List<RangeScalePlane>(org.redoScalingBuffer);
		}

		#region 特殊メソッド(非公開メソッド)

		/// <summary>
		/// データをセットする。
		/// </summary>
		/// <param name="argVector"></param>
		public void Assign(VectorDataAnalyzer argVector)
		{
			// A null source is rejected before any field changes, so a failed call leaves the
			// previous binding in place.
			if (argVector == null)
			{
				throw new ArgumentNullException();
			}

			vector = argVector;
			descriptors = vector.GetDescriptors();
			// Runs after descriptors is set, so the operation object is handed an up-to-date pair
			// of setup and data.
			operation.Assign(this, vector);

			yAxes.SetDescriptors(descriptors);
			// Removing the handler before adding it means repeated Assign calls leave exactly one
			// subscription, not one per call.
			yAxes.CountChanged -= this.YAxes_CountChanged;
			yAxes.CountChanged += this.YAxes_CountChanged;

			// The axis names go to annotations and pointers only after yAxes has received the new
			// descriptors.
			annotations.SetAxesName(xAxis, yAxes);
			pointers.SetAxesName(xAxis, yAxes);
			pointers.SetMarker(operation.Marker);
			pointers.SetVectorData(vector);
		}

		/// <summary>
		/// 複製する。
		/// </summary>
		/// <returns>複製。</returns>
		public object Clone()
		{
			// Delegates to the protected copy constructor, which defines what is cloned and what
			// is shared.
			return new GraphAnalysisSetup(this);
		}

		#region 軸範囲値継承関連

		/// <summary>
		/// 現在の軸設定状態を保存する
		/// </summary>
		public void PreserveAxesSet()
		{
			// Snapshots both axes so that a later RestoreAxesSet or IsEquivalentAxes works on a
			// consistent pair.
			PreserveXAxis();
			PreserveYAxes();
		}

		/// <summary>
		/// X軸設定状態を保存する
		/// </summary>
		private void PreserveXAxis()
		{
			preservedXAxis = (AxisSetup)xAxis.Clone();
		}

		/// <summary>
		/// Y軸設定状態を保存する
		/// </summary>
		private void PreserveYAxes()
		{
			preservedYAxes = (AxisSetupCollection)yAxes.Clone();
		}

		/// <summary>
		/// 保存された軸設定を反映する。
		/// グループ等に設定の有る軸は軸設定情報は否適用
		/// </summary>
		public void RestoreAxesSet()
		{
			// With no snapshot, or with only one half of it, the method leaves the axes as they
			// are.
			if (preservedXAxis == null ||
				preservedYAxes == null)
			{
				return;
			}

			// If any preserved axis fails Verify, the whole restore is dropped, so the axes never
			// end up half restored.
			try
			{
				preservedXAxis.Verify();
				for (int i = 0; i < preservedYAxes.Count; i++)
				{
					preservedYAxes[i].Verify();
				}
			}
			catch
			{
				return;
			}

			this.xAxis.SetValues(preservedXAxis);
			this.yAxes.SetValues(preservedYAxes.Items);

			// Plane keys are cleared before annotations and pointers re-read the axes, so they
			// attach to fresh keys rather than stale ones.
			ResetPlaneKey(this.yAxes);
			this.annotations.SetAxesPlaneKey(this.yAxes);
			this.annotations.Sync(this.xAxis, this.yAxes.Items);
			this.annotations.SetAxesName(this.xAxis, this.yAxes);

			this.pointers.SetAxesPlaneKey(this.yAxes);
			this.pointers.Sync(this.xAxis, this.yAxes.Items);
			this.pointers.SetAxesName(this.xAxis, this.yAxes);

			// Both scaling histories are cleared, because their snapshots describe axis ranges
			// from before the restore.
			ClearRedoScalingBuffer();
			ClearUndoScalingBuffer();

		}

		/// <summary>
		/// 他のGraphAnalysisSetup から可能なら軸設定情報を適用する。
		/// </summary>
		/// <param name="original"></param>

		public void InheritAxesSetup(IGraphAnalysisSetup original)
		{
			// Inheriting happens only from another GraphAnalysisSetup whose preserved axes match
			// this one's and when both setups are enabled; see IsEquivalentAxes.
			GraphAnalysisSetup	s = original as GraphAnalysisSetup;
			if (s != null											// Graphなら
				&& IsEquivalentAxes(s))								// 適用条件が一致しており
			{
				IAxisSetup				xAxis = original.XAxis;
				IAxisSetup[]			yAxes = (IAxisSetup[])original.YAxes.ToArray();
				// Every source axis descriptor must exist in this graph's cached descriptors;
				// otherwise nothing is applied.
				if (IsValidAxesDescriptors(xAxis, yAxes))			// 軸設定がこのグラフに適用可能なら
				{
					// Only the two scale and range exceptions are swallowed; if the X axis is
					// applied and the Y axes then throw one of them, the X change stays.
					try
					{
						this.xAxis.SetValues(xAxis);
						this.yAxes.SetValues(yAxes);
					}
					catch (InvalidScaleTypeException)
					{
						// スケール不正に関してはあきらめて黙殺する。
					}
					catch (InvalidAxisValueRangeException)
					{
						// 存在しない範囲値に関してはあきらめて黙殺する。
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// 軸設定されている軸値を、結果情報へ反映させる
		/// </summary>
		public void SyncAxes()
		{
			// Works on clones, so plane-key resets and checks never touch the live axes; only
			// annotations and pointers are updated.
			AxisSetup	dXAxis = (AxisSetup)this.xAxis.Clone();
			AxisSetupCollection	 dYAxes = (AxisSetupCollection)this.yAxes.Clone();

			try
			{
				dXAxis.Verify();
				// If any cloned axis fails Verify, annotations and pointers keep their previous
				// axis data.
				for (int i = 0; i < dYAxes.Count; i++)
				{
					dYAxes[i].Verify();
				}
			}
			catch
			{
				return;
			}

			ResetPlaneKey(dYAxes);
			this.annotations.SetAxesPlaneKey(dYAxes);
			this.annotations.Sync(dXAxis, dYAxes.Items);
			this.annotations.SetAxesName(dXAxis, dYAxes);

			this.pointers.SetAxesPlaneKey(dYAxes);
			this.pointers.Sync(dXAxis, dYAxes.Items);
			this.pointers.SetAxesName(dXAxis, dYAxes);
		}

		#region IGraphAnalysisSetup メンバ

		/// <summary>
		/// Checks an axis set without applying it: null arguments throw, and the first axis that
		/// fails Verify throws from here.
		/// </summary>
		void IGraphAnalysisSetup.VerifyAxesSetup(IAxisSetup xAxis, IAxisSetup[] yAxes)
		{
			// 引数のnull済みの確認
			Throw.ForNullArgs(xAxis, yAxes);

			// それぞれの軸設定情報を確認
			xAxis.Verify();
			foreach (IAxisSetup yAxis in yAxes)
			{
				yAxis.Verify();
			}
		}

		/// <summary>
		/// Returns editable copies in which every axis, X included, shares one AxisScaleSyncerSet;
		/// annotations and pointers are re-keyed to the cloned Y axes.
		/// </summary>
		void IGraphAnalysisSetup.CloneAxesSetup(out IAxisSetup xAxis, out IAxisSetup[] yAxes)
		{
			AxisSetup	newXAxis = (AxisSetup)this.xAxis.Clone();
			AxisSetupCollection	newYAxes = (AxisSetupCollection)this.yAxes.Clone();

			// Plane keys are reset on the clones before annotations and pointers take them, so
			// those objects refer to the new copies.
			ResetPlaneKey(newYAxes);
			this.annotations.SetAxesPlaneKey(newYAxes);
			this.pointers.SetAxesPlaneKey(newYAxes);

			AxisScaleSyncerSet	syncerSet = new AxisScaleSyncerSet();
			xAxis = new AxisSetupManipulation(newXAxis, syncerSet);
			yAxes = new IAxisSetup[newYAxes.Count];
			for (int i = 0; i < yAxes.Length; i++)
			{
				yAxes[i] = new AxisSetupManipulation(newYAxes[i], syncerSet);
			}
		}

		/// <summary>
		/// Copies the new values into the live axes and then lets annotations and pointers follow;
		/// unlike RestoreAxesSet, the scaling histories are not cleared.
		/// </summary>
		void IGraphAnalysisSetup.UpdateAxesSetup(IAxisSetup newXAxis, IAxisSetup[] newYAxes)
		{
			Throw.ForNullArgs(newXAxis, newYAxes);

			// まずはこのまま
			xAxis.SetValues(newXAxis);
			yAxes.SetValues(newYAxes);

			// 注釈情報の更新
			annotations.Sync(newXAxis, newYAxes);
			annotations.SetAxesName(xAxis, yAxes);

			// ポインタ情報の更新
			pointers.Sync(newXAxis, newYAxes);
			pointers.SetAxesName(xAxis, yAxes);
		}

		/// <summary>
		/// ScalePlaneKey を全解除する。
		/// </summary>
		/// <param name="yAxis">YAxis の指定</param>
		private void ResetPlaneKey(AxisSetupCollection yAxis)
		{
			// Gives each Y axis a newly constructed PlaneKey; an empty collection is left
			// unchanged.
			for (int i = 0; i < yAxis.Count; i++)
			{
				yAxis[i].SetPlaneKey(new PlaneKey());
			}
		}

		/// <summary>
		/// スケールを指定スケールにコアースする。
		/// </summary>
		/// <param name="newXAxis"></param>
		/// <param name="newYAxes"></param>
		public void CoerceScale(IAxisSetup newXAxis, IAxisSetup[] newYAxes)
		{
			// Both arguments are required; with false as the second argument only the scale is
			// coerced, whereas CoerceScaleByData passes true.
			if (newXAxis == null || newYAxes == null)
			{
				throw new ArgumentNullException();
			}
			xAxis.CoerceScale(newXAxis, false);
			yAxes.CoerceScale(newYAxes, false);
		}

		/// <summary>
		/// スケールを指定スケール、下限値、上限値にコアースする。
		/// ｘ、ｙそれぞれにデータ値が格納されている領域を指定して軸設定情報を更新する。
		/// </summary>
		/// <param name="newXAxis"></param>
		/// <param name="newYAxes"></param>
		public bool CoerceScaleByData(IAxisSetup newXAxis, IAxisSetup[] newYAxes)
		{
			if (newXAxis == null || newYAxes == null)
			{
				throw new ArgumentNullException();
			}
			// The && short-circuits: if the X axis cannot be coerced, the Y axes are not touched
			// and false is returned.
			return xAxis.CoerceScale(newXAxis, true) && yAxes.CoerceScale(newYAxes, true);
		}

		/// <summary>
		/// 軸設定されたデータの内容チェック。
		/// </summary>
		/// <param name="xAxis"></param>
		/// <param name="yAxes"></param>
		/// <returns></returns>
		private bool IsValidAxesDescriptors(IAxisSetup xAxis, IAxisSetup[] yAxes)
		{
			// 引数のnull済みの確認
			Throw.ForNullArgs(xAxis, yAxes);

			// &= does not short-circuit, so every descriptor is checked even after one is missing;
			// the result is true only when all are present.
			bool ret = true;
			ret &= descriptors.Contains(xAxis.Descriptor);
			for (int i = 0; i < yAxes.Length; i++)
			{
				ret &= descriptors.Contains(yAxes[i].Descriptor);
			}

			return ret;
		}

		/// <summary>
		/// 軸設定情報継承可能なら判定。
		/// </summary>
		/// <param name="target"></param>
		private bool IsEquivalentAxes(GraphAnalysisSetup target)
		{
			// The snapshots are taken lazily, so the comparison sees the state at the first call,
			// not the current axes, unless PreserveAxesSet runs again.
			if (this.preservedXAxis == null)
			{
				// このプロパティが初めて変更されたとき、updateが呼ばれて、変更が反映される。
				// そして、updateはupdate->AxesSetupBoxの更新->この依存継ぎ->update->・・・
				// となって、もろに無限ループする。
				// そこで、初回はpreserveXAxis、preservedYAxesをここで設定。
				// 
				// そして、ここで設定するのは、GraphAnalysisSetupのインスタンスに対して
				// 1回しか呼ばれない状況を期待してのこと。
				// マルチプル対応の場合に2回以上ここを通った場合の保障なし。
				PreserveXAxis();
			}
			if (this.preservedYAxes == null)
			{
				PreserveYAxes();
			}
			if (target.preservedXAxis == null)
			{
				target.PreserveXAxis();
			}
			if (target.preservedYAxes == null)
			{
				target.PreserveYAxes();
			}

			AxisSetup thisXAxis = this.preservedXAxis;
			AxisSetup sXAxis = target.preservedXAxis;
			AxisSetupCollection thisYAxes = this.preservedYAxes;
			AxisSetupCollection sYAxes = target.preservedYAxes;
			bool ret = true;
			// Equivalence needs both graphs enabled and the same number of Y axes before any
			// axis-by-axis comparison is done.
			ret &= this.enabled && target.enabled;
			ret &= thisYAxes.Count == sYAxes.Count;
			if (ret)
			{
				// Y axes are compared by position: with two axes each, this[0] must match
				// target[0] and this[1] must match target[1].
				ret &= thisXAxis.IsEquivalent(sXAxis);
				for (int i = 0; i < thisYAxes.Count; i++)
				{
					ret &= thisYAxes[i].IsEquivalent(sYAxes[i]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Wraps each Y axis, and all the wrappers of one call share a single new
		/// AxisScaleSyncerSet; callers build a whole array and then take one element from it.
		/// </summary>
		private AxisSetupManipulation[] CreateAxisManipulations(AxisSetupCollection axes)
		{
			AxisScaleSyncerSet syncerSet = new AxisScaleSyncerSet();
			AxisSetupManipulation[] axisManipulations = new AxisSetupManipulation[axes.Count];
			for (int i = 0; i < axisManipulations.Length; i++)
			{
				axisManipulations[i] = new AxisSetupManipulation(axes[i], syncerSet);
			}
			return axisManipulations;
		}

		#region internal な UI 用メソッド

		/// <summary>
		/// データが存在するかどうか。
		/// </summary>
		/// <returns></returns>
		internal bool HasData()
		{
			// vector が null より、
			// vector.GetDataCount が 0 以下なら、どっちもデータなし。
			return vector != null && vector.GetDataCount() > 0;
		}

		#endregion

		#endregion

		#region プロパティ

		/// <summary>
		/// データの数の参照。
		/// </summary>
		[XmlIgnore]
		public int PartitionSize
		{
			get
			{
				// With no data bound the size is reported as 0 instead of failing.
				if (vector == null)
				{
					return 0;
				}
				return vector.GetDataPartitionSize();
			}
		}

		/// <summary>
		/// 参照されているデータの記述子の参照。
		/// </summary>
		[XmlIgnore]
		public IDatumDescriptorSet Descriptors
		{
			get
			{
				// Returns an empty set when no data is bound; otherwise the descriptors are
				// fetched from the vector on each read, not taken from the cached field.
				if (vector == null)
				{
					return new DatumDescriptorSet();
				}
				return vector.GetDescriptors();
			}
		}

		/// <summary>
		/// グラフ機能の動作の参照/設定。
		/// </summary>
		[XmlIgnore]
		public bool Enabled
		{
			get { return enabled; }
			// Also passes the new flag to the operation object, which EnabledIO does not do.
			set
			{
				enabled = value;
				operation.CopyGraphEnabled(value);
			}
		}

		/// <summary>
		/// グラフ機能の動作（ファイル入出力用）の参照/設定。
		/// </summary>
		[XmlElement("GraphAnalysisSetup.Enabled")]
		public bool EnabledIO
		{
			// Used by XML serialization; it sets only the field, so the operation object does not
			// learn of a value read here.
			get { return enabled; }
			set { enabled = value; }
		}

		/// <summary>
		/// Y軸（全て）に対して、自動スケーリングを行う。
		/// </summary>
		/// <param name="xBand">データのX軸の分布情報。</param>
		/// <param name="yBands">データのY軸の分布情報。</param>
		/// <returns>成功したら true、失敗したら false。</returns>
		public bool OptimizeScales(DataBandSet xBand, DataBandSet[] yBands)
		{
			// The X result seeds ret, and |= makes the method return true if the X axis or any Y
			// axis was rescaled.
			bool ret = AnalysisFunctions.OptimizeScale(xAxis, xBand, preferences.GridNumberFixity);
			// The Y axes are scaled only when there is one band per axis; with a mismatch just the
			// X axis is optimized.
			if (yAxes.Count == yBands.Length)
			{
				// Axes in the same group receive the union of their bands, so grouped axes end up
				// with one common range.
				yBands = MergeSharingBands(yBands);
				for (int i = 0; i < yAxes.Count; i++)
				{
					ret |= AnalysisFunctions.OptimizeScale(yAxes[i], yBands[i], preferences.GridNumberFixity);
				}
			}
			return ret;
		}

		// 単発で、処理を渡すVｙ軸指定版
		/// <summary>
		/// Y軸（指定した軸）に対して、自動スケーリングを行う。
		/// </summary>
		/// <param name="xBand">データのX軸の分布情報。</param>
		/// <param name="yBand">データのY軸の分布情報。</param>
		/// <param name="yIndex">指定したY軸のインデックス</param>
		/// <returns>成功したら true、失敗したら false。</returns>
		public bool OptimizeScales(DataBandSet xBand, DataBandSet yBand, int yIndex)
		{
			// An index beyond the last Y axis returns false without scaling even the X axis.
			if (yIndex >= yAxes.Count)
			{
				return false;
			}
			bool ret = AnalysisFunctions.OptimizeScale(xAxis, xBand, preferences.GridNumberFixity);
			// The single band is applied to the requested axis and to every axis in its group, so
			// shared axes stay aligned.
			int[] sharingIndices = GetSharingIndices(yAxes, yIndex);
			for (int j = 0; j < sharingIndices.Length; j++)
			{
				ret |= AnalysisFunctions.OptimizeScale(yAxes[sharingIndices[j]], yBand, preferences.GridNumberFixity);
			}
			return ret;
		}

		private DataBandSet[] MergeSharingBands(DataBandSet[] yBands)
		{
			// Builds a band per axis, where grouped axes all receive one merged band. Example:
			// with groups [[0,2],[1]], slot 0 and slot 2 both get Union(band0, band2), and slot 1
			// keeps band1.
			DataBandSet[] dRet = new DataBandSet[yBands.Length];
			int[][] allGroupIndices = GroupSharingIndices(yAxes);
			foreach (int[] celGroupIndices in allGroupIndices)
			{
				DataBandSet currSet = yBands[celGroupIndices[0]];
				if (celGroupIndices.Length == 1)
				{
					dRet[celGroupIndices[0]] = currSet;							// 他者とグループ化していない軸はそのまま代入、とする。
				}
				else
				{
					// k starts at 0, so the first band is united with itself once before the rest
					// of the group is added.
					for (int k = 0; k < celGroupIndices.Length; k++)
					{
						currSet = DataBandSet.Union(currSet, yBands[celGroupIndices[k]]);
					}														// グループ化されている軸同士の Y方向UNION
					for (int k = 0; k < celGroupIndices.Length; k++)		// UNIONした軸を、グループ化されている軸分代入。
					{
						dRet[celGroupIndices[k]] = currSet;
					}
				}
			}
			return dRet;
		}

		/// <summary>
		/// Partitions Y-axis indices by GroupName, ignoring axes whose name equals NullGroupName.
		/// Example: names A, none, A, B give [[0,2],[1],[3]].
		/// </summary>
		private static int[][] GroupSharingIndices(IAxisSetupCollection yAxes)
		{
			ArrayList dRet = new ArrayList();
			ArrayList processedIndices = new ArrayList();
			for (int i = 0; i < yAxes.Count; i++)
			{
				if (!processedIndices.Contains(i))
				{
					string sharingName = yAxes[i].GroupName;
					ArrayList curSharing = new ArrayList(new int[] { i });
					// An axis without a group stays a one-element group, and the inner scan is
					// skipped.
					if (!sharingName.Equals(AxisSetup.NullGroupName))
					{
						for (int j = i + 1; j < yAxes.Count; j++)
						{
							if (sharingName.Equals(yAxes[j].GroupName))
							{
								curSharing.Add(j);
								// Later members are marked as processed, so they do not start a
								// duplicate group when the outer loop reaches them.
								processedIndices.Add(j);
							}
						}
					}

					dRet.Add(curSharing.ToArray(typeof(int)));
					processedIndices.Add(i);
				}
			}

			return (int[][])dRet.ToArray(typeof(int[]));
		}

		/// <summary>
		/// Returns the requested index first, followed by the other members of its group in
		/// ascending order. Example: with names A, none, A, asking for 2 gives [2,0].
		/// </summary>
		private static int[] GetSharingIndices(IAxisSetupCollection yAxes, int yIndex)
		{
			string sharingName = yAxes[yIndex].GroupName;
			ArrayList dRet = new ArrayList(new object[] { yIndex });
			if (!sharingName.Equals(AxisSetup.NullGroupName))
			{
				for (int i = 0; i < yAxes.Count; i++)
				{
					if (i != yIndex
						&& sharingName.Equals(yAxes[i].GroupName))
					{
						dRet.Add(i);
					}
				}
			}

			return (int[])dRet.ToArray(typeof(int));
		}

		/// <summary>
		/// Builds one array entry per Y axis in collection order, from each axis's Range.
		/// </summary>
		private QualifiedDoubleRange[] GetYAxesRange()
		{
			QualifiedDoubleRange[] dRet = new QualifiedDoubleRange[yAxes.Count];
			for (int i = 0; i < yAxes.Count; i++)
			{
				dRet[i] = yAxes[i].Range;
			}
			return dRet;
		}

		/// <summary>
		/// Builds one array entry per Y axis in collection order, from each axis's ScaleType.
		/// </summary>
		private ScaleDescriptorBase[] GetYAxesScale()
		{
			ScaleDescriptorBase[] dRet = new ScaleDescriptorBase[yAxes.Count];
			for (int i = 0; i < yAxes.Count; i++)
			{
				dRet[i] = yAxes[i].ScaleType;
			}
			return dRet;
		}

		/// <summary>
		/// 自動スケールの実行。
		/// </summary>
		public void ProcessAutoScale()
		{
			// The active index is read before the data check, but no data still throws
			// InvalidOperationException rather than returning.
			int currentYAxesIndex = GetActiveYAxisIndex();

			if (vector == null)
			{
				throw new InvalidOperationException();
			}
			// Disabled graphs and graphs without an active Y axis are silently left as they are.
			if (!enabled || currentYAxesIndex < 0)
			{
				return;
			}

			// Only the X axis and the active Y axis are auto-scaled; each gets its own new syncer
			// set.
			AnalysisFunctions.DoAutoScale(vector,
				new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes)[currentYAxesIndex], preferences.GridNumberFixity);
		}

		/// <summary>
		/// ズームイン。
		/// </summary>
		/// <returns>成功したら true、失敗したら false。</returns>
		public bool ZoomIn()
		{
			// The same guard pattern as ZoomOut and ZoomToRectActive: disabled or no active Y axis
			// means false with no change.
			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			AnalysisCursor cursor = operation.ActiveCursor;
			// The snapshot is taken before the zoom, so undo returns to the view shown before this
			// command.
			RangeScalePlane undoScalingBufferItem = new RangeScalePlane(this.xAxis, this.yAxes);
			// The zoom is centred on the active cursor, using its X value and its Y value for the
			// active axis.
			if (AnalysisFunctions.ZoomIn(cursor.GetXValue(), cursor.GetYValue(currentYAxesIndex),
				new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes)[currentYAxesIndex]))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoScalingBufferItem))
				{
					return false;
				}
				// Any new successful zoom discards the redo history, as in a typical undo stack.
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// ズームアウト。
		/// </summary>
		/// <returns>成功したら true、失敗したら false。</returns>
		public bool ZoomOut()
		{
			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			AnalysisCursor cursor = operation.ActiveCursor;
			// The snapshot is taken before zooming out, so undo returns to the range shown before
			// this command.
			RangeScalePlane undoScalingBufferItem = new RangeScalePlane(this.xAxis, this.yAxes);
			// Mirrors ZoomIn: the centre is the active cursor position on the X axis and on the
			// active Y axis.
			if (AnalysisFunctions.ZoomOut(cursor.GetXValue(), cursor.GetYValue(currentYAxesIndex),
				new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes)[currentYAxesIndex]))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoScalingBufferItem))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Cursorで囲まれた長方形。
		/// </summary>
		public RectangleF SelectedRect
		{
			// Bounds of the selection made with the cursors, read by ZoomToRect; callers set it
			// before they zoom.
			get;
			set;
		}

		/// <summary>
		/// 長方形ズームイン(allYAxesがfalseの場合)
		/// 全Ｙ軸(allYAxesがtrueの場合)
		/// </summary>
		/// <param name="allYAxes">全Ｙ軸か否か</param>
		/// <returns></returns>
		public bool ZoomToRect(bool allYAxes)
		{
			// true zooms every Y axis to the selected area; false zooms only the active one.
			if (allYAxes)
			{
				return ZoomToRectAll();
			}
			return ZoomToRectActive();
		}

		/// <summary>
		/// ズームを、特定のＹ軸に対して実行する。	
		/// </summary>
		/// <returns> 成功したかどうか。 </returns>
		private bool ZoomToRectActive()
		{
			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			RangeScalePlane undoScalingBufferItem = new RangeScalePlane(this.xAxis, this.yAxes);
			RectangleF rect = this.SelectedRect;
			// The corners are passed as left, top, right and bottom, taken from SelectedRect's X
			// and Y plus its width and height.
			if (AnalysisFunctions.ZoomToRect(rect.X, this.SelectedRect.Y, this.SelectedRect.X + this.SelectedRect.Width, this.SelectedRect.Y + this.SelectedRect.Height,
				new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes)[currentYAxesIndex]))
			{
				if (!AddUndoScalingBuffer(undoScalingBufferItem))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// ズームを、全てのＹ軸、もしあれば第２Ｙ軸に対して実行する。	
		/// </summary>
		/// <returns> 成功したかどうか。 </returns>
		private bool ZoomToRectAll()
		{
			if (!enabled)
			{
				return false;
			}

			// A local copy is taken, because the loop below may replace the rectangle for later
			// axes.
			RectangleF rect = this.SelectedRect;

			RangeScalePlane undoScalingBufferItem = new RangeScalePlane(this.xAxis, this.yAxes);

			bool ret = false;
			// Remembers the group names already zoomed, so each group is handled once, through its
			// first member.
			List<string> overlapGroupName = new List<string>();

			for (int i = 0; i < yAxes.Count; i++)
			{
				if (this.yAxes[i] != null)
				{
					// Axes with an empty GroupName are zoomed one by one; grouped axes are zoomed
					// only for the first member found.
					if (this.yAxes[i].GroupName == string.Empty || !overlapGroupName.Contains(this.yAxes[i].GroupName))
					{
						QualifiedDoubleRange dXAxisRange = this.XAxis.Range;
						// For every Y axis after index 0, the horizontal extent is set to 0
						// through 1 and the selected vertical extent is kept.
						if (i > 0)
						{
							rect = new RectangleF(0.0f, rect.Top, 1.0f, rect.Height);
						}
						// |= means one successful zoom on any axis is enough for an undo entry.
						ret |= AnalysisFunctions.ZoomToRect(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height,
							new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes)[i]);

						if (this.yAxes[i].GroupName != string.Empty)
						{
							overlapGroupName.Add(this.yAxes[i].GroupName);
						}
					}
				}
			}

			//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
			if (ret)
			{
				if (!AddUndoScalingBuffer(undoScalingBufferItem))
				{
					return false;
				}
				ClearRedoScalingBuffer();
			}

			return ret;
		}

		/// <summary>
		/// Undo的な挙動。
		/// </summary>
		/// <returns></returns>
		public bool UndoScaling()
		{
			//Undo Buffer が無かった
			if (undoScalingBuffer.Count <= 0)
			{
				// An empty undo list returns false before the enabled and active-axis checks are
				// reached.
				return false;
			}

			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			AnalysisCursor cursor = operation.ActiveCursor;

			//Undo Buffer から最終要素を取り出す
			RangeScalePlane undoScalingBufferItem;
			// The newest snapshot is at the end of the list.
			undoScalingBufferItem = undoScalingBuffer[undoScalingBuffer.Count - 1];

			//現在のスケールバッファ情報
			RangeScalePlane redoScalingBufferItem;
			// The current view is captured before it is overwritten, so RedoScaling can return to
			// it.
			redoScalingBufferItem = new RangeScalePlane(this.xAxis, this.yAxes);

			// Undo Buffer から最終要素を取り出してスケール
			AnalysisFunctions.ScaleByRangeScalePlane(undoScalingBufferItem,
					new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes));

			// Undo( Accumulation) Bufferから最終要素を除去する。
			undoScalingBuffer.Remove(undoScalingBufferItem);

			// The undo entry is already gone here, so a failed push onto the redo list loses that
			// state.
			if (!AddRedoScalingBuffer(redoScalingBufferItem))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Redo的な挙動。
		/// </summary>
		/// <returns></returns>
		public bool RedoScaling()
		{
			//Redo Buffer が無かった
			if (redoScalingBuffer.Count <= 0)
			{
				return false;
			}

			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			AnalysisCursor cursor = operation.ActiveCursor;

			//Redo Buffer から最終要素を取り出す
			RangeScalePlane redoScalingBufferItem;
			// Mirrors UndoScaling: the last redo entry is applied and the current view is pushed
			// onto the undo list.
			redoScalingBufferItem = redoScalingBuffer[redoScalingBuffer.Count - 1];

			//現在のスケールバッファ情報
			RangeScalePlane undoScalingBufferItem;
			undoScalingBufferItem = new RangeScalePlane(this.xAxis, this.yAxes);

			AnalysisFunctions.ScaleByRangeScalePlane(redoScalingBufferItem,
					new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet()), CreateAxisManipulations(yAxes));

			// Redo(accumulation) Bufferから最終要素を除去する。
			redoScalingBuffer.Remove(redoScalingBufferItem);

			// Pushing onto undo here does not clear the redo list, so redo can be repeated while
			// entries remain.
			if (!AddUndoScalingBuffer(undoScalingBufferItem))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 現在のスケールの状態を Undo(accumulation) バッファに入れる。
		/// 「FirstPointの指定座標へ」であればApplay時に、「現在の原点指定座標へ」であればApplayを離れた時に呼ばれる。
		/// </summary>
		/// <returns></returns>
		public bool AddCurrentRangeToUndoScalingBuffer()
		{
			// Records the present axes as an undo point, with no other change.
			RangeScalePlane currentRange = new RangeScalePlane(this.xAxis, this.yAxes);
			if (!AddUndoScalingBuffer(currentRange)) return false;
			return true;
		}

		/// <summary>
		/// スケールをUndoスケールバッファに入れる。
		/// </summary>
		/// <param name="range">座標範囲</param>
		/// <returns>成功したかどうか</returns>
		private bool AddUndoScalingBuffer(RangeScalePlane range)
		{
			// Appends the snapshot and, past ten entries, drops the oldest. Example: the eleventh
			// push removes index 0 and leaves ten.
			try
			{
				undoScalingBuffer.Add(range);
				if (undoScalingBuffer.Count > MaxUndoScalingBufferCount)
				{
					undoScalingBuffer.RemoveAt(0);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// スケールをRedoスケールバッファに入れる。
		/// </summary>
		/// <param name="range">座標範囲</param>
		/// <returns>成功したかどうか</returns>
		private bool AddRedoScalingBuffer(RangeScalePlane range)
		{
			// Same ten-entry limit as the undo list, with the oldest entry dropped first.
			try
			{
				redoScalingBuffer.Add(range);
				if (redoScalingBuffer.Count > MaxRedoScalingBufferCount)
				{
					redoScalingBuffer.RemoveAt(0);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Undoスケールバッファをクリアする
		/// </summary>
		public void ClearUndoScalingBuffer()
		{
			// Used together with ClearRedoScalingBuffer when the axes are replaced wholesale, as
			// RestoreAxesSet does.
			undoScalingBuffer.Clear();
		}

		/// <summary>
		/// Redoスケールバッファをクリアする
		/// </summary>
		public void ClearRedoScalingBuffer()
		{
			redoScalingBuffer.Clear();
		}

		/// <summary>
		/// 現在Undo（accumulation)可能か
		/// </summary>
		public bool CanUndoScaling
		{
			// Lets callers enable an undo action; note that UndoScaling can still return false
			// when the graph is disabled.
			get { return undoScalingBuffer.Count > 0; }
		}

		/// <summary>
		/// 現在Redo可能か
		/// </summary>
		public bool CanRedoScaling
		{
			// Counterpart of CanUndoScaling for the redo list.
			get { return redoScalingBuffer.Count > 0; }
		}

		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 取得時間
		/// </summary>
		public DateTime RecordTime { get; set; }

		/// <summary>
		/// 繰返処理番号
		/// </summary>
		public int IterationCount { get; set; }

		#endregion

		#region スケール機能

		/// <summary>
		/// 横軸レンジ反転
		/// </summary>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		public bool ReverseHorizontalAxisRange()
		{
			// Does not check enabled or the active axis; Y axis 0 is passed only as the required
			// partner to ReverseAxisRange, whose flags select the horizontal axis.
			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			AxisSetupManipulation y = CreateAxisManipulations(yAxes)[0];

			// The flags true and false ask for the X range to be reversed and the Y range to be
			// left alone.
			if (AnalysisFunctions.ReverseAxisRange(true, false, x, y))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoBuffer))
					return false;
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 縦軸レンジ反転
		/// </summary>
		/// <param name="allYAxes">全Y軸対象かどうか</param>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		public bool ReverseVerticalAxisRange(bool allYAxes)
		{
			if (!allYAxes)
			{
				// false reverses only the active Y axis; true reverses one axis per group, as done
				// in ReverseAllVerticalAxisRange.
				return ReverseActiveVerticalAxisRange();
			}
			return ReverseAllVerticalAxisRange();
		}

		/// <summary>
		/// 縦軸レンジ反転（アクティブ軸のみ）
		/// </summary>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		private bool ReverseActiveVerticalAxisRange()
		{
			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			AxisSetupManipulation y = CreateAxisManipulations(yAxes)[currentYAxesIndex];
			// The flags false and true reverse only the vertical range of the active axis.
			if (AnalysisFunctions.ReverseAxisRange(false, true, x, y))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoBuffer))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 縦軸レンジ反転（全Y軸対象）
		/// </summary>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		private bool ReverseAllVerticalAxisRange()
		{
			if (!enabled)
			{
				return false;
			}

			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			for (int i = 0; i < yAxes.Count; i++)
			{
				// Only the lowest index of each group is reversed; GetSharingIndices returns the
				// whole group, so Min() == i finds its first member.
				if (this.yAxes[i] != null && GetSharingIndices(yAxes, i).Min() == i)
				{
					AxisSetupManipulation y = CreateAxisManipulations(yAxes)[i];

					// The individual results are ignored: the undo point is pushed and true
					// returned whenever the list accepts the snapshot.
					AnalysisFunctions.ReverseAxisRange(false, true, x, y);
				}
			}

			//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
			if (!AddUndoScalingBuffer(undoBuffer))
			{
				return false;
			}
			ClearRedoScalingBuffer();
			return true;
		}

		/// <summary>
		/// 横軸スケール変更
		/// </summary>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		public bool SwitchHorizontalAxisScale()
		{
			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			AxisSetupManipulation y = CreateAxisManipulations(yAxes)[0];

			// The X scale is toggled, with linear becoming common log and any other scale becoming
			// linear, while Y axis 0 keeps its current scale.
			ScaleDescriptorBase yAxisScaleType = yAxes[0].ScaleType;
			ScaleDescriptorBase scale = xAxis.ScaleType.IsLinear() ? ScaleTypeSet.CommonLog : ScaleTypeSet.Linear;
			if (AnalysisFunctions.ChangeAxisScale(scale, yAxisScaleType,
				x, y))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoBuffer))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 縦軸スケール変更
		/// </summary>
		/// <param name="allYAxes">全Y軸対象かどうか</param>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		public bool SwitchVerticalAxisScale(bool allYAxes)
		{
			if (!allYAxes)
			{
				return SwitchActiveVerticalAxisScale();
			}
			return SwitchAllVerticalAxisScale();
		}

		/// <summary>
		/// 縦軸スケール変更（アクティブ軸のみ）
		/// </summary>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		private bool SwitchActiveVerticalAxisScale()
		{
			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			AxisSetupManipulation y = CreateAxisManipulations(yAxes)[currentYAxesIndex];
			ScaleDescriptorBase xAxisScaleType = this.xAxis.ScaleType;
			// Toggles only the active Y axis between linear and common log and passes the current
			// X scale unchanged.
			ScaleDescriptorBase scale = yAxes[currentYAxesIndex].ScaleType.IsLinear() ? ScaleTypeSet.CommonLog : ScaleTypeSet.Linear;
			if (AnalysisFunctions.ChangeAxisScale(xAxisScaleType, scale,
				x, y))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoBuffer))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 縦軸スケール変更（全Y軸対象）
		/// </summary>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		private bool SwitchAllVerticalAxisScale()
		{
			if (!enabled)
			{
				return false;
			}

			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			for (int i = 0; i < yAxes.Count; i++)
			{
				// As with reversing, each group is switched once through its lowest-index member,
				// and the results are not checked.
				if (this.yAxes[i] != null && GetSharingIndices(yAxes, i).Min() == i)
				{
					AxisSetupManipulation y = CreateAxisManipulations(yAxes)[i];
					ScaleDescriptorBase xAxisScaleType = this.xAxis.ScaleType;
					// Each Y axis is toggled from its own current scale, so mixed linear and log
					// axes each flip independently.
					ScaleDescriptorBase scale = yAxes[i].ScaleType.IsLinear() ? ScaleTypeSet.CommonLog : ScaleTypeSet.Linear;
					AnalysisFunctions.ChangeAxisScale(xAxisScaleType, scale,
						x, y);

				}
			}

			//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
			if (!AddUndoScalingBuffer(undoBuffer))
			{
				return false;
			}
			ClearRedoScalingBuffer();
			return true;
		}

		/// <summary>
		/// 横軸極性変更
		/// </summary>
		/// <param name="polarity">極性</param>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		public bool SwitchHorizontalAxisPolarity(AxisPolarity polarity)
		{
			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			AxisSetupManipulation y = CreateAxisManipulations(yAxes)[0];
			// Undefined for the Y argument asks for the X polarity alone to change.
			if (AnalysisFunctions.ChangeAxisPolarity(polarity, AxisPolarity.Undefined,
				x, y))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoBuffer))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 縦軸極性変更
		/// </summary>
		/// <param name="allYAxes">全Y軸対象かどうか</param>
		/// <param name="polarity">極性</param>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		public bool SwitchVerticalAxisPolarity(bool allYAxes, AxisPolarity polarity)
		{
			if (!allYAxes)
				return SwitchActiveVerticalAxisPolarity(polarity);
			return SwitchAllVerticalAxisPolarity(polarity);
		}

		/// <summary>
		/// 縦軸極性変更（アクティブ軸のみ）
		/// </summary>
		/// <param name="polarity">極性</param>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		private bool SwitchActiveVerticalAxisPolarity(AxisPolarity polarity)
		{
			int currentYAxesIndex = GetActiveYAxisIndex();
			if (!enabled || currentYAxesIndex < 0)
			{
				return false;
			}

			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			AxisSetupManipulation y = CreateAxisManipulations(yAxes)[currentYAxesIndex];
			// Undefined for the X argument limits the change to the active Y axis.
			if (AnalysisFunctions.ChangeAxisPolarity(AxisPolarity.Undefined, polarity,
				x, y))
			{
				//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
				if (!AddUndoScalingBuffer(undoBuffer))
				{
					return false;
				}
				ClearRedoScalingBuffer();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 縦軸極性変更（全Y軸対象）
		/// </summary>
		/// <param name="polarity">極性</param>
		/// <returns>成功の場合はtrue;失敗の場合はfalse</returns>
		private bool SwitchAllVerticalAxisPolarity(AxisPolarity polarity)
		{
			if (!enabled)
			{
				return false;
			}

			RangeScalePlane undoBuffer = new RangeScalePlane(this.xAxis, this.yAxes);

			AxisSetupManipulation x = new AxisSetupManipulation(xAxis, new AxisScaleSyncerSet());
			for (int i = 0; i < yAxes.Count; i++)
			{
				// One polarity change per group, through its lowest-index member; the undo point
				// is recorded whatever the individual results.
				if (this.yAxes[i] != null && GetSharingIndices(yAxes, i).Min() == i)
				{
					AxisSetupManipulation y = CreateAxisManipulations(yAxes)[i];
					AnalysisFunctions.ChangeAxisPolarity(AxisPolarity.Undefined, polarity,
						x, y);
				}
			}
			//成功の場合は、拡大縮小後のスケール設定をUndo(accumulation) Buffer へ送る
			if (!AddUndoScalingBuffer(undoBuffer))
			{
				return false;
			}
			ClearRedoScalingBuffer();
			return true;
		}

		#endregion

		#endregion

		#region イベント ハンドラ

		/// <summary>
		/// When the active line changes, the Y index of the newly active line is clamped and then
		/// written back through the fix-aware setter; the right index follows it.
		/// </summary>
		private void Operation_ActiveLineChanged(object sender, EventArgs e)
		{
			int aIndex = this.ValidateActiveYAxisIndex(this.GetYAxisIndexOfActiveLine());
			this.SetActiveYAxisIndex(aIndex);
			this.AdjustRightYAxisIndex(aIndex);
		}

		/// <summary>
		/// Here the index comes from the fix-aware getter but is written through the setter that
		/// ignores Fix, so the active line keeps the axis that was active before its fix state
		/// changed.
		/// </summary>
		private void Operation_LineFixChanging(object sender, EventArgs e)
		{
			int aIndex = this.ValidateActiveYAxisIndex(this.GetActiveYAxisIndex());
			this.SetYAxisIndexOfActiveLine(aIndex);
			this.AdjustRightYAxisIndex(aIndex);
		}

		/// <summary>
		/// With two or more Y axes, activating any axis from index 1 upward also makes it the right
		/// axis; index 0 never changes the right axis.
		/// </summary>
		private void AdjustRightYAxisIndex(int activeYAxisIndex)
		{
			if (this.yAxes.Count >= 2 && activeYAxisIndex >= 1)
			{
				this.rightYAxisIndex = activeYAxisIndex;
			}
		}

		private void YAxes_CountChanged(object sender, EventArgs e)
		{
			this.UpdateYAxisIndices();
		}

		/// <summary>
		/// Re-clamps every stored index after the Y-axis count changes, including both lines'
		/// indices, the default, the active index sent to the operation object, left and right.
		/// </summary>
		private void UpdateYAxisIndices()
		{
			// Assumes the operation object has at least two lines, as the other line-index helpers
			// do.
			AnalysisLine Line1 = operation.Lines[0];
			AnalysisLine Line2 = operation.Lines[1];
			Line1.SwitchLineYAxisIndex(ValidateActiveYAxisIndex(Line1.LineYAxisIndex));
			Line2.SwitchLineYAxisIndex(ValidateActiveYAxisIndex(Line2.LineYAxisIndex));
			defaultYAxisIndex = ValidateActiveYAxisIndex(defaultYAxisIndex);
			operation.CopyActiveYAxisIndex(ValidateActiveYAxisIndex(GetActiveYAxisIndex()));
			leftYAxisIndex = ValidateLeftYAxisIndex(leftYAxisIndex);
			rightYAxisIndex = ValidateRightYAxisIndex(rightYAxisIndex);
		}

		/// <summary>
		/// Clamps to 0 through Count-1, or returns -1 with no axes. Example: Count 3 turns 5 into 2
		/// and -1 into 0.
		/// </summary>
		private int ValidateActiveYAxisIndex(int index)
		{
			if (yAxes.Count >= 1)
			{
				index = Math.Min(Math.Max(0, index), yAxes.Count - 1);
			}
			else
			{
				index = -1;
			}
			return index;
		}

		/// <summary>
		/// Same clamping as the active index; kept separate so left-axis rules can change on their
		/// own.
		/// </summary>
		private int ValidateLeftYAxisIndex(int index)
		{
			if (yAxes.Count >= 1)
			{
				index = Math.Min(Math.Max(0, index), yAxes.Count - 1);
			}
			else
			{
				index = -1;
			}
			return index;
		}

		/// <summary>
		/// Needs at least two axes and clamps to 1 through Count-1. Example: Count 3 turns 0 into 1
		/// and 7 into 2; Count 1 gives -1.
		/// </summary>
		private int ValidateRightYAxisIndex(int index)
		{
			if (yAxes.Count >= 2)
			{
				index = Math.Min(Math.Max(1, index), yAxes.Count - 1);
			}
			else
			{
				index = -1;
			}
			return index;
		}

		#endregion

		#region プロパティ(IGraphAnalysisSetup)

		#region XAxis

		/// <summary>
		/// Returns the live axis, so changes made through it affect this setup directly.
		/// </summary>
		[XmlIgnore]
		public AxisSetup XAxis
		{
			get
			{
				return xAxis;
			}
		}

		[XmlIgnore]
		IAxisSetup IGraphAnalysisSetup.XAxis
		{
			get
			{
				return xAxis;
			}
		}

		/// <summary>
		/// The XML setter stores a clone and calls FixUpRange on it, so the deserialized object is
		/// not kept.
		/// </summary>
		[XmlElement("GraphAnalysisSetup.XAxis")]
		public AxisSetup XAxisIO
		{
			get
			{
				return xAxis;
			}
			set
			{
				xAxis = (AxisSetup)value.Clone();
				xAxis.FixUpRange();
			}
		}

		#endregion

		#region YAxes

		[XmlIgnore]
		public AxisSetupCollection YAxes
		{
			get
			{
				return yAxes;
			}
		}

		[XmlIgnore]
		IAxisSetupCollection IGraphAnalysisSetup.YAxes
		{
			get
			{
				return yAxes;
			}
		}

		/// <summary>
		/// Like XAxisIO, this stores a clone of the collection and calls FixUpRange on every axis
		/// in it.
		/// </summary>
		[XmlElement("GraphAnalysisSetup.YAxes")]
		public AxisSetupCollection YAxesIO
		{
			get
			{
				return yAxes;
			}
			set
			{
				yAxes = (AxisSetupCollection)value.Clone();
				for (int i = 0; i < this.yAxes.Count; i++)
				{
					yAxes[i].FixUpRange();
				}
			}
		}

		#endregion

		#region 操作状態／測定カーソル位置

		[XmlIgnore]
		public GraphOperationSetup Operation
		{
			get
			{
				return operation;
			}
		}

		[XmlIgnore]
		IGraphOperationSetup IGraphAnalysisSetup.Operation
		{
			get
			{
				return operation;
			}
		}

		/// <summary>
		/// The setter clones the value and attaches both line handlers to the new instance, so line
		/// events keep updating the axis indices.
		/// </summary>
		[XmlElement("GraphAnalysisSetup.Operation")]
		public GraphOperationSetup OperationIO
		{
			get
			{
				return operation;
			}
			set
			{
				operation = (GraphOperationSetup)value.Clone();
				operation.ActiveLineChanged += this.Operation_ActiveLineChanged;
				operation.LineFixChanging += this.Operation_LineFixChanging;
			}
		}

		#endregion

		#region 各種設定

		[XmlIgnore]
		public GraphPreferenceSetup Preferences
		{
			get
			{
				return preferences;
			}
		}

		[XmlElement("GraphAnalysisSetup.Preferences")]
		public GraphPreferenceSetup PreferencesIO
		{
			get
			{
				return preferences;
			}
			// Stored as a clone, so later changes to the deserialized object are not seen.
			set
			{
				preferences = (GraphPreferenceSetup)value.Clone();
			}
		}

		[XmlIgnore]
		IGraphAnnotationSetup IGraphAnalysisSetup.Annotations
		{
			get
			{
				return annotations;
			}
		}

		[XmlElement("GraphAnalysisSetup.Annotations")]
		public GraphAnnotationSetup Annotations
		{
			get
			{
				return annotations;
			}
			// Stored as a clone; axis names and plane keys are refreshed only on the next Assign,
			// restore or sync.
			set
			{
				annotations = (GraphAnnotationSetup)value.Clone();
			}
		}

		[XmlIgnore]
		IGraphPointerSetup IGraphAnalysisSetup.Pointers
		{
			get { return pointers; }
		}

		[XmlElement("GraphAnalysisSetup.Pointers")]
		public GraphPointerSetup Pointers
		{
			get
			{
				return pointers;
			}
			// Stored as a clone, as with annotations.
			set
			{
				pointers = (GraphPointerSetup)value.Clone();
			}
		}

		#endregion

		#region 装着軸指定

		internal int DefaultYAxisIndex
		{
			get { return defaultYAxisIndex; }
		}

		/// <summary>
		/// The first line that is active and not fixed decides the active Y axis; otherwise the
		/// default index is used, which may be -1.
		/// </summary>
		private int GetActiveYAxisIndex()
		{
			if (operation.Lines[0].Active && !operation.Lines[0].Fix)
			{
				return operation.Lines[0].LineYAxisIndex;
			}
			else if (operation.Lines[1].Active && !operation.Lines[1].Fix)
			{
				return operation.Lines[1].LineYAxisIndex;
			}
			return defaultYAxisIndex;
		}

		/// <summary>
		/// Writes the index to the same target that GetActiveYAxisIndex reads, then always sends it
		/// on to the operation object.
		/// </summary>
		private void SetActiveYAxisIndex(int index)
		{
			if (operation.Lines[0].Active && !operation.Lines[0].Fix)
			{
				operation.Lines[0].SwitchLineYAxisIndex(index);
			}
			else if (operation.Lines[1].Active && !operation.Lines[1].Fix)
			{
				operation.Lines[1].SwitchLineYAxisIndex(index);
			}
			else
			{
				defaultYAxisIndex = index;
			}
			operation.CopyActiveYAxisIndex(index);
		}

		/// <summary>
		/// Unlike GetActiveYAxisIndex, this ignores Fix, so a fixed active line still supplies its
		/// Y index.
		/// </summary>
		private int GetYAxisIndexOfActiveLine()
		{
			if (operation.Lines[0].Active)
			{
				return operation.Lines[0].LineYAxisIndex;
			}
			else if (operation.Lines[1].Active)
			{
				return operation.Lines[1].LineYAxisIndex;
			}
			return defaultYAxisIndex;
		}

		/// <summary>
		/// Fix-unaware counterpart of SetActiveYAxisIndex, used when a line's fix state is about to
		/// change.
		/// </summary>
		private void SetYAxisIndexOfActiveLine(int index)
		{
			if (operation.Lines[0].Active)
			{
				operation.Lines[0].SwitchLineYAxisIndex(index);
			}
			else if (operation.Lines[1].Active)
			{
				operation.Lines[1].SwitchLineYAxisIndex(index);
			}
			else
			{
				defaultYAxisIndex = index;
			}
			operation.CopyActiveYAxisIndex(index);
		}

		[XmlIgnore]
		int IGraphAnalysisSetup.ActiveYAxisIndex
		{
			get
			{
				return this.ActiveYAxisIndex;
			}
			set
			{
				this.ActiveYAxisIndex = value;
			}
		}

		[XmlIgnore]
		public int ActiveYAxisIndex
		{
			get
			{
				return this.GetActiveYAxisIndex();
			}
			// The value is clamped first, then stored, and from index 1 upward it also becomes the
			// right axis.
			set
			{
				value = this.ValidateActiveYAxisIndex(value);
				this.SetActiveYAxisIndex(value);
				if (value >= 1 && value < this.yAxes.Count && this.yAxes.Count >= 2)
				{
					this.rightYAxisIndex = value;
				}
			}
		}

		/// <summary>
		/// XML reads and writes defaultYAxisIndex directly, with no clamping, so a stored value can
		/// lie outside the axes until the count next changes.
		/// </summary>
		[XmlElement("GraphAnalysisSetup.ActiveYAxisIndex")]
		public int ActiveYAxisIndexIO
		{
			get { return defaultYAxisIndex; }
			set { defaultYAxisIndex = value; }
		}

		[XmlIgnore]
		IAxisSetup IGraphAnalysisSetup.ActiveYAxis
		{
			get
			{
				// An index of -1 or one out of range makes the lookup throw, and any such failure
				// is reported as null.
				try
				{
					return yAxes[GetActiveYAxisIndex()];
				}
				catch
				{
					return null;
				}
			}
		}

		[XmlIgnore]
		public int LeftYAxisIndex
		{
			get { return leftYAxisIndex; }
		}

		/// <summary>
		/// XML access to the left index without validation, matching what Pack and Unpack carry.
		/// </summary>
		[XmlElement("GraphAnalysisSetup.LeftYAxisIndex")]
		public int LeftYAxisIndexIO
		{
			get { return leftYAxisIndex; }
			set { leftYAxisIndex = value; }
		}

		[XmlIgnore]
		IAxisSetup IGraphAnalysisSetup.LeftYAxis
		{
			get
			{
				try
				{
					return yAxes[leftYAxisIndex];
				}
				catch
				{
					return null;
				}
			}
		}

		[XmlIgnore]
		public int RightYAxisIndex
		{
			get { return rightYAxisIndex; }
			// Unlike the XML property, this setter clamps through ValidateRightYAxisIndex.
			set { rightYAxisIndex = ValidateRightYAxisIndex(value); }
		}

		[XmlElement("GraphAnalysisSetup.RightYAxisIndex")]
		public int RightYAxisIndexIO
		{
			get { return rightYAxisIndex; }
			set { rightYAxisIndex = value; }
		}

		[XmlIgnore]
		IAxisSetup IGraphAnalysisSetup.RightYAxis
		{
			get
			{
				try
				{
					return yAxes[rightYAxisIndex];
				}
				catch
				{
					return null;
				}
			}
		}
		#endregion

		#region 補助情報

		[XmlElement("GraphAnalysisSetup.Notes")]
		public string NotesIO
		{
			get
			{
				return ToTsv(notes);
			}
			set
			{
				// Treats null as empty text, so reading a missing element yields an empty notes
				// list.
				this.notes = FromTsv(value == null ? string.Empty : value);
			}
		}

		[XmlElement("GraphAnalysisSetup.SetupInfo")]
		public SetupInfo SetupInfo
		{
			get { return setupInfo; }
			set { setupInfo = value; }
		}

		#endregion

		#region IGraphAnalysisSetup メンバ

		/// <summary>
		/// The active index is computed from the lines, while left and right are the stored fields.
		/// </summary>
		void IGraphAnalysisSetup.GetAxisIndex(out int outActiveYAxisIndex, out int outLeftYAxisIndex, out int outRightYAxisIndex)
		{
			outActiveYAxisIndex = this.GetActiveYAxisIndex();
			outLeftYAxisIndex = leftYAxisIndex;
			outRightYAxisIndex = rightYAxisIndex;
		}

		string[] IGraphAnalysisSetup.GetNotes()
		{
			// Returns a new array, so callers cannot change the stored notes through it.
			return notes.ToArray();
		}

		/// <summary>
		/// notes の複製を設定する。null の場合は空にする。
		/// </summary>
		/// <param name="notes">設定する notes。</param>
		public void SetNotes(IList<string> notes)
		{
			// Copies the input, so later changes to the caller's list do not reach this setup.
			this.notes = notes == null ? new List<string>() : new List<string>(notes);
		}

		#endregion

		#endregion

		#region Core.Server

		/// <summary>
		/// 解析項目の値をストリームに書き込む。
		/// </summary>
		/// <param name="package"></param>
		public void Pack(Agilent.B1500.Transport.IParameterPack package, AnalysisSuiteTransportTraits.IGraph traits)
		{
			// The package is checked here; traits is passed on without a check.
			if (package == null)
			{
				throw new ArgumentNullException();
			}

			package.AddParameter(traits.Enabled, 0, enabled);
			package.AddParameter(traits.ActiveYAxis, 0, defaultYAxisIndex);
			package.AddParameter(traits.LeftYAxis, 0, leftYAxisIndex);
			package.AddParameter(traits.RightYAxis, 0, rightYAxisIndex);
			// Sub-objects are written after the scalar fields; every Y axis is packed under
			// traits.YAxis with its position as the index.
			xAxis.Pack(package, traits.XAxis, 0);
			for (int i = 0; i < yAxes.Count; i++)
			{
				yAxes[i].Pack(package, traits.YAxis, i);
			}
			operation.Pack(package, traits.Operation);
			preferences.Pack(package, traits.Preference);
			annotations.Pack(package, traits.Annotation);
			pointers.Pack(package, traits.Pointer);
			package.AddParameter(traits.Notes, 0, ToTsv(notes));
			package.AddParameter(traits.SetupInfo, 0, setupInfo.ToTsv());
		}

		#endregion

		#region Core.Client

		/// <summary>
		/// 解析項目の値をストリームから読み込む。
		/// </summary>
		/// <param name="package"></param>
		public void Unpack(Agilent.B1500.Transport.IParameterPack package, AnalysisSuiteTransportTraits.IGraph traits)
		{
			// Each value is overwritten only when its parameter is present, so missing entries
			// keep the current values.
			if (package == null)
			{
				throw new ArgumentNullException();
			}

			Agilent.B1500.Transport.Parameter param;
			param = package.Parameters[traits.Enabled];
			if (param != null)
			{
				bool dValue = false;
				param.GetValue(ref dValue);
				enabled = dValue;
			}
			param = package.Parameters[traits.ActiveYAxis];
			if (param != null)
			{
				int dValue = -1;
				param.GetValue(ref dValue);
				defaultYAxisIndex = dValue;
			}
			param = package.Parameters[traits.LeftYAxis];
			if (param != null)
			{
				int dValue = -1;
				param.GetValue(ref dValue);
				leftYAxisIndex = dValue;
			}
			param = package.Parameters[traits.RightYAxis];
			if (param != null)
			{
				int dValue = -1;
				param.GetValue(ref dValue);
				rightYAxisIndex = dValue;
			}
			// Y axes are rebuilt from scratch; with the handler detached, the indices just read
			// are not clamped during the rebuild.
			xAxis.Unpack(package, traits.XAxis, 0);
			yAxes.CountChanged -= this.YAxes_CountChanged;	// 設定するYAxisの数によって、以下Clearが走ると
			yAxes.Clear();									// ClearはAxisSetup.Countに代入なので、
			int[] indices = package.Parameters.IndicesOf(traits.YAxis.Name);	// YAxes_CountChanged が走って、
			for (int i = 0; i < indices.Length; i++)		// YAxIndexが返ってくるので両方についてValidateしてしまう。
			{
				// Each axis is read at the index stored in the package and appended in the order
				// IndicesOf returns.
				int index = package.Parameters[indices[i]].Index;
				AxisSetup axis = new AxisSetup();
				axis.Unpack(package, traits.YAxis, index);
				yAxes.Add(axis);
			}
			yAxes.CountChanged += this.YAxes_CountChanged;
			// The active index is passed to the operation object before it unpacks its own state.
			operation.CopyActiveYAxisIndex(this.GetActiveYAxisIndex());
			operation.Unpack(package, traits.Operation);
			preferences.Unpack(package, traits.Preference);
			annotations.Unpack(package, traits.Annotation);
			pointers.Unpack(package, traits.Pointer);
			param = package.Parameters[traits.Notes];
			if (param != null)
			{
				string dValue = string.Empty;
				param.GetValue(ref dValue);
				this.notes = FromTsv(dValue);
			}
			param = package.Parameters[traits.SetupInfo];
			if (param != null)
			{
				string dValue = string.Empty;
				param.GetValue(ref dValue);
				// setupInfo is filled in place, so any setup sharing it by reference, such as a
				// clone, sees the new values.
				setupInfo.FromTsv(dValue);
			}
		}

		/// <summary>
		/// Joins notes with tab characters. Example: an empty list gives an empty string, ["a"]
		/// gives "a", and ["a","b"] gives a then a tab then b.
		/// </summary>
		private static string ToTsv(IList<string> values)
		{
			switch (values.Count)
			{
				case 0:
					return string.Empty;
				case 1:
					return values[0];
				default:
					StringBuilder buf = new StringBuilder(values[0]);
					for (int i = 1; i < values.Count; i++)
					{
						buf.Append('\t').Append(values[i]);
					}
					return buf.ToString();
			}
		}

		private static List<string> FromTsv(string tsv)
		{
			// Split always returns at least one element, so the empty-string case is reached
			// through case 1 with an empty first element.
			string[] elements = tsv.Split('\t');
			switch (elements.Length)
			{
				case 0:
					return new List<string>();
				case 1:
					if (elements[0].Length > 0)
						// 1.0a は空白だけを要素として追加していたが、１要素しかない配列は空としたい
						// に対応するには特別扱いが必要。
					{
						return new List<string>(elements);
					}
					else
					{
						return new List<string>();
					}
				default:
					return new List<string>(elements);
			}
		}

		#endregion

		#region 軸設定初期値セット

		/// <summary>
		/// 現在のGraphのX軸設定がNegativePlane,PositivePlaneいずれかに沿っているかどうかを返す
		/// </summary>
		/// <returns></returns>
		public AxisPolarity GetHorizontalPolarityByRange()
		{
			// A clone is used because GetPolarityByRange may swap the bounds of the range it is
			// given.
			QualifiedDoubleRange x = (QualifiedDoubleRange)this.xAxis.Range.Clone();

			return GetPolarityByRange(x);
		}

		/// <summary>
		/// 現在のGraphのY軸設定がNegativePlane,PositivePlaneいずれかに沿っているかどうかを返す
		/// </summary>
		/// <returns></returns>
		public AxisPolarity GetVerticalPolarityByRange()
		{
			try
			{
				// Any failure, such as no active Y axis, gives Undefined instead of an exception.
				QualifiedDoubleRange y = (QualifiedDoubleRange)this.yAxes[this.ActiveYAxisIndex].Range.Clone();

				return GetPolarityByRange(y);
			}
			catch
			{
				return AxisPolarity.Undefined;
			}
		}

		/// <summary>
		/// 範囲の平面への沿いをみる
		/// </summary>
		/// <param name="range">値</param>
		/// <returns>現在の状態</returns>
		private AxisPolarity GetPolarityByRange(QualifiedDoubleRange range)
		{
			//最大値と最小値が逆だった場合には、入れ替える
			if (range.MinValue.Value > range.MaxValue.Value)
			{
				double tmp = range.MinValue.Value;
				range.MinValue.Value = range.MaxValue.Value;
				range.MaxValue.Value = tmp;
			}

			//0をまたがない場合にだけ、NegativePlane, PositivePlaneのいずれかに沿う
			if (range.MinValue.Value < 0 && range.MaxValue.Value > 0)
			{
				return AxisPolarity.PlusMinus;
			}

			if (range.MinValue.Value >= 0)
			{
				return AxisPolarity.Plus;
			}

			return AxisPolarity.Minus;
		}

		#endregion

		/// <summary>
		/// 指定軸の数値配列を取得する
		/// </summary>
		/// <returns>数値配列</returns>
		public double[] GetXAxisDoubleArray()
		{
			// Requires bound data; the values come from the vector entry that matches the X axis
			// descriptor.
			return vector.GetDoubleArray(vector.GetVectorData(xAxis.Descriptor));
		}

		/// <summary>
		/// 指定軸の数値配列を取得する
		/// </summary>
		/// <returns>
		/// ０次元目の添え字ーＹ軸
		/// １次元目の添え字ーデータポイント
		/// 要素の値ー数値
		/// </returns>
		public double[,] GetYAxesDoubleArray()
		{
			// Collects one array per Y axis first, then copies them into a rectangular array whose
			// width is the length of the first axis.
			double[][] tmpArray = new double[yAxes.Count][];
			int tmpIdx = 0;

			for (int i = 0; i < yAxes.Count; i++)
			{
				tmpArray[i] = vector.GetDoubleArray(vector.GetVectorData(yAxes[i].Descriptor));
			}

			// With no Y axes the result is null rather than an empty array.
			if (yAxes.Count > 0)
			{
				double[,] dependency = new double[yAxes.Count, tmpArray[0].Length];
				tmpIdx = 0;

				for (int i = 0; i < yAxes.Count; i++)
				{
					double[] tmpDependencyA = tmpArray[i];
					for (int j = 0; j < tmpDependencyA.Length; j++)
					{
						dependency[tmpIdx, j] = tmpDependencyA[j];
					}
					tmpIdx++;
				}
				return dependency;
			}
			return null;
		}


		/// <summary>
		/// Undo, Redoアンドゥ・リドゥバッファの同期
		/// </summary>
		/// <param name="src"></param>
		public void SyncScalingBuffer(IGraphAnalysisSetup src)
		{
			// Only another GraphAnalysisSetup can supply its lists; any other implementation
			// leaves this one unchanged.
			GraphAnalysisSetup dSrc = src as GraphAnalysisSetup;
			if (dSrc == null)
				return;

			// Both lists are emptied and then refilled in the source's order, through the add
			// methods, which keep the ten-entry limit; the entries are shared with the source.
			this.ClearRedoScalingBuffer();
			this.ClearUndoScalingBuffer();
			foreach (RangeScalePlane redoScalingBufferItem in dSrc.redoScalingBuffer)
			{
				this.AddRedoScalingBuffer(redoScalingBufferItem);
			}
			foreach (RangeScalePlane undoScalingBufferItem in dSrc.undoScalingBuffer)
			{
				this.AddUndoScalingBuffer(undoScalingBufferItem);
			}
		}
	}
}
