using System;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// This class is a helper class of AnalysisSuiteSelector of MethodScript. And it accumulates analysis objects named by name spaces.
    /// </summary>
    public class AnalysisSuiteSelector
    {
        private AnalysisSuiteSelector parent;
        private AnalysisSuiteSelector child;
        private AnalysisSuiteSelectionMode mode;
        private string nameSpace;
        private AnalysisSuite selected;
        private AnalysisSuiteSet suites;

        /// <summary>
        /// Creates an instance of a AnalysisSuiteSelector class with specified AnalysisSuiteSet reference.
        /// </summary>
        public AnalysisSuiteSelector(AnalysisSuiteSet suites) : this(String.Empty, suites)
        {
        }

        /// <summary>
        /// Creates an instance of a AnalysisSuiteSelector class with specified namespace string, and AnalysisSuiteSet reference.
        /// </summary>
        public AnalysisSuiteSelector(string nameSpace, AnalysisSuiteSet suites) : this(null, AnalysisSuiteSelectionMode.Static, nameSpace, null, suites)
        {
        }

        /// <summary>
        /// suites is required and is shared with any child; a null parent marks the root selector.
        /// </summary>
        protected AnalysisSuiteSelector(AnalysisSuiteSelector parent, AnalysisSuiteSelectionMode mode, string nameSpace, AnalysisSuite selected, AnalysisSuiteSet suites)
        {
            Throw.ForNull(suites);

            this.parent   = parent;
            this.child    = null;
            this.mode     = mode;
            this.nameSpace= nameSpace;
            this.selected = selected;
            this.suites   = suites;
        }

        /// <summary>
        /// Gets or sets AnalysisSuiteSelectionMode value.
        /// </summary>
        public AnalysisSuiteSelectionMode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }

        /// <summary>
        /// Gets or sets a namespace string.
        /// </summary>
        public string NameSpace
        {
            get
            {
                return this.nameSpace;
            }
            set
            {
                this.nameSpace = value;
            }
        }

        /// <summary>
        /// Gets selected AnalysisSuite object.
        /// </summary>
        public AnalysisSuite Selected
        {
            get
            {
                return GetSelected();
            }
        }

        /// <summary>
        /// Gets child AnalysisSuiteSelector object.
        /// </summary>
        public AnalysisSuiteSelector Child
        {
            get
            {
                return child;
            }
        }

        /// <summary>
        /// Searches an AnalysisSuite object with specified simple name, and selects that object, then returns it.
        /// </summary>
        public AnalysisSuite Select(string simpleName)
        {
            // The returned suite stays selected until the next Select, so Selected returns it too.
            this.selected = GetAnalysis(simpleName);
            return this.selected;
        }

        /// <summary>
        /// Waits until all subscribed AnalysisSuite objects done for timeout.
        /// </summary>
        public bool WaitForOperation(TimeSpan timeout)
        {
            // Stops at the first suite that times out, and each suite gets the full timeout, so
            // the total wait can reach Count × timeout. An empty set returns true.
            for (int i = 0; i < this.suites.Count; i++)
            {
                if (!this.suites[i].WaitForOperation(timeout))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a child selector.
        /// </summary>
        public void AddChild()
        {
            AddChildSelector();
        }

        /// <summary>
        /// Removes a child selector.
        /// </summary>
        public void RemoveChild()
        {
            // Without a child this does nothing.
            if (child != null)
            {
                // The child's selection moves up to this selector, so Selected keeps returning the
                // same suite after removal.
                this.selected = child.selected;
                this.child = null;
            }
        }

        private AnalysisSuite GetSelected()
        {
            // While a child exists it decides the selection, down to the deepest child.
            AnalysisSuite suite = (child == null) ? selected : child.GetSelected();
            if (suite == null)
            {
                // With nothing selected, this falls back to the empty-name suite.
                return GetEmptyNameAnalysis();
            }
            else
            {
                return suite;
            }
        }

        private AnalysisSuite GetAnalysis(string simpleName)
        {
            // Static mode ignores simpleName, so every Select returns the one empty-name suite.
            if (this.mode == AnalysisSuiteSelectionMode.Static)
            {
                return GetEmptyNameAnalysis();
            }
            else
            {
                // Parts are joined with no separator: namespace "X" plus simpleName "Y" looks up
                // "XY".
                return GetFullQualifiedNameAnalysis(GetNameSpace() + simpleName);
            }
        }

        // If it doesn't exist the AnalysisSuite object with empty name, then so creates and returns, then adds into the collection for subscriber analysis.
        private AnalysisSuite GetEmptyNameAnalysis()
        {
            // Checked first because Add throws ArgumentException for a key already in the set.
            if (this.suites.Contains(String.Empty))
            {
                return this.suites[String.Empty];
            }
            AnalysisSuite temporary = AnalysisSuiteManager.CreateAnalysisSuite();
                // Added to the shared set so WaitForOperation also waits on it.
                this.suites.Add(temporary);
            return temporary;
        }

        // If it doesn't exist the AnalysisSuite object with fullQualifiedName, then so creates  and returns it, and adds into the collection for subscriber analysis.
        private AnalysisSuite GetFullQualifiedNameAnalysis(string fullQualifiedName)
        {
            if (this.suites.Contains(fullQualifiedName))
            {
                return this.suites[fullQualifiedName];
            }
            AnalysisSuite temporary = AnalysisSuiteManager.CreateAnalysisSuite(fullQualifiedName);
                this.suites.Add(temporary);
            return temporary;
        }

        private string GetNameSpace()
        {
            if (this.parent == null)
            {
                return this.nameSpace;
            }
            // The prefix is built from the root down, so the root's namespace comes first.
            return this.parent.GetNameSpace() + this.nameSpace;
        }

		private void AddChildSelector()
		{
            // Replaces any existing child. The child copies this mode and selection once and
            // starts with an empty namespace, so its names match this selector's until its
            // NameSpace is set.
            this.child = new AnalysisSuiteSelector(this, this.mode, String.Empty, this.selected, this.suites);
		}
    }
}
