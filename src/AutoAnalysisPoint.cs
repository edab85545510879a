using System;
using System.Xml;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Abstracts a point on graph responding a data condition.
	/// </summary>
	[XmlRoot("AutoAnalysisPointByData", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class AutoAnalysisPointByData : AutoMarshalByRefObject, IAutoAnalysisPointByData, ICloneable
	{
		private string condDatum;
		private string startAtDatum;
		private string condValue;
		private string startAtValue;
		private bool startAt;
		private object evalValue;
		private object evalStartAtValue;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AutoAnalysisPointByData()
		{
			// Expressions start empty and evaluated values null, so Analyze does no search and
			// leaves the index at -1 until the Set methods have supplied values.
			this.condDatum = this.startAtDatum = this.condValue = this.startAtValue = string.Empty;
			this.startAt = false;
			this.evalValue = this.evalStartAtValue = null;
		}

		/// <summary>
		/// Does a copy constructor
		/// </summary>
		/// <param name="org">The original object</param>
		protected AutoAnalysisPointByData(AutoAnalysisPointByData org)
		{
			this.condDatum = org.condDatum;
			this.condValue = org.condValue;
			this.startAt = org.startAt;
			this.startAtDatum = org.startAtDatum;
			this.startAtValue = org.startAtValue;
			// The evaluated values are object references, so the copy and the original share the
			// same evaluated objects.
			this.evalValue = org.evalValue;
			this.evalStartAtValue = org.evalStartAtValue;
		}

		/// <summary>
		/// Copys this object
		/// </summary>
		/// <returns>The copy</returns>
		public object Clone()
		{
			return new AutoAnalysisPointByData(this);
		}


		/// <summary>
		/// Gets or sets datum descriptor of condition which should be true at point.
		/// </summary>
		[XmlElement("AutoAnalysisPointByData.Datum")]
		public string Datum
		{
			get
			{
				return this.condDatum;
			}
			set
			{
				// Null is stored as an empty string, so the expression properties never return
				// null.
				this.condDatum = (value == null ? string.Empty : value);
			}
		}

		/// <summary>
		/// Gets or sets value expression of condition which should be true at point.
		/// </summary>
		[XmlElement("AutoAnalysisPointByData.Value")]
		public string Value
		{
			get
			{
				return this.condValue;
			}
			set
			{
				this.condValue = (value == null ? string.Empty : value);
			}
		}

		/// <summary>
		/// Gets evaluated value.
		/// </summary>
		[XmlIgnore]
		public object EvaluatedValue
		{
			get
			{
				return evalValue;
			}
		}


		/// <summary>
		/// Gets or sets a value that indicates whether search for the condition is limited between after-point and the end of vector data or not.
		/// </summary>
		[XmlElement("AutoAnalysisPointByData.After")]
		public bool StartAt
		{
			get
			{
				return this.startAt;
			}
			set
			{
				this.startAt = value;
			}
		}

		/// <summary>
		/// Gets or sets datum descriptor of the limitation of searching starting-point.
		/// </summary>
		[XmlElement("AutoAnalysisPointByData.AfterDatum")]
		public string StartAtDatum
		{
			get
			{
				return this.startAtDatum;
			}
			set
			{
				this.startAtDatum = (value == null ? string.Empty : value);
			}
		}

		/// <summary>
		/// Gets or sets value of the limitation of searching starting-point.
		/// </summary>
		[XmlElement("AutoAnalysisPointByData.AfterValue")]
		public string StartAtValue
		{
			get
			{
				return this.startAtValue;
			}
			set
			{
				this.startAtValue = (value == null ? string.Empty : value);
			}
		}


		/// <summary>
		/// Gets evaluated value of the limitation of searching starting-point.
		/// </summary>
		[XmlIgnore]
		public object EvalStartAtValue
		{
			get
			{
				return this.evalStartAtValue;
			}
		}

		/// <summary>
		/// Sets evaluated value.
		/// </summary>
		/// <param name="argValue">evaluated value of the expression</param>
		public void SetEvaluatedValue(object argValue)
		{
			this.evalValue = argValue;
		}

		/// <summary>
		/// Sets evaluated value of afterValue.
		/// </summary>
		/// <param name="argValue">evaluated value of the expression</param>
		public void SetEvaluatedStartAtValue(object argValue)
		{
			this.evalStartAtValue = argValue;
		}

		/// <summary>
		/// Runs FindNearestIndex on the condition datum with the evaluated value. The search starts
		/// at analysisStartStep or, when StartAt is set, at the index found for the start-at
		/// condition. Index stays -1 when the condition datum is not found or the evaluated value
		/// is neither an IQualifiedDouble nor an IQualifiedDoubleVectorCollection.
		/// </summary>
		internal void Analyze(AnalysisSuite suite, bool interpolation, int analysisStartStep, out double index)
		{
			if (null == suite)
			{
				throw new ArgumentNullException();
			}

			double startIndex = analysisStartStep;
			index = -1d;

			NamedDataStream stream = suite.Setup.Vector.Stream;
			IDatumDescriptor descCond = stream.FindDescriptor(condDatum);
			// StartAtDatum is looked up only when StartAt is true; otherwise the search begins at
			// analysisStartStep.
			IDatumDescriptor descStartAt = (startAt ? stream.FindDescriptor(startAtDatum) : null);

			// If the start-at datum or its evaluated value is missing, startIndex stays at
			// analysisStartStep.
			if (null != descStartAt && evalStartAtValue is IQualifiedDouble)
			{
				suite.Setup.Vector.Analyzer.FindNearestIndex(descStartAt, ((IQualifiedDouble)evalStartAtValue).Value, analysisStartStep, out startIndex);
			}
			if (null != descStartAt && evalStartAtValue is IQualifiedDoubleVectorCollection)
			{
				suite.Setup.Vector.Analyzer.FindNearestIndex(descStartAt, (IQualifiedDoubleVectorCollection)evalStartAtValue, analysisStartStep, out startIndex);
			}

			// The condition search begins from startIndex, which may be the result of the start-at
			// search above.
			if (null != descCond && evalValue is IQualifiedDouble)
			{
				suite.Setup.Vector.Analyzer.FindNearestIndex(descCond, ((IQualifiedDouble)evalValue).Value, startIndex, out index);
			}
			if (null != descCond && evalValue is IQualifiedDoubleVectorCollection)
			{
				suite.Setup.Vector.Analyzer.FindNearestIndex(descCond, (IQualifiedDoubleVectorCollection)evalValue, startIndex, out index);
			}

			// Without interpolation the index is rounded to a whole step. Math.Round rounds
			// midpoints to even, so 2.5 becomes 2 and 3.5 becomes 4, while -1 stays -1.
			if (!interpolation)
			{
				index = (float)Math.Round(index);
			}
		}
	}


	/// <summary>
	/// Abstracts a point on graph by XY coordinate.
	/// </summary>
	[XmlRoot("AutoAnalysisPointByXY", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class AutoAnalysisPointByXY : AutoMarshalByRefObject, IAutoAnalysisPointByXY, ICloneable
	{
		private string xValue;
		private string yValue;
		private double evalXValue;
		private double evalYValue;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AutoAnalysisPointByXY()
		{
			this.xValue = yValue = string.Empty;
			// NaN marks the coordinates as not yet evaluated.
			evalXValue = evalYValue = double.NaN;
		}

		/// <summary>
		/// Does a copy constructor
		/// </summary>
		/// <param name="org">The original object</param>
		protected AutoAnalysisPointByXY(AutoAnalysisPointByXY org)
		{
			this.xValue = org.xValue;
			this.yValue = org.yValue;
			this.evalXValue = org.evalXValue;
			this.evalYValue = org.evalYValue;
		}

		/// <summary>
		/// Copys this object
		/// </summary>
		/// <returns>The copy</returns>
		public object Clone()
		{
			return new AutoAnalysisPointByXY(this);
		}

		/// <summary>
		/// Get or sets value expression of X coordinate
		/// </summary>
		[XmlElement("AutoAnalysisPointByXY.X")]
		public string X
		{
			get
			{
				return this.xValue;
			}
			set
			{
				this.xValue = (value == null ? string.Empty : value);
			}
		}


		/// <summary>
		/// Gets or sets value expression of Y coordinate
		/// </summary>
		[XmlElement("AutoAnalysisPointByXY.Y")]
		public string Y
		{
			get
			{
				return this.yValue;
			}
			set
			{
				this.yValue = (value == null ? string.Empty : value);
			}
		}


		/// <summary>
		/// Gets evaluated X coordinate double value.
		/// </summary>
		[XmlIgnore]
		public double EvalX
		{
			get
			{
				return this.evalXValue;
			}
		}


		/// <summary>
		/// Gets evaluated Y coordinate double value.
		/// </summary>
		[XmlIgnore]
		public double EvalY
		{
			get
			{
				return this.evalYValue;
			}
		}


		/// <summary>
		/// Sets evaluated X coordinate double value
		/// </summary>
		/// <param name="value">evaluated value of X coordinate</param>
		public void SetEvaluatedXValue(double value)
		{
			evalXValue = value;
		}

		/// <summary>
		/// Sets evaluated Y coordinate double value
		/// </summary>
		/// <param name="value">evaluated value of Y coordinate</param>
		public void SetEvaluatedYValue(double value)
		{
			evalYValue = value;
		}
	}
}
