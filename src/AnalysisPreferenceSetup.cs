/*
 * Holds three visibility flags, for graph, list and scalar output, which are all true after
 * construction or Reset. The flags are copied between instances by Clone and SetValue, exposed as
 * XML elements, and carried through a transport parameter pack by Pack and Unpack.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;


namespace Agilent.B1500.Analysis.Methods
{
/// <summary>
/// configuration class of analysis preference
/// </summary>
[XmlRoot("AnalysisPreferenceSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
public class AnalysisPreferenceSetup : AutoMarshalByRefObject, IAnalysisPreferenceSetup, ICloneable
{
	private bool graphVisible;
	private bool listVisible;
	private bool scalarVisible;

	public AnalysisPreferenceSetup()
	{
		graphVisible = listVisible = scalarVisible = true;
	}

	/// <summary>
	/// Reading ScalarVisible through the property gives the same value as reading the field.
	/// </summary>
	protected AnalysisPreferenceSetup(AnalysisPreferenceSetup org)
	{
		graphVisible = org.graphVisible;
		listVisible = org.listVisible;
		scalarVisible = org.ScalarVisible;
	}

	public object Clone()
	{
		return new AnalysisPreferenceSetup(this);
	}

	/// <summary>
	/// Copies into this instance, so holders of an existing reference see the new flags.
	/// AnalysisPreferenceSuite passes the result of an 'as' cast here, so any other
	/// IAnalysisPreferenceSetup implementation arrives as null.
	/// </summary>
	internal void SetValue(AnalysisPreferenceSetup org)
	{
		this.graphVisible  = org.graphVisible;
		this.listVisible   = org.listVisible;
		this.scalarVisible = org.scalarVisible;
	}

	[XmlElement(ElementName = "AnalysisPreferenceSetup.GraphVisible")] 
	public bool GraphVisible
	{
		get { return this.graphVisible; }
		set { this.graphVisible = value; }
	}

	[XmlElement(ElementName = "AnalysisPreferenceSetup.ListVisible")]
	public bool ListVisible
	{
		get { return this.listVisible; }
		set { this.listVisible = value; }
	}

	[XmlElement(ElementName = "AnalysisPreferenceSetup.ScalarVisible")]
	public bool ScalarVisible
	{
		get { return this.scalarVisible; }
		set { this.scalarVisible = value; }
	}

	public void Reset()
	{
		graphVisible = listVisible = scalarVisible = true;
	}

	/// <summary>
	/// Each flag is written at position 0 under the key supplied by traits.
	/// </summary>
	public void Pack(Agilent.B1500.Transport.IParameterPack package,
	                 AnalysisSuiteTransportTraits.IAnalysisPreference traits)
	{
		if (null == package) throw new ArgumentNullException();

		package.AddParameter(traits.GraphVisible,  0, graphVisible);
		package.AddParameter(traits.ListVisible,   0, listVisible);
		package.AddParameter(traits.ScalarVisible, 0, scalarVisible);
	}
	/// <summary>
	/// A parameter missing from the package leaves its flag unchanged; the true passed in only
	/// initialises the local before GetValue.
	/// </summary>
	public void Unpack(Agilent.B1500.Transport.IParameterPack package,
	                   AnalysisSuiteTransportTraits.IAnalysisPreference traits)
	{
		if (null == package) throw new ArgumentNullException();

		Parameter p;
		p = package.Parameters[traits.GraphVisible];
		if (null != p)
		{
			bool val = true;
			p.GetValue(ref val);
			this.graphVisible = val;
		}
		p = package.Parameters[traits.ListVisible];
		if (null != p)
		{
			bool val = true;
			p.GetValue(ref val);
			this.listVisible = val;
		}
		p = package.Parameters[traits.ScalarVisible];
		if (null != p)
		{
			bool val = true;
			p.GetValue(ref val);
			this.scalarVisible = val;
		}
	}
}
	
	
}
