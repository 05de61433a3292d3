/*
 * Polls the Gmail Atom inbox feed on a timer, turns the feed into string matrices and announces
 * entries not seen before with an optional sound and a panel that slides up from the bottom-right
 * of the work area. check drives each cycle: inbox_infos fetches the feed, parse_infos builds
 * rows, and compare against the notified field keeps only unseen rows, which are then appended to
 * notified. The constructor loads the settings, and store writes them back whenever a control
 * changes. When advanced is set, a one-shot timer runs connect, a cookie sign-in that follows
 * redirects by hand through requeter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Media;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Shell;
using System.Xml;


namespace Gdow2
{
    public partial class MainWindow : Window
	{

        private void appShortcutToStartup(string linkName)
        {
            var appDataDir
                = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            using (StreamWriter writer
                = new StreamWriter(appDataDir + "\\" + linkName + ".url"))
            {
                string app = System.Reflection.Assembly.GetExecutingAssembly().Location;
                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine("URL=file:///" + app);
                writer.WriteLine("IconIndex=0");
                // IconFile gets the assembly path with backslashes turned into forward slashes,
                // while URL keeps it as returned.
                string icon = app.Replace('\\', '/');
                writer.WriteLine("IconFile=" + icon);
                writer.Flush();
            }
        }

        private void deleteShortcutFromStartup(string linkName)
        {
            var appDataDir
                = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            System.IO.File.Delete(appDataDir + "\\" + linkName + ".url");
        }

        /// <summary>
        /// Returns a copy of array1 without row 0, with the column count unchanged; for example, a
        /// 3x15 input gives a 2x15 result holding former rows 1 and 2. check uses this to drop the
        /// feed-level row and keep only entry rows.
        /// </summary>
        private string[,] remove1stline(string[,] array1)
        {
            string[,] newmatrix = new string[array1.GetLength(0) - 1, array1.GetLength(1)];
            // The loop runs over every source row, so on the last pass i + 1 is past the end; the
            // catch absorbs those out-of-range reads.
            for (var i = 0; i < array1.GetLength(0); i++)
            {
                var j = 0;
                while (j < array1.GetLength(1))
                {
                    try
                    { newmatrix[i, j] = array1[i + 1, j]; }
                    catch { }
                    j++;
                }
            }
            return newmatrix;
        }

        /// <summary>
        /// Returns the rows of array1 whose column 5 value does not appear in column 5 of any
        /// array2 row, kept in their original order. For example, array1 ids {a, b, c} against
        /// array2 ids {b} gives rows a and c. ArrayList.IndexOf compares strings by value, so equal
        /// ids match even when they are separate string instances.
        /// </summary>
        private string[,] compare(string[,] array1, string[,] array2)
        {
            ArrayList knownIds = new ArrayList();
            for (var j = 0; j < array2.GetLength(0); j++)
                knownIds.Add(array2[j, 5]);
            ArrayList indexes = new ArrayList();

            for (var i = 0; i < array1.GetLength(0); i++)
            {
                if (knownIds.IndexOf(array1[i, 5]) == -1)
                    indexes.Add(i);
            }
            string[,] newmatrix2 = new string[indexes.Count, array1.GetLength(1)];
            for (var i = 0; i < newmatrix2.GetLength(0); i++)
            {
                var j = 0;
                while (j < array1.GetLength(1))
                {
                    try
                    { newmatrix2[i, j] = array1[Convert.ToInt32(indexes[i]), j]; }
                    catch { }
                    j++;
                }
            }
            return newmatrix2;
        }

        /// <summary>
        /// Keeps the leading rows whose column 1 is non-null and stops at the first null. The
        /// counter never goes past length - 1, so a 100-row input gives at most 99 rows. For
        /// example, if rows 0 to 4 have column 1 set and row 5 does not, the result has 5 rows.
        /// </summary>
        private string[,] truncempty(string[,] myarray)
        {
            var i = 0;
            while (myarray[i, 1] != null && i < myarray.GetLength(0) - 1)
                i++;
            string[,] newarray = new string[i, myarray.GetLength(1)];
            for (var j = 0; j < i; j++)
            {
                var k = 0;
                while (k < myarray.GetLength(1))
                {
                    try
                    { newarray[j, k] = myarray[j, k]; }
                    catch { }
                    k++;
                }
            }
            return newarray;
        }

        /// <summary>
        /// Fetches the raw Atom XML of the inbox using HTTP credentials, with an 8000 ms timeout.
        /// Any failure returns null, which parse_infos passes through and check shows as the "E"
        /// overlay icon.
        /// </summary>
        private string inbox_infos(string user, string pass)
        {
            NetworkCredential creds = new NetworkCredential(user, pass);
            WebRequest webRequest = WebRequest.Create("https://mail.google.com/mail/feed/atom");
            webRequest.Timeout = 8000;
            webRequest.Credentials = creds;
            try
            {
                using (WebResponse response = webRequest.GetResponse())
                using (StreamReader responseStream = new StreamReader(response.GetResponseStream()))
                    return responseStream.ReadToEnd();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Flattens the feed into a fixed 100-by-15 matrix. Values found before the first entry
        /// element go into row 0, and each entry start tag moves to a new row with the column
        /// counter reset. Columns are filled in the order matching tags appear, so check reads the
        /// count from row 0, column 1, and compare treats column 5 as an entry's key.
        /// </summary>
        private string[,] parse_infos(string xmlinfos)
        {
            if (xmlinfos == null)
                return null;
            string[,] myarray = new string[100, 15];
            var a_entry = 0;
            var b_values = 0;
            using (XmlReader reader = XmlReader.Create(new StringReader(xmlinfos)))
            {
                while (reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "fullcount":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "entry":
                            // Only the start tag advances the row. Otherwise the matching end tag
                            // would also advance it and leave an empty row.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                a_entry++; b_values = 0;
                            }
                            break;
                        case "title":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "summary":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "link":
                            // Stores the second attribute of the link element, by position rather
                            // than by name.
                            myarray[a_entry, b_values] = reader.GetAttribute(1);
                            b_values++; break;
                        case "modified":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "issued":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "id":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "name":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                        case "email":
                            myarray[a_entry, b_values] = reader.ReadString();
                            b_values++; break;
                    }
                }
            }
            // Trims the unused rows of the fixed buffer, so GetLength(0) becomes 1 + the number of
            // entries.
            myarray = truncempty(myarray);
            return myarray;
        }
		
        /// <summary>
        /// Sends one HTTP request with the shared cookie container and returns the body read as
        /// UTF-8. A POST body is encoded with code page 1252 and has its ContentLength set. As a
        /// side effect, it records any GMAIL_AT cookie in gmail_at and any Location header in
        /// Location_Header; Location_Header is only ever set here, never cleared. With redirect
        /// false, a 3xx reply is returned as is, and connect follows it through that header.
        /// </summary>
        public string requeter(string url, string method, string poststr, CookieContainer cc, bool redirect)
		{
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/x-www-form-urlencoded";
            request.AllowAutoRedirect = redirect;
            request.CookieContainer = cc;
            request.Method = method;
            if (method == "POST")
            {
                byte[] postBytes = Encoding.GetEncoding(1252).GetBytes(poststr);
                request.ContentLength = postBytes.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(postBytes, 0, postBytes.Length);
                requestStream.Close();
            }

            HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
            Encoding enc = Encoding.UTF8;
            StreamReader loResponseStream = new StreamReader(resp.GetResponseStream(), enc);
            string s = loResponseStream.ReadToEnd();
            if (resp.Cookies != null && resp.Cookies.Count != 0)
            {
                foreach (Cookie c in resp.Cookies)
                {
                    if (c.Name == "GMAIL_AT")
                        this.gmail_at = c.Value;
                }
            }
            for (var i = 0; i < resp.Headers.Count; i++)
            {
                if (resp.Headers.Keys[i] == "Location")
                    this.Location_Header = resp.Headers[i];
            }
            resp.Close();
            loResponseStream.Close();
            return s;
        }

        /// <summary>
        /// Pushes a nested dispatcher frame that ends once a Background-priority callback runs, so
        /// all pending higher-priority work such as layout, rendering and input is handled first.
        /// The synchronous sliding and message loops in this class rely on it to repaint while they
        /// run.
        /// </summary>
        internal static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(arg =>
                {
                    var f = arg as DispatcherFrame;
                    f.Continue = false;
                }), frame);
            Dispatcher.PushFrame(frame);

        }

        public void SendMessageToPanel(string message)
        {
            try
            {
                Panel.textBlock2.Text = message;
                // Eleven passes of DoEvents with a 10 ms sleep each let the new text render. If
                // Panel is null, the exception is swallowed.
                for (var i = 0; i <= 10; i++)
                { DoEvents(); Thread.Sleep(10); }
            }
            catch { }
        }

        public CookieContainer TheCookies;
		public string Location_Header;
		public string gmail_at;
        public string ik;
        public void connect(string user,string pass)
        {
            // Each call starts with a fresh cookie container, so no cookies from an earlier
            // sign-in carry over.
            this.TheCookies = new CookieContainer();
        
                             //go to the mainpage to get cookie
             string target = "https://www.google.com/accounts/ServiceLoginAuth?&continue=http://mail.google.com/mail/";
             string fields = "Email=" + WebUtility.UrlEncode(user) + "&Passwd=" + WebUtility.UrlEncode(pass) + "&PersistentCookie=yes";
             string reply = requeter(target, "POST",fields,this.TheCookies,false); 

             
             // The first POST only collects the GALX cookie, whose value is added to the form
             // fields for the second POST.
             foreach (Cookie gen_cookie in TheCookies.GetCookies(new Uri(target)))
             { //on charge GALX pour la requête de démarrage de session
                    if (gen_cookie.Name == "GALX") 
                        fields = fields + "&" + gen_cookie.Name + "=" + gen_cookie.Value;
             }
                    
            
            //enfin on ouvre la session
            reply = requeter(target,"POST",fields,this.TheCookies,false); 
           

            // Follows the redirect chain by hand: the header is cleared before each GET so that
            // the loop ends when a response carries no Location.
            while (Location_Header != "")
            {					//redirections nécessaires pour remplir les cookies
                target = Location_Header;
                Location_Header= "";
                reply = requeter(target,"GET","",this.TheCookies,false); 
            }
                 
            target = target.Remove(0,target.IndexOf("&continue=")).Replace("&continue=http","https");
            target = target.Replace("%3A", ":").Replace("%2F", "/");
            reply = requeter(target,"GET","",this.TheCookies,false); 
           
            while (Location_Header != "")
            {					// des301 à nouveau
                target =Location_Header;
                Location_Header = "";
                reply = requeter(target,"GET","",this.TheCookies,false);
                
            }
            // ik is the 14th double-quote-delimited token after "GLOBALS=[" in the final page. A
            // missing marker or too few quotes throws.
            reply = reply.Remove(0,reply.IndexOf("GLOBALS=[")); //fin de la page de démarrage
            ik = reply.Split('"')[13];
        }
        public ConfigurationManager config;

	

		/// <summary>
		/// Every write is persisted at once, so each keystroke in the user or timing box reaches
		/// the configuration store.
		/// </summary>
		public void store(string name, string content)
        {
            config.Write(name, content);
            config.Persist();
        }

        /// <summary>
        /// Returns the ProcessorId of the first Win32_Processor instance reported by WMI, or "" if
        /// there is none.
        /// </summary>
        public string GetProcessorID()
        {
            string processorId = "";
            string query = "SELECT ProcessorId FROM Win32_Processor";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);

            foreach (ManagementObject envVar in searcher.Get())
            {
                processorId = (string)envVar["ProcessorId"];
                break;
            }
            return processorId;
        }

        /// <summary>
        /// These same 8 ASCII bytes serve as both the DES key and the IV in Encrypt and Decrypt.
        /// </summary>
        private static byte[] bytes = Encoding.ASCII.GetBytes("dowdowdo");

        /// <summary>
        /// Encrypts with DES and returns Base64. Null and empty input both throw, which is why
        /// button3_Click stores "" for an empty password instead of calling this.
        /// </summary>
        public static string Encrypt(string originalString)
        {
            if (String.IsNullOrEmpty(originalString))
            {
                throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write);
            StreamWriter writer = new StreamWriter(cryptoStream);
            writer.Write(originalString);
            writer.Flush();
            // FlushFinalBlock writes the padded last block. GetBuffer can be longer than the data,
            // so only memoryStream.Length bytes are encoded.
            cryptoStream.FlushFinalBlock();
            writer.Flush();
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }

        /// <summary>
        /// Reverses Encrypt with the same key and IV. An empty stored value throws, which the
        /// constructor's catch turns into an empty password box.
        /// </summary>
        public static string Decrypt(string cryptedString)
        {
            if (String.IsNullOrEmpty(cryptedString))
            {
                throw new ArgumentNullException
                   ("The string which needs to be decrypted can not be null.");
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
            CryptoStream cryptoStream = new CryptoStream 
                (memoryStream, cryptoProvider.CreateDecryptor(bytes, bytes), CryptoStreamMode.Read);
            StreamReader reader = new StreamReader(cryptoStream);
            return reader.ReadToEnd();
        }
        private string[,] notified;
        private panel Panel;
        public SerialWin SW;
		public MainWindow()
		{
			this.InitializeComponent();
            this.config = ConfigurationManager.GetConfigurationManager("Gdow2");
            // Each setting group sits in its own try, so a missing or malformed value in one group
            // does not stop the others from loading.
            try
            {
                this.textBox1.Text = this.config.Read("user");
                this.passwordBox1.Password = Decrypt(this.config.Read("pass"));
            }catch{}
            try
            {
                this.textBox3.Text = this.config.Read("sound");
                    this.checkBox1.IsChecked = Convert.ToBoolean(this.config.Read("sound_ok"));
            }
            catch { }
             try 
            {
                this.checkBox3.IsChecked = Convert.ToBoolean(this.config.Read("Auto"));
            
            }
                catch{}
            
            try
            {
                // An empty stored interval falls back to 5 minutes.
                if (this.config.Read("timing") != "")
                    this.textBox2.Text = this.config.Read("timing");
                else
                    this.textBox2.Text = "5";
                // Serial mode needs the stored "Serial" value to equal Serial.MakePassword applied
                // to this machine's processor id. It turns on advanced and disables the button
                // that opens SerialWin.
                if(this.config.Read("Serial")==Serial.MakePassword(GetProcessorID(),"311"))
                { advanced=true; button4.IsEnabled = false; }
                else
                    advanced = false;
                string appDataDir
               = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                if (File.Exists(appDataDir + "\\Gdow2.url"))
                    checkBox2.IsChecked = true;
            }
            catch { }
			
			this.CheckTimer = new DispatcherTimer();
			this.CheckTimer.Tick += CheckTimer_Tick;
			// The first automatic check comes 20 seconds after start. CheckTimer_Tick then resets
			// the interval from the timing box.
			this.CheckTimer.Interval = new TimeSpan(0,0,20); 
			this.CheckTimer.Start();
            if (advanced)
            {
                this.LoginTimer = new DispatcherTimer();
                this.LoginTimer.Tick += LoginTimer_Tick;
                // A 1 ms one-shot timer defers connect until the window's dispatcher is running.
                // LoginTimer_Tick stops the timer at once, so sign-in happens only once.
                this.LoginTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
                this.LoginTimer.Start();
            }

		}
        private DispatcherTimer CheckTimer;
        private DispatcherTimer LoginTimer;
        private void CheckTimer_Tick(object sender,EventArgs e)
        {
            try
            {
                // Sets the next wait to the timing box's value in minutes. If that value is not a
                // number, the wait is 2 minutes.
                this.CheckTimer.Interval = new TimeSpan(0, Convert.ToInt32(this.textBox2.Text), 0);
                
            }
            catch
            { this.CheckTimer.Interval = new TimeSpan(0,2,0);}
            button2_Click(null,null);
        }

        private void LoginTimer_Tick(object sender, EventArgs e)
        {
            this.LoginTimer.Stop();
            SendMessageToPanel("Logging...");
            try
            {
                connect(this.textBox1.Text, this.passwordBox1.Password);
                SendMessageToPanel("Logging...OK");
            }
            catch { SendMessageToPanel("Logging...Error"); }
        }

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			MessageBox.Show(inbox_infos(this.textBox1.Text,this.passwordBox1.Password));
        }
      
        /// <summary>
        /// Renders a 20x20 overlay at 96 dpi onto the taskbar button. "C" marks a check in progress
        /// and "E" a failed fetch; numbers pick a template by size. Later conditions override
        /// earlier ones, so 150 first gets OverlayIconM and then OverlayIconL. For "C" and "E",
        /// Convert.ToInt32 throws and the catch keeps the letter template.
        /// </summary>
        private void seticon(string num)
        {

            int height = 20; int width = 20;

            System.Windows.Media.Imaging.RenderTargetBitmap rtb = new System.Windows.Media.Imaging.RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            System.Windows.Controls.ContentControl customcontrol = new System.Windows.Controls.ContentControl();
            if (num == "C") customcontrol.ContentTemplate = (DataTemplate)this.Resources["OverlayIconC"];
            if (num == "E") customcontrol.ContentTemplate = (DataTemplate)this.Resources["OverlayIconE"];
            try 
            {if (Convert.ToInt32(num) < 10) customcontrol.ContentTemplate = (DataTemplate)this.Resources["OverlayIconS"];
            if (Convert.ToInt32(num) >= 10) customcontrol.ContentTemplate = (DataTemplate)this.Resources["OverlayIconM"];
            if (Convert.ToInt32(num) > 99) customcontrol.ContentTemplate = (DataTemplate)this.Resources["OverlayIconL"]; }
            catch { }
            customcontrol.Content =  num;
            customcontrol.Arrange(new System.Windows.Rect(0, 0, width, height));
            rtb.Render(customcontrol);
            TaskbarItemInfo.Overlay = rtb;
        }
		/// <summary>
		/// Runs one full notification cycle. A null feed sets the error icon, and a matrix of only
		/// the feed row means no entries. Unseen rows trigger the sound and replace any open panel
		/// with a new one. On the first run, or after notified is reset, every current entry counts
		/// as new.
		/// </summary>
		private void check()
		{
			seticon("C");
			string[,] pmatrix;
			string[,] matrix = parse_infos(inbox_infos(this.textBox1.Text,this.passwordBox1.Password));
			if (matrix == null)
			{
				seticon("E");
				return;
			}
			seticon(matrix[0, 1]);
			if (matrix.GetLength(0) == 1)
			{
				return;
			}
			if (this.notified == null)
			{
				this.notified = remove1stline(matrix);
				pmatrix = remove1stline(matrix);
			}
			else
			{
				pmatrix = compare(remove1stline(matrix), this.notified);
				// Builds a larger matrix holding the old notified rows followed by the new pmatrix
				// rows, so notified keeps growing until ThumbButtonInfo_Click_3 resets it.
				string[,] newnotified = new string[pmatrix.GetLength(0) + this.notified.GetLength(0), 15];
				for (var i = 0; i < (this.notified.GetLength(0)); i++)
				{
					var j = 0;
					while (j < this.notified.GetLength(1))
					{
						try
						{ newnotified[i, j] = this.notified[i, j]; }
						catch { }
						j++;
					}
					
				}
				for (var i = this.notified.GetLength(0); i < newnotified.GetLength(0); i++)
				{
					var j = 0;
					while (j < pmatrix.GetLength(1))
					{
						try
						{ newnotified[i, j] = pmatrix[i - this.notified.GetLength(0), j]; }
						catch { }
						j++;
					}
					
				}
				this.notified = newnotified;
			}
			// Nothing is new, so no sound plays and the current panel stays.
			if (pmatrix.GetLength(0) == 0)
			{
				return;
			}
			if (this.checkBox1.IsChecked == true)
			{
				SoundPlayer myplayer = new SoundPlayer();
				try
				{
					myplayer.SoundLocation = this.textBox3.Text;
					myplayer.Play();
				}
				catch { }
			}
			
			if (this.Panel != null)
			{
                // Slides the old panel down one pixel per step, with a 2 ms sleep and a repaint
                // between steps, before closing it.
                for (var i = 0; i < Panel.Height; i++)
                {
                    DoEvents(); Thread.Sleep(2);

                    Panel.Top = System.Windows.SystemParameters.WorkArea.BottomRight.Y - Panel.Height + i;

                }
                this.Panel.Close();
			}
			
			this.Panel = new panel();
            
            // Reloads the configuration, so style values saved since startup are used. If any read
            // or conversion fails, only opacity 0.9 and font size 16 are forced. Values assigned
            // before the failure stay in place.
            this.config = ConfigurationManager.GetConfigurationManager("Gdow2");
            try
            {
                this.Panel.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(this.config.Read("BGR")), Convert.ToByte(this.config.Read("BGG")), Convert.ToByte(this.config.Read("BGB"))));
                this.Panel.Opacity = Convert.ToDouble(this.config.Read("Opacity"));
                this.Panel.Foreground = new SolidColorBrush(Color.FromRgb(Convert.ToByte(this.config.Read("FGR")), Convert.ToByte(this.config.Read("FGG")), Convert.ToByte(this.config.Read("FGB"))));
                this.Panel.textBlock1.FontFamily = new FontFamily(this.config.Read("Font"));
                this.Panel.textBlock1.FontSize = Convert.ToDouble(this.config.Read("FontSize"));
                this.Panel.slider9.Value = Convert.ToDouble(this.config.Read("Zoom"));
            }
            catch { 
                this.Panel.Opacity = 0.9;
                this.Panel.textBlock1.FontSize = 16;
            }

			SolidColorBrush MyColor=(SolidColorBrush) this.Panel.Background;
			this.Panel.slider1.Value=MyColor.Color.R;
			this.Panel.slider2.Value=MyColor.Color.G;
			this.Panel.slider3.Value=MyColor.Color.B;
			// The opacity slider works in percent: 0.9 becomes 90.
			this.Panel.slider4.Value=(100*this.Panel.Opacity);
			MyColor=(SolidColorBrush) this.Panel.Foreground;
			this.Panel.slider5.Value=MyColor.Color.R;
			this.Panel.slider6.Value=MyColor.Color.G;
			this.Panel.slider7.Value=MyColor.Color.B;
            this.Panel.slider8.Value = this.Panel.textBlock1.FontSize;
            this.Panel.Panelsdatas = pmatrix;
            this.Panel.count = pmatrix.GetLength(0).ToString();
            this.Panel.fullcount = matrix[0, 1];
            // Size comes from the zoom slider. For example, a 1920-pixel-wide work area at zoom 1
            // gives a width of 480 and a height of about 228.6.
            this.Panel.Width = System.Windows.SystemParameters.WorkArea.Width * this.Panel.slider9.Value / 4; 
            this.Panel.Height = (Panel.Width/2.1);
            
            Panel.Left = System.Windows.SystemParameters.WorkArea.BottomRight.X - Panel.Width;
            // The panel starts just below the work area and rises one pixel per step. For a height
            // of 228.6 it ends with Top 228 pixels above the bottom.
            Panel.Top = System.Windows.SystemParameters.WorkArea.BottomRight.Y;
            Panel.Show();
            for (var i = 0; i < Panel.Height; i++)
            {
                DoEvents(); Thread.Sleep(2);

                Panel.Top =  System.Windows.SystemParameters.WorkArea.BottomRight.Y - i;
  
            }
    
		}

		private void button2_Click(object sender, RoutedEventArgs e)
		{
			check();
   
            
		}
		
		private void button3_Click(object sender, RoutedEventArgs e)
		{
            // Only a non-empty password is encrypted, because Encrypt throws on empty input.
            this.store("pass", this.passwordBox1.Password == "" ? "" : Encrypt(this.passwordBox1.Password));
		}

		private void button4_Click(object sender, RoutedEventArgs e)
        {
            this.SW = new SerialWin();
            this.SW.Show();
 		}


        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.store("user",this.textBox1.Text);
        }

        /// <summary>
        /// Clears the stored configuration, the visible fields and the sound option, and deletes
        /// the startup shortcut if it exists.
        /// </summary>
        private void button5_Click(object sender, RoutedEventArgs e)
        {
            this.config.clear();
            textBox1.Text = "";
            textBox3.Text = "";
            passwordBox1.Password= "";
            checkBox1.IsChecked = false;
            try
            {
                string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                File.Delete(appDataDir + "\\Gdow2.url");
            }
            catch { }
            checkBox2.IsChecked = false;
        }

        private void button6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SoundPlayer myplayer = new SoundPlayer();
                myplayer.SoundLocation = this.textBox3.Text;
                myplayer.Play();
            }
            catch { }
        }

        private void textBox2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Accepts only digits typed into the interval box, so CheckTimer_Tick can parse the
            // value as whole minutes.
            e.Handled =!Char.IsDigit(Convert.ToChar(e.Text));
        }

        private void button7_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.DefaultExt = ".wav"; // Default file extension
            openFileDialog1.Filter = "Wave Files(*.wav)|*.wav";// Filter extensions
            Nullable<bool> result = openFileDialog1.ShowDialog();
            if (result == true)
            {
                this.textBox3.Text = openFileDialog1.FileName;
                this.store("sound",this.textBox3.Text);
            }
        }

        /// <summary>
        /// The preview event fires before the checkbox toggles, so IsChecked still holds the old
        /// state, and the opposite value is stored. checkBox2 and checkBox3 follow the same rule.
        /// </summary>
        private void checkBox1_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (checkBox1.IsChecked == true)
                this.store("sound_ok", "false");
            else
                this.store("sound_ok", "true");
        }

        private void textBox2_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.store("timing", textBox2.Text);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When this is the only process named Gdow2, closing is cancelled and the window is
            // minimized, so polling goes on. With two or more such processes, the close proceeds
            // and the panel is closed too.
            if (Process.GetProcessesByName("Gdow2").Length < 2)
            {
                e.Cancel = true;
                this.WindowState = WindowState.Minimized;
            }
            else
            {
                try { this.Panel.Close(); }
                catch { }
                
            }
        }

        public bool advanced;

        private void ThumbButtonInfo_Click_1(object sender, EventArgs e)
        {
            // Opens the inbox in the default browser, then, after the panel's WPFSleep(2), invokes
            // the panel's button1 handler. If no panel exists, the exception is swallowed.
            System.Diagnostics.Process.Start("http://mail.google.com/mail/#inbox");
            try{
            Panel.WPFSleep(2);
            Panel.button1_Click(null,null);}
            catch{}
            
        }

        private void ThumbButtonInfo_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://mail.google.com/mail/#compose");
            try
            {
                Panel.WPFSleep(2);
                Panel.button1_Click(null, null);
            }
            catch { }
        }

        private void ThumbButtonInfo_Click_2(object sender, EventArgs e)
        {
            check();
        }

        private void ThumbButtonInfo_Click_3(object sender, EventArgs e)
        {
            // Clearing notified makes the next check treat every current entry as new.
            notified = null; check();
        }

        private void checkBox2_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
		    // Removes the startup shortcut if the box was checked before the click, and creates it
		    // otherwise.
		    if (checkBox2.IsChecked == true)
                deleteShortcutFromStartup("Gdow2");
            else
                appShortcutToStartup("Gdow2");
        }

        private void checkBox3_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (checkBox3.IsChecked == true)
                this.store("Auto", "false");
            else
                this.store("Auto", "true");
        }

	}
}
