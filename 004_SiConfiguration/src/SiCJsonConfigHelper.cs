using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SiConfiguration
{
	/// <summary>
	/// Reads and writes the JSON configuration files.
	/// </summary>
	public class SiCJsonConfigHelper
	{
		private static SiCJsonConfigHelper instance;

		public static SiCJsonConfigHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SiCJsonConfigHelper();
				}
				return instance;
			}
		}

		/// <summary>
		/// The folder of the configuration. Each version keeps its files in a subfolder named
		/// after the version without its last number.
		/// </summary>
		public string ConfigurationFilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SiConfiguration");

		/// <summary>
		/// A missing file reads as an empty configuration.
		/// </summary>
		public JObject Read(string filePath)
		{
			return File.Exists(filePath) ? JObject.Parse(File.ReadAllText(filePath)) : new JObject();
		}

		/// <summary>
		/// Writes the whole file, creating its folder first.
		/// </summary>
		public void Write(string filePath, JObject configuration)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			File.WriteAllText(filePath, configuration.ToString(Formatting.Indented));
		}
	}
}
