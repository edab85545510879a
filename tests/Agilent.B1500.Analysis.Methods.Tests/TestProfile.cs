using System;
using System.IO;
using Xunit;

// The suite manager and the module profile are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.B1500.Analysis.Methods.Tests
{
	/// <summary>
	/// Points the module profile folder at a fresh temporary folder, once for the test run.
	/// </summary>
	internal static class TestProfile
	{
		private static string folder;

		internal static string UseTemporaryFolder()
		{
			// The folder is made only once, so every test in the run shares the same stored
			// modules.
			if (folder == null)
			{
				// A new name per run keeps modules saved by earlier runs out.
				folder = Path.Combine(Path.GetTempPath(), "b1500-profile-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				Environment.SetEnvironmentVariable("B1500_PROFILE_DIR", folder);
			}
			return folder;
		}
	}
}
