/*
 * Holds the string names used for this plugin and for its Nop parameter in the packed transport
 * data.
 */
namespace Agilent.B1500.Analysis.Methods
{
    public class OperationControlTransportTraits
    {
        public const string ScopeDelimiter= ".";
        #region Nested Types
        public class Plugin
        {
            /// <summary>
            /// Used as the provider's Name and Keyword and as the Export envelope and setup name.
            /// </summary>
            public const string Name= "Data Display Control";  
        }

        public class Setup
        {
            public const string Nop= "Nop";
        }

        #endregion
    }
}
