/*
 * Tests how AnalysisSuiteSelector picks suites from an AnalysisSuiteSet. In static mode every name
 * maps to one unnamed suite; in dynamic mode each name, prefixed by the selector's name space,
 * gets its own suite, created on first use and kept in the set. Further tests cover child
 * selectors, the set's unique output keys, waiting while a suite operates, and storing the
 * selection mode as a module file.
 */
using System;
using System.IO;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Library;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class SuiteSelectionTests
	{
		[Fact]
		public void StaticModeUsesOneSuiteAndDynamicModeOneSuiteAName()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuiteSet suites = new AnalysisSuiteSet();
			AnalysisSuiteSelector selector = new AnalysisSuiteSelector("Lib.", suites);

			// Before Mode is changed, IdVg and IdVd select the same suite, and its output key is
			// empty.
			AnalysisSuite unnamed = selector.Select("IdVg");
			Assert.Same(unnamed, selector.Select("IdVd"));
			Assert.Equal(string.Empty, unnamed.OutputKey);

			selector.Mode = AnalysisSuiteSelectionMode.Dynamic;
			AnalysisSuite idvg = selector.Select("IdVg");
			Assert.Equal("Lib.IdVg", idvg.OutputKey);
			Assert.Same(idvg, selector.Selected);
			Assert.Same(idvg, selector.Select("IdVg"));
			Assert.NotSame(idvg, selector.Select("IdVd"));
			// The set holds three suites: the unnamed one from static mode plus Lib.IdVg and
			// Lib.IdVd.
			Assert.Equal(3, suites.Count);
			Assert.Same(idvg, suites["Lib.IdVg"]);
		}

		[Fact]
		public void ChildScopeAddsItsNameSpaceAndHandsItsSelectionBack()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuiteSet suites = new AnalysisSuiteSet();
			AnalysisSuiteSelector selector = new AnalysisSuiteSelector("Lib.", suites);
			selector.Mode = AnalysisSuiteSelectionMode.Dynamic;
			AnalysisSuite outer = selector.Select("Main");

			// AddChild keeps the outer selection until the child selects something. The child's
			// name space is appended to the parent's, which gives Lib.Sub.Step, and that selection
			// stays after RemoveChild.
			selector.AddChild();
			Assert.Same(outer, selector.Selected);
			selector.Child.NameSpace = "Sub.";
			AnalysisSuite inner = selector.Child.Select("Step");

			Assert.Equal("Lib.Sub.Step", inner.OutputKey);
			Assert.Same(inner, selector.Selected);
			selector.RemoveChild();
			Assert.Null(selector.Child);
			Assert.Same(inner, selector.Selected);
		}

		[Fact]
		public void NothingSelectedGivesTheUnnamedSuite()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuiteSet suites = new AnalysisSuiteSet();
			AnalysisSuiteSelector selector = new AnalysisSuiteSelector(suites);
			selector.Mode = AnalysisSuiteSelectionMode.Dynamic;

			// Reading Selected before any Select creates the unnamed suite, adds it under the
			// empty key, and returns that same suite on later reads.
			AnalysisSuite selected = selector.Selected;

			Assert.Equal(string.Empty, selected.OutputKey);
			Assert.True(suites.Contains(string.Empty));
			Assert.Same(selected, selector.Selected);
		}

		[Fact]
		public void SuiteSetKeepsOutputKeysUnique()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuite first = AnalysisSuiteManager.CreateAnalysisSuite("A");
			AnalysisSuiteSet suites = new AnalysisSuiteSet(first);
			suites.Add(AnalysisSuiteManager.CreateAnalysisSuite("B"));

			// Adding the same suite again, or another suite with an existing key, throws
			// ArgumentException and leaves the count at 2. The set is indexed both by position and
			// by key, and an unknown key throws ArgumentOutOfRangeException.
			Assert.Throws<ArgumentException>(() => suites.Add(first));
			Assert.Throws<ArgumentException>(() => suites.Add(AnalysisSuiteManager.CreateAnalysisSuite("B")));
			Assert.Equal(2, suites.Count);
			Assert.Equal("B", suites[1].OutputKey);
			Assert.Same(first, suites["A"]);
			Assert.False(suites.Contains("C"));
			Assert.Throws<ArgumentOutOfRangeException>(() => suites["C"]);
		}

		[Fact]
		public void WaitForOperationFailsWhileASuiteOperates()
		{
			TestProfile.UseTemporaryFolder();
			AnalysisSuiteSet suites = new AnalysisSuiteSet();
			AnalysisSuiteSelector selector = new AnalysisSuiteSelector("", suites);
			selector.Mode = AnalysisSuiteSelectionMode.Dynamic;
			selector.Select("A");
			AnalysisSuite busy = selector.Select("B");
			busy.Operating = true;

			// While suite B has Operating set, WaitForOperation returns false after its timeout;
			// once the flag is cleared it returns true.
			Assert.False(selector.WaitForOperation(TimeSpan.FromMilliseconds(10)));
			busy.Operating = false;
			Assert.True(selector.WaitForOperation(TimeSpan.FromMilliseconds(10)));
		}

		[Fact]
		public void SelectionModeIsStoredAsAModule()
		{
			// The control is stored as an XML file named after its full type name, and
			// CreateDefaultModuleInstance reads it back with Dynamic mode and DynamicAllocation
			// both set.
			string file = Path.Combine(TestProfile.UseTemporaryFolder(), typeof(AnalysisSuiteControl).FullName + ".xml");
			try
			{
				AnalysisSuiteControl control = new AnalysisSuiteControl();
				((IAnalysisSuiteControl)control).DynamicAllocation = true;
				control.Save();

				AnalysisSuiteControl stored = (AnalysisSuiteControl)FunctionModule.CreateDefaultModuleInstance(typeof(AnalysisSuiteControl));

				Assert.Equal(AnalysisSuiteSelectionMode.Dynamic, stored.SelectionMode);
				Assert.True(((IAnalysisSuiteControl)stored).DynamicAllocation);
			}
			finally
			{
				// Deleting the file keeps the stored dynamic mode from reaching other tests.
				File.Delete(file);
			}
		}
	}
}
