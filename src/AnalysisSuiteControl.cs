/*
 * A function module, tied by its attributes to code, data and profile modules, that records
 * whether analysis suites are selected statically or dynamically. The mode starts as Static and
 * can be set in two ways: directly as the enum through SelectionMode, or as a bool through the
 * interface's DynamicAllocation, where true maps to Dynamic and false to Static.
 */
using System;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
    [Guid("4DB1DDA4-2BDF-4eda-B4F9-FA95C16D1431")]
    [XmlRoot("AnalysisSuiteControl", Namespace = "Agilent.B1500.Analysis.Methods")]
    [FunctionModule(typeof(AnalysisCodeModule), typeof(AnalysisDataModule), typeof(PrivateProfile), ModificationControl = false)]
    public class AnalysisSuiteControl : FunctionModule, ServiceInterface.IAnalysisSuiteControl
    {
        private AnalysisSuiteSelectionMode selectionMode;

        public AnalysisSuiteControl() : base()
        {
            selectionMode = AnalysisSuiteSelectionMode.Static;
        }

        [XmlIgnore] bool ServiceInterface.IAnalysisSuiteControl.DynamicAllocation
        {
            get
            {
                // Any mode other than Dynamic reads as false here.
                return this.selectionMode == AnalysisSuiteSelectionMode.Dynamic;
            }
            set
            {
                this.selectionMode = value ? AnalysisSuiteSelectionMode.Dynamic : AnalysisSuiteSelectionMode.Static;
            }
        }

        public AnalysisSuiteSelectionMode SelectionMode
        {
            get
            {
                return this.selectionMode;
            }
            set
            {
                this.selectionMode = value;
            }
        }
    }
}
