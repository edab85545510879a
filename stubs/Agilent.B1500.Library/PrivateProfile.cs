// Stand-in for the maker's Agilent.B1500.Library assembly: the per-user profile that keeps default module instances.
using System;
using System.IO;
using System.Xml.Serialization;

using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Library
{
	/// <summary>
	/// The private profile: one XML file per module type (named after the type) in the profile folder.
	/// The folder is the environment variable B1500_PROFILE_DIR, by default
	/// &lt;LocalApplicationData&gt;/Agilent/B1500/Profiles.
	/// </summary>
	public class PrivateProfile
	{
		private const string FolderVariable = "B1500_PROFILE_DIR";

		internal static string Folder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable(FolderVariable);
				if (string.IsNullOrEmpty(folder))
				{
					folder = Path.Combine(Path.Combine(Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Agilent"), "B1500"), "Profiles");
				}
				return folder;
			}
		}

		internal static void Write(FunctionModule module)
		{
			string folder = Folder;
			Directory.CreateDirectory(folder);
			XmlSerializer serializer = new XmlSerializer(module.GetType());
			using (StreamWriter writer = new StreamWriter(GetPath(folder, module.GetType())))
			{
				serializer.Serialize(writer, module);
			}
		}

		internal static object Read(Type moduleType)
		{
			string path = GetPath(Folder, moduleType);
			if (!File.Exists(path))
			{
				throw new ModuleNotFoundException(moduleType.FullName);
			}
			XmlSerializer serializer = new XmlSerializer(moduleType);
			using (StreamReader reader = new StreamReader(path))
			{
				return serializer.Deserialize(reader);
			}
		}

		private static string GetPath(string folder, Type moduleType)
		{
			return Path.Combine(folder, moduleType.FullName + ".xml");
		}
	}
}
