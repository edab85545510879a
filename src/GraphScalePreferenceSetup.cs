using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Transport;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// This holds Graph Scale Preference setups.
	/// </summary>
	public class GraphScalePreferenceSetup : AutoMarshalByRefObject, IGraphScalePreferenceSetup
	{
		/// <summary>
		/// The default is 6, and the accepted range is 0 to 17, with both ends included.
		/// </summary>
		private const int defaultLogTickedDecadeCount = 6;
		private const int minLogTickedDecadeCount = 0;
		private const int maxLogTickedDecadeCount = 17;
		
		
		private int logTickedDecadeCount;
		
		/// <summary>
		/// Default construct.
		/// </summary>
		public GraphScalePreferenceSetup()
		{
			this.logTickedDecadeCount = defaultLogTickedDecadeCount;
		}

		private GraphScalePreferenceSetup(GraphScalePreferenceSetup org)
		{
			this.logTickedDecadeCount = org.logTickedDecadeCount;
		}

		/// <summary>
		/// Copy construct.
		/// </summary>
		/// <returns>A new instance of this class</returns>
		public object Clone()
		{
			return new GraphScalePreferenceSetup(this);
		}

		/// <summary>
		/// Resets the internal state of this instance.
		/// </summary>
		public void Reset()
		{
			this.logTickedDecadeCount = defaultLogTickedDecadeCount;
		}

		/// <summary>
		/// Gets or sets the count of log decades which may be ticked with graticule.
		/// </summary>
		/// <value><see cref="IGraphScalePreferenceSetup.LogTickedDecadeCount"/></value>
		[XmlIgnore]
		int IGraphScalePreferenceSetup.LogTickedDecadeCount
		{
			get
			{
				return this.logTickedDecadeCount;
			}
			// The value is checked before it is stored, so a rejected value, such as 18 or -1,
			// leaves the current count unchanged.
			set
			{
				this.QueryLogTickedDecadeCountAcceptability(value);
				this.logTickedDecadeCount = value;
			}
		}

		/// <summary>
		/// Gets or sets the count of log decades which may be ticked with graticule.
		/// </summary>
		/// <remarks>This is for XML file serialization.</remarks>
		/// <value><see cref="IGraphScalePreferenceSetup.LogTickedDecadeCount"/></value>
		[XmlElement]
		public int LogTickedDecadeCount
		{
			get
			{
				return this.logTickedDecadeCount;
			}
			// There is no range check on this path; a value read from an XML file is stored
			// exactly as given.
			set
			{
				this.logTickedDecadeCount = value;
			}
		}

		/// <summary>
		/// Gets the minimum count of log decades which may be ticked.
		/// </summary>
		/// <value>The min log ticked decade count.</value>
		[XmlIgnore]
		int IGraphScalePreferenceSetup.MinLogTickedDecadeCount
		{
			get
			{
				return minLogTickedDecadeCount;
			}
		}
		
		/// <summary>
		/// Gets the maximum count of log decades which may be ticked.
		/// </summary>
		/// <value>The max log ticked decade count.</value>
		[XmlIgnore]
		int IGraphScalePreferenceSetup.MaxLogTickedDecadeCount
		{
			get
			{
				return maxLogTickedDecadeCount;
			}
		}
		
		/// <summary>
		/// Packs parameters.
		/// </summary>
		/// <param name="package">package to be packed.</param>
		/// <param name="traits">traits of the preference.</param>
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IGraphScalePreference traits)
		{
			Throw.ForNull(package);
			package.AddParameter(traits.LogTickedDecadeCount, 0, this.logTickedDecadeCount);
		}

		/// <summary>
		/// Unpacks parameters.
		/// </summary>
		/// <param name="package">package to be unpacked.</param>
		/// <param name="traits">traits of the preference.</param>
		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IGraphScalePreference traits)
		{
			Throw.ForNull(package);
			Parameter param;
			param = package.Parameters[traits.LogTickedDecadeCount];
			// If the parameter is absent, the current count is kept. Unpacked values also skip the
			// range check.
			if (param != null)
			{
				// This is seeded with the default before GetValue is called on it by reference.
				int targetValue = defaultLogTickedDecadeCount;
				param.GetValue(ref targetValue);
				this.logTickedDecadeCount = targetValue;
			}
		}

		private void QueryLogTickedDecadeCountAcceptability(int value)
		{
			// Both limits are inclusive, so 0 and 17 are accepted.
			if ((value < GraphScalePreferenceSetup.minLogTickedDecadeCount) ||
				(value > GraphScalePreferenceSetup.maxLogTickedDecadeCount))
			{
				throw new LogDecadeCountOutOfRangeException(minLogTickedDecadeCount, maxLogTickedDecadeCount);
			}
		}
	}
}
