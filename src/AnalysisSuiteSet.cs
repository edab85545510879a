/*
 * Keeps analysis suites in insertion order and looks them up by OutputKey, using a linear scan
 * with string Equals. Add rejects a suite already present or one whose key is in use, so each key
 * belongs to at most one entry.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Analysis.Methods
{
    public class AnalysisSuiteSet
    {
        private ArrayList suites;

        public AnalysisSuiteSet()
        {
            this.suites = new ArrayList();
        }

        public AnalysisSuiteSet(AnalysisSuite suite)
        {
            Throw.ForNull(suite);

            this.suites = new ArrayList();
            suites.Add(suite);
        }

        public AnalysisSuite this[int index]
        {
            get
            {
                return (AnalysisSuite)suites[index];
            }
        }

        /// <summary>
        /// For an unknown key, IndexOf returns -1 and the ArrayList indexer throws
        /// ArgumentOutOfRangeException, so call Contains first.
        /// </summary>
        public AnalysisSuite this[string fullQualifiedName]
        {
            get
            {
                return (AnalysisSuite)suites[IndexOf(fullQualifiedName)];
            }
        }

        public int Count
        {
            get
            {
                return suites.Count;
            }
        }

        /// <summary>
        /// Returns the new entry's index. For example, with suites keyed "" and "a.b" already
        /// present, adding another suite keyed "a.b" throws ArgumentException.
        /// </summary>
        public int Add(AnalysisSuite suite)
        {
            AssertUniqueness(suite);

            return suites.Add(suite);
        }

        public bool Contains(string fullQualifiedName)
        {
            return (IndexOf(fullQualifiedName) != -1) ? true : false;
        }

        private void AssertUniqueness(AnalysisSuite target)
        {
            if (this.suites.Contains(target) || (IndexOf(target.OutputKey) >= 0))
            {
                throw new ArgumentException();
            }
        }

        private int IndexOf(string fullQualifiedName)
        {
            for (int i = 0; i < suites.Count; i++)
            {   
                if (((AnalysisSuite)suites[i]).OutputKey.Equals(fullQualifiedName))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
