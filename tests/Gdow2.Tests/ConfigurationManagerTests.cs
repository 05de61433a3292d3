using System;
using System.IO;
using Xunit;

namespace Gdow2.Tests
{
	public class ConfigurationManagerTests
	{
		[Fact]
		public void SavedValuesAreReadBackAndClearForgetsThem()
		{
			var name = "Gdow2.Tests." + Guid.NewGuid().ToString("N");
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
			try
			{
				var config = ConfigurationManager.GetConfigurationManager(name);
				config.Write("pass", "qL2+a/b==");
				config.Write("sound", "C:\\Windows\\Media\\notify.wav");
				config.Persist();

				var again = ConfigurationManager.GetConfigurationManager(name);
				Assert.Equal("qL2+a/b==", again.Read("pass"));
				Assert.Equal("C:\\Windows\\Media\\notify.wav", again.Read("sound"));
				Assert.Equal("", again.Read("timing"));

				again.clear();
				var cleared = ConfigurationManager.GetConfigurationManager(name);
				Assert.Equal("", cleared.Read("pass"));
				Assert.Equal("", cleared.Read("sound"));
			}
			finally
			{
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			}
		}
	}
}
