using System;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Shell;


namespace Gdow2
{
	public partial class App : System.Windows.Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			// Only the first argument is read; none or an unknown one starts the app normally.
			if (e.Args.Count() > 0)
			{
				switch (e.Args[0])
				{
					case "Gmail":
						Process.Start("http://mail.google.com/mail/#inbox");
						Shutdown();
						break;
					case "New":
						Process.Start("http://mail.google.com/mail/#compose");
						Shutdown();
						break;
					case "Exit":
						foreach (var process in Process.GetProcessesByName("Gdow2"))
						{
							process.CloseMainWindow();
						}
						Shutdown();
						break;
					default:
						break;
				}
			}



			// Shutdown does not return early, so runs started from a task still register this
			// list.
			var jumpList = new JumpList();

			// Each task relaunches this executable with an argument matched by the switch above.
			var gmail = new JumpTask
			{
				Title = "Gmail",
				Arguments = "Gmail",
				Description = "Open Gmail",
				ApplicationPath = Assembly.GetEntryAssembly().Location
			};
			jumpList.JumpItems.Add(gmail);

			var newMail = new JumpTask
			{
				Title = "New Mail",
				Arguments = "New",
				Description = "Start a New Mail",
				ApplicationPath = Assembly.GetEntryAssembly().Location
			};
			jumpList.JumpItems.Add(newMail);

			var exit = new JumpTask
			{
				Title = "Exit",
				Arguments = "Exit",
				Description = "Exit",
				ApplicationPath = Assembly.GetEntryAssembly().Location
			};
			jumpList.JumpItems.Add(exit);

			// Only the three tasks are shown.
			jumpList.ShowFrequentCategory = false;
			jumpList.ShowRecentCategory = false;

			JumpList.SetJumpList(Application.Current, jumpList);


		}
	}
}
