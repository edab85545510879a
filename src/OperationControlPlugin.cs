/*
 * Plugin whose only setting is the Nop flag, shown in its line string as "Data Display: OFF" when
 * true and "ON" when false. Run and Abort do nothing, and the external pool callback is not
 * stored. Export packs the flag into a GenericSetup named after the plugin and wraps it in
 * PluginData; Import takes such data, checks that it holds a GenericSetup and reads the flag back,
 * keeping the current value when the parameter is missing.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Runtime.InteropServices;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Scripting;
using Agilent.B1500.Transport;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Scripting.Program;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Concrete IPlaneDataOperationControlPlugin implementation.
    /// </summary>
    [FunctionModuleAttribute(typeof(AnalysisCodeModule), typeof(AnalysisDataModule), typeof(PrivateProfile), ModificationControl = false)]
    [XmlRootAttribute("OperationControlPlugin", Namespace="Agilent.B1500.Analysis.Methods")]
    [GuidAttribute("37E784A1-B8A1-4414-8402-F5CD22D713A7")]
    public class OperationControlPlugin : FunctionModule, IOperationControlPlugin, IPluginExecutable
    {
        #region Fields
        /// <summary>
        /// True means data display is off.
        /// </summary>
        private bool nop;
        #endregion

        #region Constructors
        /// <summary>
        /// A new plugin starts with Nop true, so its line string reads "Data Display: OFF".
        /// </summary>
        public OperationControlPlugin() : this (true) { }
        
        public OperationControlPlugin(bool nop)
        {
            this.nop = nop;   
        }

        /// <summary>
        /// Used by Clone; only the flag is copied.
        /// </summary>
        protected OperationControlPlugin (OperationControlPlugin x)
        {
            this.nop = x.nop;
        }
        #endregion

        #region Persistant
        static private readonly Image icon;
        /// <summary>
        /// Loads the bitmap once per process from the assembly resource named
        /// OperationControlPlugin.bmp, looked up under this type's namespace; a missing resource
        /// makes the type fail to initialize.
        /// </summary>
        static OperationControlPlugin()
        {
            icon = new Bitmap(typeof(OperationControlPlugin),
                "OperationControlPlugin.bmp");
        }

        /// <summary>
        /// The same Image instance is returned to every caller, including the provider's Icon.
        /// </summary>
        public static Image Icon
        {
            get
            {
                return OperationControlPlugin.icon;
            }
        }
        #endregion

        #region Public Methods
        public bool Nop
        {
            get { return nop; }
            set { nop = value; }
        }
        #endregion

        #region ICloneable Members
        public Object Clone()
        {
            return new OperationControlPlugin(this);
        }
        #endregion

        #region IPlugin Members
        public string GetLineString()
        {
            // For example, Nop false gives "Data Display: ON".
            return "Data Display: "+ (nop ? "OFF" : "ON");
        }

        public void Run (IdentifiableScriptObjectPool pool) {}
        #endregion

        #region IPluginExecutable Members
        public void Abort() {}

        public void SetGetExternalScriptObjectPoolCallBack(
            GetExternalScriptObjectPoolCallBack callback) {}
        #endregion

        #region Transport Control
        /// <summary>
        /// Null envelope throws ArgumentNullException; data that is not a GenericSetup throws
        /// ArgumentException before any state changes.
        /// </summary>
        public void Import(PluginData envelope)
        {
            if(envelope==null)
            {
                throw new ArgumentNullException();
            }
            
            GenericSetup setup= envelope.GetData() as GenericSetup;
            if(setup==null)
            {
                throw new ArgumentException("Package is not for OperationControlPlugin.");
            }
            
            Unpack(setup.CreateParameterPack());
        }
        
        /// <summary>
        /// The setup and the PluginData are both named with the plugin name, and Nop is written at
        /// index 0.
        /// </summary>
        public PluginData Export()
        {
            GenericSetup setup=new GenericSetup(
                OperationControlTransportTraits.Plugin.Name);

            Pack(setup.CreateParameterPack());

            return new PluginData(OperationControlTransportTraits.Plugin.Name, setup);
        }

        protected override void OnSave()
        {
            // The SelfUpdate property is set before the base save runs.
            SetProperty(ModuleProperties.SelfUpdate);
            base.OnSave();
        }
        #endregion

        #region Service Methods
        private void Pack(IParameterPack package)
        {
            package.AddParameter(OperationControlTransportTraits.Setup.Nop, 0, nop);
        }

        /// <summary>
        /// The local is seeded with the current flag, so a GetValue that leaves it untouched keeps
        /// Nop unchanged.
        /// </summary>
        private void Unpack(IParameterPack package)
        {
            Parameter p= package.Parameters[OperationControlTransportTraits.Setup.Nop];
            if(p!=null)
            {
                bool v= nop;
                p.GetValue(ref v);
                nop = v;
            }
        }

        #endregion

   }
}
