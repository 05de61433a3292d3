using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace Gdow2
{
	public partial class panel : System.Windows.Window
	{
		// Set by MainWindow.check() before Show(): rows as parse_infos makes them (0 title,
		// 1 summary, 6 author name), the number of new mails and the unread count.
		public string[,] Panelsdatas;
		public string count;
		public string fullcount;

		public panel()
		{
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			for (var i = 0; i < this.Panelsdatas.GetLength(0); i++)
				this.textBlock1.Text += this.Panelsdatas[i, 6] + ": " + this.Panelsdatas[i, 0] + "\n" + this.Panelsdatas[i, 1] + "\n\n";
			this.textBlock2.Text = this.count + " new, " + this.fullcount + " unread";
		}

		public void button1_Click(object sender, RoutedEventArgs e)
		{
			for (var i = 0; i < this.Height; i++)
			{
				MainWindow.DoEvents(); Thread.Sleep(2);
				this.Top = SystemParameters.WorkArea.BottomRight.Y - this.Height + i;
			}
			Close();
		}

		// Waits while the dispatcher goes on rendering and handling input.
		public void WPFSleep(int seconds)
		{
			var until = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < until)
			{
				MainWindow.DoEvents();
				Thread.Sleep(10);
			}
		}

		// check() sets the sliders before Show(): only a move of the person's applies and stores the look.
		private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (!this.IsLoaded)
				return;
			this.Background = new SolidColorBrush(Color.FromRgb((byte)slider1.Value, (byte)slider2.Value, (byte)slider3.Value));
			this.Opacity = slider4.Value / 100;
			this.Foreground = new SolidColorBrush(Color.FromRgb((byte)slider5.Value, (byte)slider6.Value, (byte)slider7.Value));
			this.textBlock1.FontSize = slider8.Value;
			this.Width = SystemParameters.WorkArea.Width * slider9.Value / 4;
			this.Height = this.Width / 2.1;
			this.Left = SystemParameters.WorkArea.BottomRight.X - this.Width;
			this.Top = SystemParameters.WorkArea.BottomRight.Y - this.Height;

			// One file write for the whole look: MainWindow.store would persist each value.
			var config = ((Gdow2.MainWindow)Application.Current.MainWindow).config;
			config.Write("BGR", slider1.Value.ToString());
			config.Write("BGG", slider2.Value.ToString());
			config.Write("BGB", slider3.Value.ToString());
			config.Write("Opacity", this.Opacity.ToString());
			config.Write("FGR", slider5.Value.ToString());
			config.Write("FGG", slider6.Value.ToString());
			config.Write("FGB", slider7.Value.ToString());
			config.Write("Font", this.textBlock1.FontFamily.Source);
			config.Write("FontSize", slider8.Value.ToString());
			config.Write("Zoom", slider9.Value.ToString());
			config.Persist();
		}
	}
}
