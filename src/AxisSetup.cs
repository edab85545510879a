/*
 * Holds the settings of one chart axis: a datum descriptor, a linear or common-log scale type, a
 * min/max value range, a group name, a run-time autoscale flag and a plane key. Settings arrive
 * through the constructors, property setters, XML serialization, SetValues or CoerceScale from
 * another setup, or Unpack from a parameter package, and Pack writes them back out. For log
 * scales, a range is repaired in stages: Verify rounds and rejects bad endpoints, ConformLogRange
 * moves zero endpoints off zero, and FitLogRangeToDecades widens both ends to whole powers of ten.
 * Normalizer and IsValid pass the current scale type and range to the provider set.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.DataModels;
using Agilent.B1500.Transport;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods {
  /// <summary>
  /// 軸設定を表すクラス。Serializable
  /// </summary>
  [XmlRoot("AxisSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
  public class AxisSetup : AutoMarshalByRefObject, IAxisSetup, ICloneable, IAxisNameSetup, IAxisScaleSetup {
    #region 定数
    /// <summary>
    /// 空のGroup名
    /// </summary>
    public static readonly string NullGroupName = string.Empty;
    /// <summary>
    /// GroupName集合
    /// </summary>
    public static readonly string[] GroupNames = {
      NullGroupName, "Group 1", "Group 2", "Group 3", "Group 4",
    };
    /// <summary>
    /// 空の軸の設定
    /// </summary>
    public static readonly NullAxisSetup Empty = new NullAxisSetup();
    /// <summary>
    /// Log10(Double.Epsilon) is about -323.3, so the ceiling gives -323, the smallest power of ten
    /// a double can still hold.
    /// </summary>
    private static readonly int minimumPower = (int)Math.Ceiling(Math.Log10(Double.Epsilon));
    /// <summary>
    /// Log10(Double.MaxValue) is about 308.3, so the floor gives 308, the largest finite power of
    /// ten.
    /// </summary>
    private static readonly int maximumPower = (int)Math.Floor(Math.Log10(Double.MaxValue));
    /// <summary>
    /// GetDecadeRange uses this as the decade bound on each side of zero (±1e-323).
    /// </summary>
    private static readonly double minimumDecade = Math.Pow(10, minimumPower);
    #endregion

    #region データメンバ
    /// <summary>
    /// Builds normalizers from the scale type and the two range values; both Normalizer and IsValid
    /// go through it.
    /// </summary>
    protected NormalizerProviderSet providers = new NormalizerProviderSet();
    /// <summary>
    /// 左底値・右上値の属性・値を格納したデータメンバー
    /// </summary>
    protected DatumDescriptor descriptor;
    /// <summary>
    /// スケールの属性・値を格納したデータメンバー
    /// </summary>
    protected ScaleDescriptorBase scaleType;
    /// <summary>
    /// 値の範囲を格納したデータメンバー
    /// </summary>
    protected QualifiedDoubleRange range;

    /// <summary>
    /// Kept non-null by the constructors and the GroupName setter, because IsEquivalent calls
    /// Equals on it.
    /// </summary>
    private string groupName;
    /// <summary>
    /// Not serialized, not packed and not compared by IsEquivalent; only the copy constructor
    /// carries it over.
    /// </summary>
    private string scaleAlias;
    private bool runTimeAutoScale;
    /// <summary>
    /// Exposed read-only through IAxisSetup.PlaneKey; SetPlaneKey replaces it with a clone.
    /// </summary>
    private PlaneKey planeKey;
    #endregion

    #region プロパティ
    /// <summary>
    /// AxisDescを取得・設定
    /// </summary>
    [XmlIgnore()]
    IDatumDescriptor IAxisSetup.Descriptor {
      get { return this.descriptor; }
      set {
        // Copies the incoming descriptor, then rebuilds the range so the current min/max values
        // stay but their resolutions come from the new descriptor's range.
        this.descriptor = new DatumDescriptor(value);
        this.range = CreateRange(this.range.MinValue, this.range.MaxValue, descriptor.Range.MinValue, descriptor.Range.MaxValue);
      }
    }
    /// <summary>
    /// AxisDescのクローンを取得
    /// </summary>
    [XmlIgnore()]
    public DatumDescriptor Descriptor {
      get { return this.descriptor.Clone(); }
      set {
        // Unlike the interface setter, this one discards the current range values and takes the
        // descriptor's own range copy.
        this.descriptor = value.Clone();
        this.range = this.descriptor.RangeClone;
      }
    }
    /// <summary>
    /// AxisDescのクローンを取得
    /// </summary>
    [XmlElement("AxisSetup.Descriptor")]
    public DatumDescriptor DescriptorIO {
      get { return this.descriptor.Clone(); }
      // This is the form used by XML serialization; it leaves the range untouched, so a range read
      // from the AxisSetup.Range element is kept.
      set { this.descriptor = value.Clone(); }
    }

    /// <summary>
    /// グループ名を取得・設定。
    /// </summary>
    [XmlElement()]
    public string GroupName {
      get { return this.groupName; }
      // A null value maps to the empty group name.
      set { this.groupName = value != null ? value : NullGroupName; }
    }

    /// <summary>
    /// 自動的にスケールを調整するかどうかを取得・設定。
    /// </summary>
    [XmlElement()]
    bool IAxisSetup.RunTimeAutoScale {
      get { return this.runTimeAutoScale; }
      set { this.runTimeAutoScale = value; }
    }
    /// <summary>
    /// 自動的にスケールを調整するかどうかを取得・設定。
    /// </summary>
    [XmlElement("AxisSetup.RunTimeAutoScale")]
    public bool RunTimeAutoScale {
      get { return this.runTimeAutoScale; }
      set { this.runTimeAutoScale = value; }
    }
    /// <summary>
    /// スケールを取得
    /// </summary>
    [XmlIgnore()]
    ScaleDescriptorBase IAxisSetup.ScaleType {
      get { return this.scaleType; }
      set {
        // A new ScaleTypeSet is built on each call; a known value is replaced by the set's own
        // entry at the matching index, so the caller's object is not stored, and an unknown value
        // throws ArgumentException.
        ScaleTypeSet set = new ScaleTypeSet();
        if (set.Contains((IDescriptor)value)) {
          scaleType = set[set.IndexOf(value)];
        } else {
          throw new ArgumentException();
        }
      }
    }
    /// <summary>
    /// スケールを取得
    /// </summary>
    [XmlElement("ScaleType.CommonLogScaleDescriptor", typeof(CommonLogScaleDescriptor))]
    [XmlElement("ScaleType.LinearScaleDescriptor", typeof(LinearScaleDescriptor))]
    public ScaleDescriptorBase ScaleType {
      get { return this.scaleType; }
      set {
        // Same rule as the interface setter; XmlSerializer also uses this setter, and the element
        // name picks CommonLogScaleDescriptor or LinearScaleDescriptor.
        ScaleTypeSet set = new ScaleTypeSet();
        if (set.Contains((IDescriptor)value)) {
          scaleType = set[set.IndexOf(value)];
        } else {
          throw new ArgumentException();
        }
      }
    }
    /// <summary>
    /// AxisScaleSetupに設定された和訳
    /// </summary>
    [XmlIgnore]
    public string ScaleAlias {
      get { return this.scaleAlias; }
      set { this.scaleAlias = value; }
    }

    /// <summary>
    /// 値の範囲を取得・設定。
    /// </summary>
    [XmlIgnore()]
    IQualifiedDoubleRange IAxisSetup.Range {
      // The getter hands out a clone; the setter writes only the two values into the existing
      // QualifiedDouble objects, so their resolutions and significant digits stay as they were.
      get { return (IQualifiedDoubleRange)this.range.Clone(); }
      set {
        if (value == null) {
          throw new ArgumentNullException();
        }
        this.range.MinValue.Value = value.MinValue.Value;
        this.range.MaxValue.Value = value.MaxValue.Value;
      }
    }
    /// <summary>
    /// 値の範囲を取得・設定。
    /// </summary>
    [XmlElement("AxisSetup.Range")]
    public QualifiedDoubleRange Range {
      // Returns the live range object, so a caller changing it changes this setup directly.
      get { return this.range; }
      set {
        if (value == null) {
          throw new ArgumentNullException();
        }
        // Builds new QualifiedDouble objects from the value's values and resolutions, so the
        // passed range object is not kept.
        this.range = CreateRange(value.MinValue, value.MaxValue, value.MinValue, value.MaxValue);
      }
    }

    /// <summary>
    /// 現在の軸設定で使用できる状態の正規化器を取得する。
    /// </summary>
    [XmlIgnore]
    public virtual INormalizer Normalizer { get { return this.providers.GetNormalizer(this.scaleType, this.range.MinValue.Value, this.range.MaxValue.Value); } }

    /// <summary>
    /// Returns the stored key itself, not a copy.
    /// </summary>
    [XmlIgnore()]
    IPlaneKey IAxisSetup.PlaneKey { get { return this.planeKey; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// 軸の設定を生成。
    /// </summary>
    public AxisSetup() {
      // Defaults: empty descriptor and range, linear scale, empty group, autoscale off, no alias.
      this.descriptor = new DatumDescriptor();
      this.range = new QualifiedDoubleRange();
      this.scaleType = ScaleTypeSet.Linear;
      this.groupName = NullGroupName;
      this.runTimeAutoScale = false;
      this.scaleAlias = null;
      this.planeKey = new PlaneKey();
    }
    /// <summary>
    /// Throws on a null descriptor; otherwise the range is built from the descriptor's own range
    /// values and resolutions.
    /// </summary>
    public AxisSetup(DatumDescriptor argDescriptor) {
      if (argDescriptor == null) {
        throw new ArgumentNullException();
      }
      this.descriptor = argDescriptor.Clone();
      this.scaleType = ScaleTypeSet.Linear;
      this.range = CreateRange(descriptor.Range.MinValue, descriptor.Range.MaxValue, descriptor.Range.MinValue, descriptor.Range.MaxValue);
      this.groupName = NullGroupName;
      this.runTimeAutoScale = false;
      this.scaleAlias = null;
      this.planeKey = new PlaneKey();
    }
    /// <summary>
    /// 軸の設定を複製・生成。Cloneメソッドから使用される
    /// </summary>
    /// <param name="org">複製元の設定</param>
    protected AxisSetup(AxisSetup org) {
      // Used by Clone: descriptor, range, scale type and plane key are cloned, so the copy shares
      // no mutable range or descriptor with the source.
      this.descriptor = org.descriptor.Clone();
      this.range = (QualifiedDoubleRange)org.range.Clone();
      this.scaleType = (ScaleDescriptorBase)org.scaleType.Clone();
      this.groupName = org.GroupName;
      this.runTimeAutoScale = org.runTimeAutoScale;
      this.scaleAlias = org.scaleAlias;
      this.planeKey = (PlaneKey)org.planeKey.Clone();
    }
    #endregion
    /// <summary>
    /// この設定を複製する。
    /// </summary>
    /// <returns>
    /// 複製したAxisSetupを返す。
    /// </returns>
    public object Clone() { return new AxisSetup(this); }

    /// <summary>
    /// Returns a new default setup, not a copy of this one.
    /// </summary>
    IAxisSetup IAxisSetup.CreateSetup() { return new AxisSetup(); }

    /// <summary>
    /// Values come from the first pair and resolutions from the second, each with int.MaxValue
    /// significant digits and a new ValidityQualifier; FixUp, for example, passes the current
    /// values with the new descriptor's resolutions.
    /// </summary>
    private static QualifiedDoubleRange CreateRange(IQualifiedDouble refMinValue, IQualifiedDouble refMaxValue, IQualifiedDouble refMinResolution, IQualifiedDouble refMaxResolution) {
      return new QualifiedDoubleRange(
        new QualifiedDouble(refMinValue.Value, int.MaxValue, refMinResolution.Resolution, new ValidityQualifier()),
        new QualifiedDouble(refMaxValue.Value, int.MaxValue, refMaxResolution.Resolution, new ValidityQualifier()));
    }

    /// <summary>
    /// 引数の値と、データメンバの値を比較して、同値であればtrueを返す。
    /// </summary>
    /// <param name="target">比較対象</param>
    /// <returns>すべて同値であればtrueを、それ以外はfalseを返す。</returns>
    internal bool IsEquivalent(AxisSetup target) {
      // Compares descriptor, unit, scale type, both range endpoints, group name and autoscale
      // flag; the alias and plane key are not compared, and target must not be null.
      return this.descriptor.Equals(target.descriptor)
        && this.descriptor.Unit.Equals(target.descriptor.Unit)
        && this.scaleType.Equals(target.scaleType)
        && this.range.MinValue.Equals(target.range.MinValue)
        && this.range.MaxValue.Equals(target.range.MaxValue)
        && this.groupName.Equals(target.groupName)
        && this.runTimeAutoScale.Equals(target.runTimeAutoScale);
    }
    /// <summary>
    /// 引数の設定の値をコピーする。
    /// </summary>
    /// <param name="org">コピー元のAxisSetup</param>
    public void Assign(AxisSetup org) {
      // Returns at once when org Equals this; otherwise it copies descriptor, range and autoscale
      // flag, the scale type is shared rather than cloned, and group name, alias and plane key are
      // left as they are.
      if (org.Equals(this)) {
        return;
      }
      this.descriptor = org.descriptor.Clone();
      this.scaleType = org.scaleType;
      this.range = (QualifiedDoubleRange)org.range.Clone();
      this.runTimeAutoScale = org.runTimeAutoScale;
    }
    /// <summary>
    /// 引数の設定であらかじめ与えられたDescriptorが一致した場合のみ値をコピーする
    /// </summary>
    /// <param name="org">コピー元のAxisSettup</param>
    public void SetValues(IAxisSetup org) {
      if (org == null) {
        throw new ArgumentNullException();
      }
      // Accepts an AxisSetup directly or unwraps the AxisSetup held by an AxisSetupManipulation;
      // any other implementation throws ArgumentException.
      AxisSetup self = org is AxisSetup ? org as AxisSetup : org is AxisSetupManipulation ? (org as AxisSetupManipulation).AxisSetup : null;
      if (self == null) {
        throw new ArgumentException();
      }
      // These three calls act on the source setup, not on this one: Verify rounds the source range
      // and throws on a bad one, before anything here changes, and the two log steps then repair
      // the source range so the values copied below are already conformed.
      self.Verify();
      self.ConformLogRange();
      self.FitLogRangeToDecades();
      descriptor = new DatumDescriptor(org.Descriptor);
      scaleType = org.ScaleType;
      // Needs the descriptor assigned on the line above, since resolutions come from
      // this.descriptor's range while the values come from org.
      range = CreateRange(org.Range.MinValue, org.Range.MaxValue, this.descriptor.Range.MinValue, this.descriptor.Range.MaxValue);
      groupName = org.GroupName;
      runTimeAutoScale = org.RunTimeAutoScale;
    }
    /// <summary>
    /// 軸の値の範囲をコピーする。
    /// </summary>
    /// <param name="value">取得する対象</param>
    /// <param name="byData">データによって決められる場合にのみコピーする。</param>
    /// <returns>データメンバの値がコピーされた場合にtrueを返す。fasleの場合はコピーされていない。</returns>
    public bool CoerceScale(IAxisSetup value, bool byData) {
      // && binds tighter than ||, so a null value always returns false, while a descriptor
      // mismatch returns false only when byData is set.
      if (value == null || byData && !this.descriptor.Equals(value.Descriptor)) {
        return false;
      }
      // Writes into the existing endpoint objects before conforming; if ConformLogRange then
      // throws because autoscale is off and the endpoints are equal or of opposite sign, the new
      // values and scale stay in place.
      this.range.MinValue.Value = value.Range.MinValue.Value;
      this.range.MaxValue.Value = value.Range.MaxValue.Value;
      this.scaleType = value.ScaleType;

      this.ConformLogRange();

      return true;
    }

    /// <summary>
    /// このクラスのデータメンバの値を更新する。
    /// </summary>
    /// <param name="replacement">このクラスに対応する解析データの属性</param>
    public void FixUp(DatumDescriptor replacement) {
      // Keeps the current range values but takes their resolutions from the replacement
      // descriptor's range.
      this.descriptor = replacement.Clone();
      this.range = CreateRange(this.range.MinValue, this.range.MaxValue, descriptor.Range.MinValue, descriptor.Range.MaxValue);
    }

    /// <summary>
    /// Only for log scales: nonzero endpoints widen out to whole decades and zero endpoints stay
    /// zero; for example 0.03 to 250 becomes 0.01 to 1000.
    /// </summary>
    public void FixUpRange() {
      if (this.scaleType.IsLog()) {
        this.range = FixUpLogRange(this.range);
      }
    }

    /// <summary>
    /// GroupName配列を取得 
    /// </summary>
    [XmlElement()]
    string[] IAxisSetup.GroupNames { get { return AxisSetup.GroupNames; } }

    #region 正規化器インスタンス生成の委譲

    /// <summary>
    /// Stores a clone, so later changes to the caller's key do not reach this setup.
    /// </summary>
    public void SetPlaneKey(PlaneKey key) { this.planeKey = (PlaneKey)key.Clone(); }
    #endregion

    #region 検査系

    #region IValidatable

    /// <summary>
    /// 設定された値に従って、グラフに表現可能かどうかを検査する。
    /// </summary>
    /// <returns>
    /// グラフに表現可能ならば、true、不可能ならfalse
    /// </returns>
    public bool IsValid() {
      // The normalizer is built only to see whether it can be; any exception from the provider set
      // turns into false.
      try {
        INormalizer normalizer = this.providers.GetNormalizer(this.scaleType, this.range.MinValue.Value, this.range.MaxValue.Value);
        return true;
      } catch (Exception) {
        return false;
      }
    }

    #endregion

    /// <summary>
    /// このインスタンスの値から正規化器の生成ができるかどうか検査する。失敗した場合は例外が投げられる。
    /// </summary>
    public void Verify() {
      // The scale type must be found in a new ScaleTypeSet, or InvalidScaleTypeException is
      // thrown.
      ScaleTypeSet types = new ScaleTypeSet();
      int index = types.IndexOf(this.scaleType);
      if (index < 0) {
        throw new InvalidScaleTypeException(this.descriptor.Name, this.scaleType.ToString());
      }
      // Both endpoints pass through DecimalConverter.Round with 15; the rounded values are what
      // get checked and then written back.
      double value1 = DecimalConverter.Round(this.range.MinValue.Value, 15);
      double value2 = DecimalConverter.Round(this.range.MaxValue.Value, 15);
      if (Double.IsNaN(value1) || Double.IsNaN(value2) || Double.IsInfinity(value1) || Double.IsInfinity(value2)) {
        throw new InvalidAxisValueRangeException(this.descriptor.Name, value1, value2);
      }
      // Equal endpoints are refused unless autoscale is on.
      if (value1 == value2 && !this.runTimeAutoScale) {
        // ログスケールにおける0除算の問題を引き起こす
        throw new InvalidAxisValueRangeException(this.descriptor.Name, value1, value2);
      }
      // A product below zero means the endpoints have opposite signs, which a log axis cannot
      // span; with autoscale on the range becomes 1e-3 to 1e-2 instead. A zero endpoint gives a
      // product of zero and passes here; ConformLogRange handles it.
      if (this.scaleType.IsLog() && value1 * value2 < 0) {
        if (runTimeAutoScale) {
          // ログスケールにおける0除算の問題を回避する
          value1 = 1.0e-3;
          value2 = 1.0e-2;
        } else {
          throw new InvalidAxisValueRangeException(this.descriptor.Name, value1, value2);
        }
      }
      // Verify changes the range even when it succeeds, because the rounded or replaced values are
      // stored here.
      this.range.MinValue.Value = value1;
      this.range.MaxValue.Value = value2;
    }
    #endregion

    /// <summary>
    /// 軸の設定がログスケールのときに用いる値の範囲を調整する。
    /// </summary>
    public void ConformRange() {
      // The order matters: zero endpoints must be moved off zero first, because the decade fitting
      // would otherwise place a zero endpoint at ±1e-323.
      this.ConformLogRange();
      this.FitLogRangeToDecades();
    }

    /// <summary>
    /// Three steps, each tried only if the one before did not give two nonzero endpoints: test,
    /// adjust one zero endpoint from the other one, and finally replace the whole range with a
    /// single decade near the resolution. The test may throw when autoscale is off.
    /// </summary>
    private void ConformLogRange() {
      if (!this.scaleType.IsLog()) {
        return;
      }
      if (this.TestLogRangeConformity()) {
        return;
      }
      // 指定された値からログデータに適した値を算出し、代入する
      this.AdjustLogRange();
      if (this.TestLogRangeConformity()) {
        return;
      }
      // 値が0または、マイナスの値を取っている場合
      // スケールが変えられたときに正しく表現できないことがあるため、
      // 値の大きさから考えて、プラスかゼロか判定し、最低値を計算する。
      // たとえ-3.0～-0.0等、-などが付以外の指定をしていてもlog(-0)が発生しないようにする
      this.SecureLogRangeConformity();
    }

    /// <summary>
    /// Returns false for a non-log scale. With autoscale off, equal or opposite-sign endpoints
    /// throw; otherwise it returns true only when both endpoints are nonzero, so with autoscale on
    /// a range from -1 to 1 passes.
    /// </summary>
    private bool TestLogRangeConformity() {
      if (!this.scaleType.IsLog()) {
        return false;
      }
      double value1 = this.range.MinValue.Value;
      double value2 = this.range.MaxValue.Value;
      if (!this.runTimeAutoScale) {
        if (value1 == value2 || value1 * value2 < 0) {
          throw new InvalidAxisValueRangeException(this.descriptor.Name, value1, value2);
        }
      }
      return value1 != 0 && value2 != 0;
    }

    private void AdjustLogRange() {
      if (!this.scaleType.IsLog()) {
        return;
      }
      double value1 = this.range.MinValue.Value;
      double value2 = this.range.MaxValue.Value;
      // Only exactly one zero endpoint is adjusted; with both zero nothing changes here, and
      // SecureLogRangeConformity handles that case.
      if ((value1 > 0 && value2 == 0) || (value1 == 0 && value2 > 0)) {
        this.AdjustPositiveLogRange(this.range.MinValue, this.range.MaxValue);
      } else if ((value1 < 0 && value2 == 0) || (value1 == 0 && value2 < 0)) {
        this.AdjustNegativeLogRange(this.range.MinValue, this.range.MaxValue);
      }
    }

    /// <summary>
    /// sgn records whether the range runs upward (1) or downward (-1), so the new bounds are
    /// written back in the same orientation; equal endpoints give 0 and skip all work.
    /// </summary>
    private void AdjustPositiveLogRange(IQualifiedDouble value1, IQualifiedDouble value2) {
      Throw.ForNullArgs(value1, value2);

      IQualifiedDouble minValue, maxValue;
      int sgn;
      if (value1.Value < value2.Value) {
        minValue = value1;
        maxValue = value2;
        sgn = 1;
      } else if (value1.Value > value2.Value) {
        minValue = value2;
        maxValue = value1;
        sgn = -1;
      } else {
        minValue = null;
        maxValue = null;
        sgn = 0;
      }

      if (sgn != 0 && minValue.Value == 0) {
        // The zero end becomes the smaller of 1e-15 and a tenth of the other end, but no less than
        // the zero end's resolution. With 0 to 5 and resolution 0.002: max(min(1e-15, 0.5), 0.002)
        // = 0.002, floored to 1e-3, while 5 is raised to 10, giving 0.001 to 10.
        double newMinValue = Math.Max(Math.Min(1e-15, maxValue.Value / 10), minValue.Resolution);
        double newMaxValue = maxValue.Value;
        double minPower = Math.Floor(Math.Log10(Math.Abs(newMinValue)));
        double maxPower = Math.Ceiling(Math.Log10(Math.Abs(newMaxValue)));
        // The powers are clamped to -323..308 so that Math.Pow stays finite and nonzero.
        minPower = Math.Min(Math.Max(minPower, -323), 308);
        maxPower = Math.Min(Math.Max(maxPower, -323), 308);
        newMinValue = Math.Pow(10, minPower);
        newMaxValue = Math.Pow(10, maxPower);
        // If both ends land on the same decade, the range is widened by one decade: downward at or
        // above 1, upward below 1.
        if (newMinValue == newMaxValue) {
          if (Math.Log10(newMinValue) >= 0) {
            newMinValue = newMaxValue / 10;
          } else {
            newMaxValue = newMinValue * 10;
          }
        }
        // The endpoints are written only when the new range is strictly ascending; otherwise they
        // stay as they were and the later secure step replaces them.
        if (newMinValue < newMaxValue) {
          if (sgn > 0) {
            value1.Value = newMinValue;
            value2.Value = newMaxValue;
          } else {
            value1.Value = newMaxValue;
            value2.Value = newMinValue;
          }
        }
      }
    }
    /// <summary>
    /// Mirror of AdjustPositiveLogRange for a negative range whose upper end is zero; it pushes
    /// that end below zero and rounds both magnitudes outward.
    /// </summary>
    private void AdjustNegativeLogRange(IQualifiedDouble value1, IQualifiedDouble value2) {
      Throw.ForNullArgs(value1, value2);

      IQualifiedDouble minValue, maxValue;
      int sgn;
      if (value1.Value < value2.Value) {
        minValue = value1;
        maxValue = value2;
        sgn = 1;
      } else if (value1.Value > value2.Value) {
        minValue = value2;
        maxValue = value1;
        sgn = -1;
      } else {
        minValue = null;
        maxValue = null;
        sgn = 0;
      }
      if (sgn != 0 && maxValue.Value == 0) {
        double newMinValue = minValue.Value;
        // The zero end becomes the larger of -1e-15 and a tenth of the lower end, but no higher
        // than minus the resolution. With -5 to 0 and resolution 0.002, this gives -0.002, which
        // floors to -0.001, while -5 becomes -10, so the range is -10 to -0.001.
        double newMaxValue = Math.Min(Math.Max(1e-15 * -1, minValue.Value / 10), maxValue.Resolution * -1);
        double minPower = Math.Ceiling(Math.Log10(Math.Abs(newMinValue)));
        double maxPower = Math.Floor(Math.Log10(Math.Abs(newMaxValue)));
        minPower = Math.Min(Math.Max(minPower, -323), 308);
        maxPower = Math.Min(Math.Max(maxPower, -323), 308);
        newMinValue = Math.Pow(10, minPower) * -1;
        newMaxValue = Math.Pow(10, maxPower) * -1;
        // Same one-decade widening as the positive case, worked on magnitudes.
        if (newMinValue == newMaxValue) {
          if (Math.Log10(Math.Abs(newMinValue)) >= 0) {
            newMaxValue = newMinValue / 10;
          } else {
            newMinValue = newMaxValue * 10;
          }
        }
        if (newMinValue < newMaxValue) {
          if (sgn > 0) {
            value1.Value = newMinValue;
            value2.Value = newMaxValue;
          } else {
            value1.Value = newMaxValue;
            value2.Value = newMinValue;
          }
        }
      }
    }
    /// <summary>
    /// The sign comes from the first nonzero endpoint, or is positive when both are zero. With r
    /// the larger of the lower endpoint's resolution and 1e-15, the range becomes r to 10r for a
    /// positive sign and -10r to -r for a negative one, each end keeping its old digits and
    /// resolution.
    /// </summary>
    private void SecureLogRangeConformity() {
      if (!this.scaleType.IsLog()) {
        return;
      }
      IQualifiedDouble value1 = this.range.MinValue;
      IQualifiedDouble value2 = this.range.MaxValue;
      double sgnValue1 = value1.Value;
      double sgnValue2 = value2.Value;
      int sgn;
      if (sgnValue1 != 0) {
        sgn = Math.Sign(sgnValue1);
      } else if (sgnValue2 != 0) {
        sgn = Math.Sign(sgnValue2);
      } else {
        sgn = 1;
      }

      double newValue1, newValue2;
      if (sgn > 0) {
        newValue1 = Math.Max(value1.Resolution, 1e-15);
        newValue2 = newValue1 * 10;
      } else {
        newValue2 = Math.Max(value1.Resolution, 1e-15) * -1;
        newValue1 = newValue2 * 10;
      }
      QualifiedDouble newValue1Q = new QualifiedDouble(newValue1, value1.SignificantDigits, value1.Resolution, new ValidValidityQualifier());
      QualifiedDouble newValue2Q = new QualifiedDouble(newValue2, value2.SignificantDigits, value2.Resolution, new ValidValidityQualifier());
      // A new range object replaces the old one, so a caller still holding the object from the
      // Range getter keeps seeing the old values.
      this.range = new QualifiedDoubleRange(newValue1Q, newValue2Q);
    }

    /// <summary>
    /// Widens both ends outward to powers of ten and writes them into the existing endpoint
    /// objects, keeping their orientation.
    /// </summary>
    private void FitLogRangeToDecades() {
      if (!this.scaleType.IsLog()) {
        return;
      }
      double value1 = this.range.MinValue.Value;
      double value2 = this.range.MaxValue.Value;
      double adjustedValue1, adjustedValue2;
      GetRangeOnDecade(value1, value2, out adjustedValue1, out adjustedValue2);
      this.range.MinValue.Value = adjustedValue1;
      this.range.MaxValue.Value = adjustedValue2;
    }

    /// <summary>
    /// Changes the passed range in place and returns that same object; zero endpoints are skipped,
    /// so they stay zero.
    /// </summary>
    private static QualifiedDoubleRange FixUpLogRange(QualifiedDoubleRange range) {
      double value1, value2;
      GetRangeOnDecade(range.MinValue.Value, range.MaxValue.Value, out value1, out value2);
      if (range.MinValue.Value != 0) {
        range.MinValue.Value = value1;
      }
      if (range.MaxValue.Value != 0) {
        range.MaxValue.Value = value2;
      }
      return range;
    }

    /// <summary>
    /// NaN passes through unchanged. Otherwise the lowest and highest of the four decade bounds are
    /// taken, so 0.03 to 250 gives 0.01 to 1000, and a reversed input such as 250 to 0.03 gives
    /// 1000 to 0.01.
    /// </summary>
    private static void GetRangeOnDecade(double value1, double value2, out double adjustedValue1, out double adjustedValue2) {
      if (Double.IsNaN(value1) || Double.IsNaN(value2)) {
        adjustedValue1 = value1;
        adjustedValue2 = value2;
        return;
      }
      double infraDecade1, supraDecade1;
      GetDecadeRange(value1, out infraDecade1, out supraDecade1);
      double infraDecade2, supraDecade2;
      GetDecadeRange(value2, out infraDecade2, out supraDecade2);
      double newValue1 = Math.Min(Math.Min(Math.Min(infraDecade1, supraDecade1), infraDecade2), supraDecade2);
      double newValue2 = Math.Max(Math.Max(Math.Max(infraDecade1, supraDecade1), infraDecade2), supraDecade2);
      if (value1 <= value2) {
        adjustedValue1 = newValue1;
        adjustedValue2 = newValue2;
      } else {
        adjustedValue1 = newValue2;
        adjustedValue2 = newValue1;
      }
    }

    /// <summary>
    /// Returns the powers of ten just below and just above |value|, carrying its sign: 250 gives
    /// 100 and 1000, -250 gives -100 and -1000, and an exact power such as 100 gives 100 for both.
    /// Zero gives -1e-323 and 1e-323.
    /// </summary>
    private static void GetDecadeRange(double value, out double infraDecade, out double supraDecade) {
      if (Double.IsNaN(value) || Double.IsInfinity(value)) {
        infraDecade = supraDecade = value;
        return;
      }
      if (value == 0.0) {
        infraDecade = -minimumDecade;
        supraDecade = minimumDecade;
        return;
      }
      int sign = Math.Sign(value);
      double power = Math.Log10(Math.Abs(value));
      // The clamps keep both bounds finite and nonzero: the lower power stays at or below 307, and
      // the upper power stays at or above -322.
      double infraPower = Math.Min(Math.Max(Math.Floor(power), minimumPower), maximumPower - 1);
      double supraPower = Math.Min(Math.Max(Math.Ceiling(power), minimumPower + 1), maximumPower);
      infraDecade = Math.Pow(10, infraPower) * sign;
      supraDecade = Math.Pow(10, supraPower) * sign;
    }
    /// <summary>
    /// 軸の設定がログスケールのときに用いる値の範囲を丸める。
    /// </summary>
    [Obsolete]
    public void RoundRange() {
      // Older rounding, kept behind [Obsolete]. Unlike Verify, it throws for opposite-sign
      // endpoints even with autoscale on. A zero end becomes the smaller of 1e-15 and a tenth of
      // the other end, and the powers are rounded outward according to whether the range runs up
      // or down.
      if (this.scaleType.IsLog()) {
        double value1 = this.range.MinValue.Value;
        double value2 = this.range.MaxValue.Value;
        if ((value1 == value2 && !this.runTimeAutoScale) || value1 * value2 < 0) {
          throw new InvalidAxisValueRangeException(this.descriptor.Name, value1, value2);
        }
        int sgn = Math.Sign(value1);
        if (value1 == 0) {
          value1 = Math.Min(1e-15, value2 / 10);
          sgn = Math.Sign(value2);
        } else if (value2 == 0) {
          value2 = Math.Min(1e-15, value1 / 10);
        }
        double power1, power2;
        if (value1 < value2) {
          power1 = Math.Floor(Math.Log10(Math.Abs(value1)));
          power2 = Math.Ceiling(Math.Log10(Math.Abs(value2)));
        } else {
          power1 = Math.Ceiling(Math.Log10(Math.Abs(value1)));
          power2 = Math.Floor(Math.Log10(Math.Abs(value2)));
        }
        power1 = Math.Min(Math.Max(power1, -323), 308);
        power2 = Math.Min(Math.Max(power2, -323), 308);
        value1 = Math.Pow(10, power1) * sgn;
        value2 = Math.Pow(10, power2) * sgn;
        if (value1 == value2) {
          if (Math.Log10(value1) >= 0) {
            value1 = value2 / 10;
          } else {
            value2 = value1 * 10;
          }
        }
        this.range.MinValue.Value = value1;
        this.range.MaxValue.Value = value2;
      }
    }

    #region パッキング・アンパッキング
    /// <summary>
    /// パラメータ パッケージにデータをパッキングする。
    /// </summary>
    /// <param name="package">パッキング対象のパッケージ</param>
    /// <param name="traits">パッキングに用いられる属性</param>
    /// <param name="index">パッキングするインデックス</param>
    public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IAxis traits, int index) {
      // Writes seven parameters at the given index under the key names from traits; the unit and
      // scale are written as strings.
      if (package == null) {
        throw new ArgumentNullException();
      }
      package.AddParameter(traits.Name, index, this.descriptor.Name);
      package.AddParameter(traits.GroupName, index, this.groupName);
      package.AddParameter(traits.RunTimeAutoScale, index, this.runTimeAutoScale);
      package.AddParameter(traits.Unit, index, this.descriptor.Unit.ToString());
      package.AddParameter(traits.Scale, index, this.scaleType.Name);
      package.AddParameter(traits.LeftBottom, index, this.range.MinValue.Value);
      package.AddParameter(traits.RightTop, index, this.range.MaxValue.Value);
    }
    /// <summary>
    /// パラメータ パッケージからデータをアンパッキングする。
    /// </summary>
    /// <param name="package">アンパッキング対象のパッケージ</param>
    /// <param name="traits">アンパッキングに用いられる属性</param>
    /// <param name="index">アンパッキングするインデックス</param>
    public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IAxis traits, int index) {
      // Each parameter is optional: a missing one leaves its field as it was. Values go into the
      // existing descriptor and range objects, and no Verify or log conforming is run afterward.
      if (package == null) {
        throw new ArgumentNullException();
      }
      Parameter parameter = package.Parameters[traits.Name, index];
      if (parameter != null) {
        string name = String.Empty;
        parameter.GetValue(ref name);
        this.descriptor.Name = name;
      }
      parameter = package.Parameters[traits.GroupName, index];
      if (parameter != null) {
        string name = NullGroupName;
        parameter.GetValue(ref name);
        this.groupName = name;
      }
      parameter = package.Parameters[traits.RunTimeAutoScale, index];
      if (parameter != null) {
        bool autoScale = false;
        parameter.GetValue(ref autoScale);
        this.runTimeAutoScale = autoScale;
      }
      parameter = package.Parameters[traits.Unit, index];
      if (parameter != null) {
        string unit = String.Empty;
        parameter.GetValue(ref unit);
        this.descriptor.UnitString = unit;
      }
      parameter = package.Parameters[traits.Scale, index];
      if (parameter != null) {
        string type = String.Empty;
        parameter.GetValue(ref type);
        // A scale name that ScaleTypeSet.Find does not know falls back to the linear scale.
        this.scaleType = ScaleTypeSet.Find(type);
        if (this.scaleType == null) {
          this.scaleType = ScaleTypeSet.Linear;
        }
      }
      parameter = package.Parameters[traits.LeftBottom, index];
      if (parameter != null) {
        // Starts as NaN, so if GetValue leaves it unchanged the endpoint becomes NaN, which Verify
        // would later reject.
        double val = Double.NaN;
        parameter.GetValue(ref val);
        this.range.MinValue.Value = val;
      }
      parameter = package.Parameters[traits.RightTop, index];
      if (parameter != null) {
        double val = Double.NaN;
        parameter.GetValue(ref val);
        this.range.MaxValue.Value = val;
      }
    }
    #endregion
  }
}
