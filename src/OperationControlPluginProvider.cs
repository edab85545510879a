/*
 * Describes and creates the data display control plugin: Name and Keyword both return the plugin
 * name constant, Icon wraps the plugin's shared image, IsPluginProvider accepts only
 * OperationControlPlugin instances (or subclasses), and CreatePlugin returns a new plugin with Nop
 * true.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Concrete IPlaneDataOperationControlPluginProvider implementation.
    /// </summary>
    [FunctionModuleAttribute(typeof(AnalysisCodeModule), typeof(AnalysisDataModule), typeof(PrivateProfile), ModificationControl = false)]
    [XmlRootAttribute("OperationControlPluginProvider", Namespace="Agilent.B1500.Analysis.Methods")]
    [GuidAttribute("89B3B61D-0AE8-49e7-9A57-C6888EEE9611")]
    public class OperationControlPluginProvider : FunctionModule, IPluginProvider
    {
        #region Constructors
        public OperationControlPluginProvider()
        {            
        }
        #endregion

        #region IPluginProvider Members
        public string Name
        {
            get { return OperationControlTransportTraits.Plugin.Name; }
        }

        public string Keyword
        {
            get { return OperationControlTransportTraits.Plugin.Name; }
        }

        public RasterImageBearer Icon
        {
            // A new bearer is built on each call, each wrapping the same static Image.
            get { return new RasterImageBearer (OperationControlPlugin.Icon); }
        }

        public bool IsPluginProvider( IPlugin plugin)
        {
            // The as-cast makes this false for null and for any other plugin type, and true for
            // subclasses.
            return plugin as OperationControlPlugin != null;
        }

        public IPlugin CreatePlugin()
        {
            return new OperationControlPlugin();
        }
        #endregion
    }
}
