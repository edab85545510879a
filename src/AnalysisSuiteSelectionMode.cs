namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// Values are explicit, so stored numbers keep their meaning if members are reordered.
    /// </summary>
    public enum AnalysisSuiteSelectionMode : int
    {
        Static = 0,     // A fixed selection, to be specified by the app explicitly
        Dynamic = 1     // A dynamic selection, where we match statics, expressions, with contexts to select the best appropriate set
    }

}
