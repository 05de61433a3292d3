using System;
using System.Collections.Generic;
using System.IO;

namespace Gdow2
{
	// The saved settings of one application, one "name=value" line each in
	// <ApplicationData>\<application name>\settings.txt.
	public class ConfigurationManager
	{
		private string path;
		private Dictionary<string, string> values = new Dictionary<string, string>();

		public static ConfigurationManager GetConfigurationManager(string name)
		{
			var config = new ConfigurationManager();
			config.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name, "settings.txt");
			if (File.Exists(config.path))
			{
				foreach (var line in File.ReadAllLines(config.path))
				{
					var i = line.IndexOf('=');
					if (i > 0)
						config.values[line.Substring(0, i)] = line.Substring(i + 1);
				}
			}
			return config;
		}

		public string Read(string name)
		{
			string content;
			if (this.values.TryGetValue(name, out content))
				return content;
			return "";
		}

		public void Write(string name, string content)
		{
			this.values[name] = content;
		}

		public void Persist()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(this.path));
			var lines = new List<string>();
			foreach (var pair in this.values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(this.path, lines);
		}

		public void clear()
		{
			this.values.Clear();
			Persist();
		}
	}
}
