using System.Windows;

namespace Gdow2
{

	public partial class SerialWin : System.Windows.Window
	{
		public SerialWin()
		{
			InitializeComponent();
		}

		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// Throws unless the main window is a MainWindow.
			var win = (Gdow2.MainWindow)Application.Current.MainWindow;
			label2.Content = win.GetProcessorID();
		}

		private void button2_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}

		private void button1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Clipboard.SetData(System.Windows.DataFormats.Text, label2.Content);
		}

		private void button3_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			var win = (Gdow2.MainWindow)Application.Current.MainWindow;
			// The expected serial is derived from this machine's processor ID, so a serial only
			// matches on the machine whose ID was shown.
			if (textBox1.Text == Serial.MakePassword(win.GetProcessorID(), "311"))
			{
				MessageBox.Show("Serial OK !");
				win.store("Serial",textBox1.Text);
				win.advanced = true;
				win.button4.IsEnabled = false;
				Close();
			}
			else
			{
				MessageBox.Show("Wrong Serial !");
				Close();
			}

		}
	}
}
