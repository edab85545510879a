/*
 * Serves one instance each of the analysis, graph, display and list preference setups, as a
 * function module. A single Mutex guards all four, and every access releases it in a finally
 * block, so an exception does not leave it held. Getters hand out clones and property setters
 * store clones, so no caller holds the internal instance. The Set* methods instead copy values
 * into the existing instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Threading;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Analysis.Methods;


namespace Agilent.B1500.Analysis.Methods
{
[FunctionModule(typeof(AnalysisCodeModule),
                typeof(AnalysisDataModule),
                typeof(PrivateProfile),
                ModificationControl = false)]
[XmlRoot("AnalysisPreferenceSuite", Namespace = "Agilent.B1500.Analysis.Methods")]
[Guid("60A1B79B-434A-4571-A8F5-A161B70868F6")]
public class AnalysisPreferenceSuite : FunctionModule
{
	private AnalysisPreferenceSetup analysisPreference;
	private GraphPreferenceSetup    graphPreference;
	private DisplayPreferenceSetup  displayPreference;
	private ListPreferenceSetup     listPreference;

	/// <summary>
	/// One mutex serializes access to all four setups. A Mutex can be re-entered by the thread that
	/// owns it.
	/// </summary>
	private Mutex mutex;

	public AnalysisPreferenceSuite()
	{
		analysisPreference = new AnalysisPreferenceSetup();
		graphPreference    = new GraphPreferenceSetup();
		displayPreference   = new DisplayPreferenceSetup();
		listPreference     = new ListPreferenceSetup();
		mutex              = new Mutex();
	}

	/// <summary>
	/// Callers that change the returned clone do not affect the stored preference until they assign
	/// it back.
	/// </summary>
	[XmlElement(ElementName = "AnalysisPreferenceSuite.GraphPreference")]
	public GraphPreferenceSetup GraphPreference
	{
		get {
			mutex.WaitOne();
			try   { return (GraphPreferenceSetup)graphPreference.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
		set {
			mutex.WaitOne();
			try   { graphPreference = (GraphPreferenceSetup)value.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
	}
	/// <summary>
	/// Uses an 'as' cast, so an IGraphPreferenceSetup that is not a GraphPreferenceSetup reaches
	/// SetValues as null.
	/// </summary>
	public void SetGraphPreference(IGraphPreferenceSetup value)
	{
		mutex.WaitOne();
		try   { graphPreference.SetValues(value as GraphPreferenceSetup); }
		finally { mutex.ReleaseMutex(); }
	}

	[XmlElement(ElementName = "AnalysisPreferenceSuite.AnalysisPreference")]
	public AnalysisPreferenceSetup AnalysisPreference
	{
		get {
			mutex.WaitOne();
			try   { return (AnalysisPreferenceSetup)analysisPreference.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
		set {
			mutex.WaitOne();
			try   { analysisPreference = (AnalysisPreferenceSetup)value.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
	}
	public void SetAnalysisPreference(IAnalysisPreferenceSetup value)
	{
		mutex.WaitOne();
		try   { analysisPreference.SetValue(value as AnalysisPreferenceSetup); }
		finally { mutex.ReleaseMutex(); }
	}

	/// <summary>
	/// Has no XmlElement attribute, so XmlSerializer writes it under its default element name.
	/// </summary>
	public DisplayPreferenceSetup DisplayPreference
	{
		get {
			mutex.WaitOne();
			try   { return (DisplayPreferenceSetup)displayPreference.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
		set {
			mutex.WaitOne();
			try   { displayPreference = (DisplayPreferenceSetup)value.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
	}
	/// <summary>
	/// Copies values in place under the mutex, through an 'as' cast like the other Set* methods.
	/// </summary>
	public void SetDisplayPreference(IDisplayPreferenceSetup value)
	{
		mutex.WaitOne();
		try   { displayPreference.SetValue(value as DisplayPreferenceSetup); }
		finally { mutex.ReleaseMutex(); }
	}

	[XmlElement(ElementName = "AnalysisPreferenceSuite.ListPreference")]
	public ListPreferenceSetup ListPreference
	{
		get {
			mutex.WaitOne();
			try   { return (ListPreferenceSetup)listPreference.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
		set {
			mutex.WaitOne();
			try   { listPreference = (ListPreferenceSetup)value.Clone(); }
			finally { mutex.ReleaseMutex(); }
		}
	}
	public void SetListPreference(IListPreferenceSetup value)
	{
		mutex.WaitOne();
		try   { listPreference.SetValues(value as ListPreferenceSetup); }
		finally { mutex.ReleaseMutex(); }
	}
}


}
