/*
 * Combines a vector analysis setup, a scalar analysis setup and a preference setup with a name,
 * title, device ID and record time. Clone copies the three sub-setups deeply, and the XML "IO"
 * setters store clones. Pack and Unpack hand each sub-setup its own parameter pack created from
 * the transport package, then handle the title. Name cannot be set directly; it follows Title
 * under the rule in the Title setter.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;


namespace Agilent.B1500.Analysis.Methods
{
/// <summary>
/// configuration class of analysis setup
/// </summary>
[XmlRoot("AnalysisSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
public class AnalysisSetup : AutoMarshalByRefObject, IAnalysisSetup, ICloneable
{
	private VectorAnalysisSetup vector;
	private ScalarAnalysisSetup scalar;
	private AnalysisPreferenceSetup preference;

	private string name;
	private string title;
	private string deviceID;

	public AnalysisSetup()
	{
		vector = new VectorAnalysisSetup();
		scalar = new ScalarAnalysisSetup();
		preference = new AnalysisPreferenceSetup();

		name = string.Empty;
		title = string.Empty;
		deviceID = string.Empty;
		RecordTime = DateTime.MinValue;
	}

	/// <summary>
	/// IterationCount is not copied here, so a clone starts with 0.
	/// </summary>
	protected AnalysisSetup(AnalysisSetup org)
	{
		vector = (VectorAnalysisSetup)org.vector.Clone();
		scalar = (ScalarAnalysisSetup)org.scalar.Clone();
		preference = (AnalysisPreferenceSetup)org.preference.Clone();

		name = string.Copy(org.name);
		title = string.Copy(org.title);
		deviceID = string.Copy(org.deviceID);
		RecordTime = org.RecordTime;
	}

	public object Clone()
	{
		return new AnalysisSetup(this);
	}

	/// <summary>
	/// Returns the live sub-setup, so edits made through it change this setup.
	/// </summary>
	[XmlIgnore] public VectorAnalysisSetup Vector
	{
		get { return this.vector; }
	}
	[XmlIgnore] IVectorAnalysisSetup IAnalysisSetup.Vector
	{
		get { return this.vector; }
	}

	[XmlElement(ElementName = "AnalysisSetup.Vector")]
	public VectorAnalysisSetup VectorIO
	{
		get { return this.vector; }
		set { this.vector = (VectorAnalysisSetup)value.Clone(); }
	}

	[XmlIgnore] public ScalarAnalysisSetup Scalar
	{
		get { return this.scalar; }
	}
	[XmlIgnore] IScalarAnalysisSetup IAnalysisSetup.Scalar
	{
		get { return this.scalar; }
	}

	[XmlElement(ElementName = "AnalysisSetup.Scalar")]
	public ScalarAnalysisSetup ScalarIO
	{
		get { return this.scalar; }
		set { this.scalar = (ScalarAnalysisSetup)value.Clone(); }
	}

	[XmlIgnore] public AnalysisPreferenceSetup Preference
	{
		get { return this.preference; }
	}
	[XmlIgnore] IAnalysisPreferenceSetup IAnalysisSetup.Preference
	{
		get { return this.preference; }
	}

	[XmlElement(ElementName = "AnalysisSetup.Preference")]
	public AnalysisPreferenceSetup PreferenceIO
	{
		get { return this.preference; }
		set { this.preference = (AnalysisPreferenceSetup)value.Clone(); }
	}

	[XmlIgnore] public string Name { get { return this.name; } }
	/// <summary>
	/// Name follows the title only when the title was empty before this assignment. Setting "A" on
	/// an empty title makes the name "A", and setting "B" afterwards leaves the name "A". A null
	/// value is stored as an empty string, which lets the next assignment update the name again.
	/// </summary>
	[XmlIgnore] public string Title
	{
		get { return this.title; }
		set {
			bool name = string.IsNullOrEmpty(this.title);
			this.title = null == value ? string.Empty : string.Copy(value);
			if (name) this.name = this.title;
		}
	}
	/// <summary>
	/// Applies the same name rule as Title, so an XML-loaded title also sets the name.
	/// </summary>
	[XmlElement(ElementName = "AnalysisSetup.Title")]
	public string TitleIO
	{
		get     { return string.Copy(this.title); }
		set {
			bool name = string.IsNullOrEmpty(this.title);
			this.title = null == value ? string.Empty : string.Copy(value);
			if (name) this.name = this.title;
		}
	}

	[XmlIgnore] public string DeviceID
	{
		get { return this.deviceID; }
		set { this.deviceID = null == value ? string.Empty : string.Copy(value); }
	}

	/// <summary>
	/// Packs the three sub-setups in turn, each into a fresh parameter pack, and then adds the
	/// title at position 0.
	/// </summary>
	public void Pack(Agilent.B1500.Transport.AnalysisSetup package,
	                 AnalysisSuiteTransportTraits.ISetup traits)
	{
		vector.Pack(package.CreateParameterPack(), traits.Vector);
		scalar.Pack(package.CreateParameterPack(), traits.Scalar);
		preference.Pack(package.CreateParameterPack(), traits.Preference);

		package.AddParameter(traits.Title, 0, title);
	}
	/// <summary>
	/// Assigns through the Title property, so the name rule applies to an unpacked title as well.
	/// </summary>
	public void Unpack(Agilent.B1500.Transport.AnalysisSetup package,
	                   AnalysisSuiteTransportTraits.ISetup traits)
	{
		if (null == package) throw new ArgumentNullException();

		vector.Unpack(package.CreateParameterPack(), traits.Vector);
		scalar.Unpack(package.CreateParameterPack(), traits.Scalar);
		preference.Unpack(package.CreateParameterPack(), traits.Preference);

		Parameter p = package.Parameters[traits.Title];
		if (null != p)
		{
			string val = string.Empty;
			p.GetValue(ref val);
			this.Title = val;
		}
	}

	/// <summary>
	/// Set to DateTime.MinValue by the default constructor and kept by the copy constructor.
	/// </summary>
	[XmlIgnore] public DateTime RecordTime { get; set; }
	
	[XmlIgnore] public int IterationCount { get; set; }
}


}
