/*
 * Tests the Data Display Control program plugin. Its Nop flag selects the OFF or ON line text and
 * survives Export/Import and Clone, and Import needs a non-null package that carries a generic
 * setup.
 */
using System;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Transport;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class OperationControlPluginTests
	{
		[Fact]
		public void ProviderPluginIsNopUntilSwitchedAndKeepsItThroughExportAndClone()
		{
			OperationControlPluginProvider provider = new OperationControlPluginProvider();
			OperationControlPlugin plugin = (OperationControlPlugin)provider.CreatePlugin();
			// The provider recognises the plugin it created.
			Assert.True(provider.IsPluginProvider(plugin));
			Assert.True(plugin.Nop);
			Assert.Equal("Data Display: OFF", plugin.GetLineString());
			plugin.Nop = false;
			Assert.Equal("Data Display: ON", plugin.GetLineString());

			OperationControlPlugin imported = (OperationControlPlugin)provider.CreatePlugin();
			imported.Import(plugin.Export());
			Assert.False(imported.Nop);
			OperationControlPlugin clone = (OperationControlPlugin)plugin.Clone();
			Assert.False(clone.Nop);
		}

		[Fact]
		public void ImportRejectsAMissingOrForeignPackage()
		{
			OperationControlPlugin plugin = new OperationControlPlugin(false);
			Assert.Throws<ArgumentNullException>(() => plugin.Import(null));
			// A package whose payload is a plain string, not a setup, is refused.
			Assert.Throws<ArgumentException>(() => plugin.Import(new PluginData("Data Display Control", "Nop")));
			// An empty generic setup is accepted, and the test expects Nop to stay false.
			plugin.Import(new PluginData("Data Display Control", new GenericSetup("Data Display Control")));
			Assert.False(plugin.Nop);
		}
	}
}
