/*
 * Keeps a marker positioned on a VectorDataAnalyzer's data by a step (partition) and an index
 * within that step. Assign binds it to the analyzer and the graph's axis setup. After that, the
 * explicit IAnalysisMarker members check for data and an available axis, round and clamp the
 * position, and raise Moved. The plain public members and the XML "IO" properties write the fields
 * directly, without those checks and without the event. Pack/Unpack carry the same raw fields
 * through a transport parameter pack. requestedIndex holds the index last asked for, so that
 * changing step can bring it back when the new step is long enough.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;


namespace Agilent.B1500.Analysis.Methods
{
/// <summary>
/// configuration class of analysis marker
/// </summary>
[XmlRoot("AnalysisMarker", Namespace = "Agilent.B1500.Analysis.Methods")]
public class AnalysisMarker : AutoMarshalByRefObject, IAnalysisMarker, ICloneable
{
	#region Private Member Implementations

	/// <summary>
	/// Never null: each constructor subscribes Fallback first, which lets OnMoved invoke it without
	/// a null check.
	/// </summary>
	private event EventHandler moved;
	private VectorDataAnalyzer vector;

	/// <summary>
	/// Position inside the current step's partition. It has a fractional part only while
	/// interpolation is on.
	/// </summary>
	private double currentIndex;
	/// <summary>
	/// Last index explicitly requested. The CurrentStep setters clamp this value, not currentIndex,
	/// so a request of 80 becomes 50 on a step whose max index is 50, and is 80 again on a longer
	/// step.
	/// </summary>
	private double requestedIndex;
	private int    currentStep;
	private bool   enabled;
	private bool   interpolation;

	private bool                 graphEnabled;
	private int                  activeYAxisIndex;
	private IAxisSetup           xAxis;
	private IAxisSetupCollection yAxes;

	internal event EventHandler Moved
	{
		add    { this.moved += value; }
		remove { this.moved -= value; }
	}
	/// <summary>
	/// Safe to call without a null check only because of the Fallback subscription.
	/// </summary>
	protected void OnMoved()
	{
		moved(this, EventArgs.Empty);
	}

	private static readonly IQualifiedDouble invalidValue =
		new QualifiedDouble(double.NaN, 1, 0,
		                    new InvalidValidityQualifier());

	#endregion
	
	#region Constructors

	public AnalysisMarker()
	{
		vector           = null;
		currentIndex     = 0;
		requestedIndex   = currentIndex;
		currentStep      = 0;
		enabled          = false;
		interpolation    = false;
		// A no-op handler keeps moved non-null even when no subscriber has been added.
		moved            = new EventHandler(Fallback);
		graphEnabled     = false;
		activeYAxisIndex = -1;
		xAxis            = null;
		yAxes            = null;
	}
	private static void Fallback(object sender, EventArgs e) { }

	/// <summary>
	/// Shares the analyzer and axis setups with the original by reference. Subscribers are not
	/// carried over: the copy starts with only Fallback.
	/// </summary>
	protected AnalysisMarker(AnalysisMarker org)
	{
		vector           = org.vector;
		currentIndex     = org.currentIndex;
		requestedIndex   = org.requestedIndex;
		currentStep      = org.currentStep;
		enabled          = org.enabled;
		interpolation    = org.interpolation;
		moved            = new EventHandler(Fallback);
		graphEnabled     = org.graphEnabled;
		activeYAxisIndex = org.activeYAxisIndex;
		xAxis            = org.xAxis;
		yAxes            = org.yAxes;
	}
	public object Clone()
	{
		return new AnalysisMarker(this);
	}

	/// <summary>
	/// Both arguments are required. enabled is never switched on here; it survives only if it was
	/// already true, the graph is enabled and the active Y axis index is zero or more.
	/// </summary>
	public void Assign(IGraphAnalysisSetup analysis, VectorDataAnalyzer argVector)
	{
		if (null == analysis || null == argVector) throw new ArgumentNullException();

		vector           = argVector;
		graphEnabled     = analysis.Enabled;
		activeYAxisIndex = analysis.ActiveYAxisIndex;
		xAxis            = analysis.XAxis;
		yAxes            = analysis.YAxes;
		requestedIndex   = currentIndex;
		enabled          = enabled && graphEnabled && (0 <= activeYAxisIndex);
	}
	/// <summary>
	/// Clears the position and flags but keeps the analyzer and axis bindings.
	/// </summary>
	internal void Reset()
	{
		currentIndex   = 0;
		requestedIndex = currentIndex;
		currentStep    = 0;
		enabled        = false;
		interpolation  = false;
	}
	/// <summary>
	/// Throws until an analyzer and both axis setups have been supplied, through Assign or the
	/// SetXAxisSetup/SetYAxesSetup setters.
	/// </summary>
	private void CheckDataSet()
	{
		if (null == vector || null == xAxis || null == yAxes)
		{
			throw new InvalidOperationException();
		}
	}
	/// <summary>
	/// True only when the analyzer has at least one point and a positive partition size.
	/// </summary>
	private bool HasData()
	{
		CheckDataSet();

		return (0 < vector.GetDataCount() && 0 < vector.GetDataPartitionSize());
	}
	private bool IsAxisAvailable()
	{
		CheckDataSet();

		return (graphEnabled && 0 <= activeYAxisIndex);
	}

	/// <summary>
	/// Disabling the graph also disables the marker; enabling it does not re-enable the marker.
	/// </summary>
	internal void SetGraphEnabled(bool value)
	{
		this.graphEnabled = value;
		
		if (!value) enabled = false;
	}
	/// <summary>
	/// A negative index means no active Y axis and disables the marker.
	/// </summary>
	internal void SetActiveYAxisIndex(int value)
	{
		this.activeYAxisIndex = value;

		if (0 > value) enabled = false;
	}
	internal void SetXAxisSetup(IAxisSetup value)
	{
		if (null == value) throw new ArgumentNullException();
		
		xAxis = value;
	}
	internal void SetYAxesSetup(IAxisSetupCollection value)
	{
		if (null == value) throw new ArgumentNullException();

		yAxes = value;
	}

	#endregion
	#region IAnalysisMarker member implementations

	[XmlIgnore] public bool Enabled
	{
		get     { return this.enabled; }
		set     { this.enabled = value; }
	}
	/// <summary>
	/// The setter is ignored without an error when there is no data or no usable axis.
	/// </summary>
	[XmlIgnore] bool IAnalysisMarker.Enabled
	{
		get     { CheckDataSet(); return enabled; }
		set     { if (!HasData() || !IsAxisAvailable()) return; enabled = value; }
	}

	[XmlElement(ElementName = "AnalysisMarker.Enabled")]
	public bool EnabledIO
	{
		get     { return this.enabled; }
		set     { this.enabled = value; }
	}

	[XmlIgnore] public bool Interpolation
	{
		get     { return this.interpolation; }
		set     { this.interpolation = value; }
	}
	/// <summary>
	/// Turning interpolation off snaps the index to the nearest integer (Math.Round rounds halves
	/// to even, so 2.5 gives 2) and raises Moved. Changes are ignored while the marker is disabled.
	/// </summary>
	[XmlIgnore] bool IAnalysisMarker.Interpolation
	{
		get     { CheckDataSet(); return interpolation; }
		set
		{
			if (!enabled || !HasData()) return;
			
			interpolation = value;

			if (!value)
			{
				currentIndex = (float)Math.Round(currentIndex);
				requestedIndex = currentIndex;
				OnMoved();
			}
		}
	}

	[XmlElement(ElementName = "AnalysisMarker.Interpolation")]
	public bool InterpolationIO
	{
		get     { return this.interpolation; }
		set     { this.interpolation = value; }
	}

	/// <summary>
	/// The public setter only rounds. It does no range clamping, enabled check or Moved
	/// notification.
	/// </summary>
	[XmlIgnore] public double CurrentIndex
	{
		get
		{
			if (!HasData()) throw new EmptyDataException();

			return currentIndex;
		}
		set
		{
			if (!interpolation)
			{
				value = (float)Math.Round(value);
			}
			currentIndex   = value;
			requestedIndex = value;
		}
	}
	[XmlIgnore] double IAnalysisMarker.CurrentIndex
	{
		get
		{
			if (!HasData()) throw new EmptyDataException();
			
			return currentIndex;
		}
		// For example, 7.6 without interpolation becomes 8; if the step's max index is 5, it is
		// then clamped to 5.
		set
		{
			if (!enabled || !HasData()) return;

			if (!interpolation)
			{
				value = (float)Math.Round(value);
			}
			value = Math.Max(0.0, value);
			value = Math.Min(value, vector.GetDataMaxIndex(currentStep));
			currentIndex   = value;
			requestedIndex = value;
			OnMoved();
		}
	}

	[XmlElement(ElementName = "AnalysisMarker.CurrentIndex")]
	public double CurrentIndexIO
	{
		get     { return this.currentIndex; }
		set     { this.currentIndex = value; }
	}

	/// <summary>
	/// Unlike the interface version, this skips the HasData check.
	/// </summary>
	[XmlIgnore] public int CurrentMaxIndex
	{
		get { return vector.GetDataMaxIndex(currentStep); }
	}
	[XmlIgnore] int IAnalysisMarker.CurrentMaxIndex
	{
		get
		{
			if (!HasData()) throw new EmptyDataException();

			return vector.GetDataMaxIndex(currentStep);
		}
	}

	[XmlIgnore] public int CurrentStep
	{
		get
		{
			return this.currentStep;
		}
		// Negative steps throw, but there is no upper bound check. currentIndex is re-derived from
		// requestedIndex for the new step.
		set
		{
			if (0 > value) throw new ArgumentOutOfRangeException();
			
			currentStep  = value;
			currentIndex = Math.Min(requestedIndex, CurrentMaxIndex);
		}
	}
	[XmlIgnore] int IAnalysisMarker.CurrentStep
	{
		get
		{
			if (!HasData()) throw new EmptyDataException();
			
			return currentStep;
		}
		set
		{
			if (!enabled || !HasData()) return;

			int maxStep = vector.GetDataMaxStep();
			// Wraps around: with maxStep 3, a value of 4 gives step 0 and a value of -1 gives step
			// 3.
			currentStep = (value > maxStep) ? 0 : ((0 > value) ? maxStep : value);
			
			currentIndex = Math.Min(requestedIndex, CurrentMaxIndex);
			OnMoved();
		}
	}

	[XmlElement(ElementName = "AnalysisMarker.CurrentStep")]
	public int CurrentStepIO
	{
		get     { return this.currentStep; }
		set     { this.currentStep = value; }
	}

	/// <summary>
	/// Flat index across all steps. With partition size 100, step 2 and index 7.5, the result is
	/// 207.5.
	/// </summary>
	[XmlIgnore] public double AbsoluteIndex
	{
		get
		{
			if (!HasData()) throw new EmptyDataException();

			return (currentStep * vector.GetDataPartitionSize()) + currentIndex;
		}
	}
	[XmlIgnore] double IAnalysisMarker.AbsoluteIndex
	{
		get
		{
			if (!HasData()) throw new EmptyDataException();

			return (currentStep * vector.GetDataPartitionSize()) + currentIndex;
		}
		set
		{
			if (!HasData()) return;

			if (!interpolation)
			{
				value = (float)Math.Round(value);
			}
			// Out-of-range values are dropped silently rather than clamped.
			if (0 > value || (int)value >= vector.GetDataCount()) return;

			// Splits the flat index back into step and index. With size 100, 207 gives step 2 and
			// index 7; a fractional value keeps its fraction through the double remainder.
			currentStep    = (int)(value / vector.GetDataPartitionSize());
			currentIndex   = value % vector.GetDataPartitionSize();
			requestedIndex = currentIndex;
			OnMoved();
		}
	}

	/// <summary>
	/// Reads the X value at the marker's flat position.
	/// </summary>
	public IQualifiedDouble GetXValue()
	{
		if (!HasData()) throw new EmptyDataException();
		if (!graphEnabled) throw new DisabledGraphOutputException();

		return vector.GetValue(xAxis.Descriptor, AbsoluteIndex);
	}

	public IQualifiedDouble[] GetYValues()
	{
		return GetYValues(AbsoluteIndex);
	}
	/// <summary>
	/// Returns one value per Y axis, in yAxes order, so callers pick the active axis with
	/// result[activeYAxisIndex].
	/// </summary>
	private IQualifiedDouble[] GetYValues(double dataIndex)
	{
		if (0 > dataIndex || (Math.Floor(dataIndex) >= vector.GetDataCount()))
		{
			throw new ArgumentOutOfRangeException();
		}
		if (!HasData()) throw new EmptyDataException();
		if (!graphEnabled) throw new DisabledGraphOutputException();

		int dim = yAxes.Count;
		IQualifiedDouble[] result = new IQualifiedDouble[dim];
		for (int i = 0; i < dim; i++)
		{
			result[i] = vector.GetValue(yAxes[i].Descriptor, dataIndex);
		}
		return result;
	}

	void IAnalysisMarker.SetValue(IAxisSetup axis, double value)
	{
		if (!enabled || !HasData() || !IsAxisAvailable()) return;

		int size  = vector.GetDataPartitionSize();
		// The search starts at the first flat index of the current step. With size 100 and
		// AbsoluteIndex 207.4, this is 207 / 100 * 100 = 200.
		int start = ((int)Math.Round(AbsoluteIndex) / size) * size;
		
		double index;
		vector.FindNearestIndex(axis.Descriptor, value, start, out index);
		// A negative index means nothing was found, and the marker stays where it is.
		if (0 > index) return;
		
		if (!interpolation)
		{
			index = (float)Math.Round(index);
		}

		currentIndex   = index % vector.GetDataPartitionSize();
		currentStep    = (int)(index / vector.GetDataPartitionSize());
		requestedIndex = currentIndex;
		OnMoved();
	}
	/// <summary>
	/// Searches every step through GetNearestIndex. A 0.0 result from that method puts the marker
	/// at step 0, index 0.
	/// </summary>
	void IAnalysisMarker.SetValue(IAxisSetup axisX, double valueX,
	                              IAxisSetup axisY, double valueY)
	{
		if (!enabled || !HasData() || !IsAxisAvailable()) return;


		double index = GetNearestIndex(axisX, valueX, axisY, valueY);
		currentIndex   = index % vector.GetDataPartitionSize();
		currentStep    = (int)(index / vector.GetDataPartitionSize());
		requestedIndex = currentIndex;
		OnMoved();
	}
	/// <summary>
	/// Returns a flat index over all steps. It returns 0.0 when the marker is disabled, there is no
	/// data or axis, or the search gives a negative index.
	/// </summary>
	public double GetNearestIndex(IAxisSetup axisX, double valueX,
	                              IAxisSetup axisY, double valueY)
	{
		if (!enabled || !HasData() || !IsAxisAvailable()) return 0.0;

		double index = double.NaN;
		vector.FindNearestIndexInAllStep(axisX.Descriptor, valueX,
		                                 axisY.Descriptor, valueY, out index);
		if (0 > index) return 0.0;
		
		if (!interpolation)
		{
			index = (float)Math.Round(index);
		}

		return index;
	}

	/// <summary>
	/// Visits each index of the current step once, in a circle that starts just after the current
	/// index and ends on it. With max index 4 and current 2, the order is 3, 4, 0, 1, 2. The strict
	/// &lt; keeps the first minimum met in that order, and NaN values never win. Any exception
	/// while reading values leaves the marker unmoved.
	/// </summary>
	void IAnalysisMarker.GoToMinValue()
	{
		if (!enabled || !HasData() || !IsAxisAvailable()) return;

		// Floors a fractional index and limits it to the step's range, so the loop can end on it.
		int currentIdx = Math.Min((int)Math.Floor(currentIndex), CurrentMaxIndex);
		int minOffset  = currentIdx;
		int offset     = currentIdx;
		int lead       = currentStep * vector.GetDataPartitionSize();
		int index      = activeYAxisIndex;
		double min     = double.PositiveInfinity;
		do {
			offset++;
			
			if (offset > CurrentMaxIndex) offset = 0;
			
			try
			{
				IQualifiedDouble[] result = GetYValues(lead + offset);
				if (null != result && result[index].Value < min)
				{
					minOffset = offset;
					min = result[index].Value;
				}
			}
			catch { return; }

		} while(offset != currentIdx);

		// The step is unchanged and the result is always an integer, even with interpolation on.
		currentIndex = minOffset;
		requestedIndex = minOffset;

		OnMoved();
	}
	/// <summary>
	/// Same circular scan as GoToMinValue, keeping the first maximum met.
	/// </summary>
	void IAnalysisMarker.GoToMaxValue()
	{
		if (!enabled || !HasData() || !IsAxisAvailable()) return;

		int currentIdx = Math.Min((int)Math.Floor(currentIndex), CurrentMaxIndex);
		int maxOffset  = currentIdx;
		int offset     = currentIdx;
		int lead       = currentStep * vector.GetDataPartitionSize();
		int index      = activeYAxisIndex;
		double max     = double.NegativeInfinity;
		do {
			offset++;

			if (offset > CurrentMaxIndex) offset = 0;

			try
			{
				IQualifiedDouble[] result = GetYValues(lead + offset);
				if (null != result && result[index].Value > max)
				{
					maxOffset = offset;
					max = result[index].Value;
				}
			}
			catch { return; }

		} while(offset != currentIdx);

		currentIndex = maxOffset;
		requestedIndex = maxOffset;

		OnMoved();
	}

	#endregion

	#region Implementations of ICloneable and transport mechanism

	/// <summary>
	/// Writes enabled, interpolation, index and step under the keys given by traits. requestedIndex
	/// is not packed.
	/// </summary>
	public void Pack(Agilent.B1500.Transport.IParameterPack package,
	                 AnalysisSuiteTransportTraits.IMarker traits)
	{
		if (null == package) throw new ArgumentNullException();

		package.AddParameter(traits.Enabled, 0, enabled);
		package.AddParameter(traits.Interpolation, 0, interpolation);
		package.AddParameter(traits.Index, 0, currentIndex);
		package.AddParameter(traits.Step, 0, currentStep);
	}
	/// <summary>
	/// Only parameters present in the package overwrite fields. Values are not range-checked,
	/// requestedIndex is not updated and Moved is not raised.
	/// </summary>
	public void Unpack(Agilent.B1500.Transport.IParameterPack package,
	                   AnalysisSuiteTransportTraits.IMarker traits)
	{
		if (null == package) throw new ArgumentNullException();

		Parameter p;
		p = package.Parameters[traits.Enabled];
		if (null != p)
		{
			bool val = false;
			p.GetValue(ref val);
			enabled = val;
		}
		p = package.Parameters[traits.Interpolation];
		if (null != p)
		{
			bool val = false;
			p.GetValue(ref val);
			this.interpolation = val;
		}
		p = package.Parameters[traits.Index];
		if (null != p)
		{
			double val = -1;
			p.GetValue(ref val);
			this.currentIndex = val;
		}
		p = package.Parameters[traits.Step];
		if (null != p)
		{
			int val = -1;
			p.GetValue(ref val);
			this.currentStep = val;
		}
	}

	#endregion
}


}
