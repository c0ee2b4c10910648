/*
 * Main screen of a Windows Mobile client for a social network data API. It reads the user's
 * encrypted OAuth token from config.xml, showing the login dialog again until that file exists,
 * then fills a SenseSDK list with section items. The first time a section is expanded, one fetcher
 * signs a GET request with HMAC-SHA1 over the sorted parameters, parses the XML reply by child
 * position and adds child items. Tapping a child downloads a picture into its thumbnail or opens
 * another dialog. generateItems sets the static token fields and userid, and it creates the
 * section items, so it must run before any fetcher.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Text;
using OpenNETCF.WindowsCE.Notification;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using MichyPrima.ManilaDotNetSDK;
using System.Security.Cryptography;



namespace winmo_hyves
{
	/// <summary>
	/// Summary description for Main.
	/// </summary>
	public class Main : System.Windows.Forms.Form
	{
        /// <summary>
        /// Consumer key sent as oauth_consumer_key in every signed request built in this class and
        /// in CallApi.
        /// </summary>
        public static string ConsumerAdminKey = "YOUR_CONSUMER_KEY";
        /// <summary>
        /// Consumer secret. It forms the first half of the HMAC-SHA1 key, joined by '&amp;' to the
        /// URL-encoded token secret, and is itself not URL-encoded.
        /// </summary>
        public static string ConsumerAdminSecret ="YOUR_CONSUMER_SECRET";
        /// <summary>
        /// Passphrase whose MD5 hash keys the TripleDES decryption of the token and token secret
        /// read from config.xml. EncryptString must be given the same value, or DecryptString
        /// fails.
        /// </summary>
        public static string ConfigPassphrase = "YOUR_CONFIG_PASSPHRASE";
        /// <summary>
        /// CodeBase of the running assembly, set in Main_Load and turned into currentFolderPath.
        /// </summary>
        public static string assembly;
        /// <summary>
        /// Folder holding the executable; generateItems looks for config.xml here.
        /// </summary>
        public static string currentFolderPath;
        /// <summary>
        /// Decrypted OAuth access token, set by generateItems. Every fetcher sends it as
        /// oauth_token, so none may run before generateItems has filled it.
        /// </summary>
        public static string Access_Token = null;
        /// <summary>
        /// Decrypted token secret paired with Access_Token. It is URL-encoded into the second half
        /// of each HMAC key.
        /// </summary>
        public static string Access_Token_Secret = null;
        /// <summary>
        /// Id of the logged-in user read from config.xml, sent as target_userid or userid by the
        /// fetchers.
        /// </summary>
        public static string userid;
        /// <summary>
        /// Id of the user whose item was tapped last. OnClickGeneric sets it from the item's Name,
        /// and the Profile and Album context-menu handlers pass it to their dialogs.
        /// </summary>
        public string friendUserid;
        /// <summary>
        /// Parsed reply of the latest pings, scraps, WWW, profile or hubs fetch. Each of those
        /// overwrites it, so it only ever holds the most recent one.
        /// </summary>
        public static XmlDocument mainScreenInfo;
        /// <summary>
        /// Parsed reply of the last buzz fetch, kept apart from mainScreenInfo.
        /// </summary>
        public static XmlDocument buzzInfo;
        /// <summary>
        /// Section items created in generateItems. Their Children are filled lazily by the matching
        /// fetcher the first time the section opens.
        /// </summary>
        public SensePanelMoreItem pings;
        public SensePanelMoreItem scraps;
        public SensePanelMoreItem buzz;
        public SensePanelMoreItem albums;
        public SensePanelMoreItem hyves;
        public SensePanelMoreItem www;
        public SensePanelMoreItem profile_page;
        /// <summary>
        /// Plain items that open a dialog or the WWW panel on tap instead of expanding.
        /// </summary>
        public SensePanelItem friends;
        public SensePanelItem create_WWW;
        public SensePanelItem upload_pic;
        public static Image resizedAvatar;
        public static Image resizedFriendAvatar;
        public static Image resizedHubPicture;

        #region Trust certificate policy
        /// <summary>
        /// Certificate policy assigned to ServicePointManager before each fetcher's request.
        /// </summary>
        public class TrustAllCertificatePolicy : ICertificatePolicy
        {
            public TrustAllCertificatePolicy()
            {

            }
            public bool CheckValidationResult(
                ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert,
                WebRequest req, int problem)
            {
                // Accepts a certificate only when the reported problem code is zero; any nonzero
                // code makes the connection fail.
                return problem == 0;
            }
        }
        #endregion


        /// <summary>
        /// Designer container. The input panel is created with it, so Dispose releases it too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private Timer timer1;

        /// <summary>
        /// Depth of opened child lists. It is -1 at the top level, is raised by OnShowItemChildren
        /// and lowered by OnHideItemChildren. The menu shows Exit and Options only when the depth
        /// is back at -1.
        /// </summary>
        private int _childLevel = -1;
        private ContextMenu contextMenu1;
        private StedySoft.SenseSDK.SenseListControl senseListCtrl;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListBox listBox1;
        private MichyPrima.ManilaDotNetSDK.ManilaButton manilaButton2;
        private MichyPrima.ManilaDotNetSDK.ManilaButton manilaButton1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuItem menuItem4;

        /// <summary>
        /// Only builds the controls; the list items are created later, by the first timer tick.
        /// </summary>
        public Main()
        {
            // This is required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            // The base form releases its own handle and child controls in both cases.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.timer1 = new System.Windows.Forms.Timer();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.senseListCtrl = new StedySoft.SenseSDK.SenseListControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.manilaButton2 = new MichyPrima.ManilaDotNetSDK.ManilaButton();
            this.manilaButton1 = new MichyPrima.ManilaDotNetSDK.ManilaButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Exit";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.Text = "Options";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Inloggen";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // senseListCtrl
            // 
            this.senseListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.senseListCtrl.FocusedItem = null;
            this.senseListCtrl.IsSecondaryScrollType = false;
            this.senseListCtrl.Location = new System.Drawing.Point(0, 53);
            this.senseListCtrl.MinimumMovement = 15;
            this.senseListCtrl.Name = "senseListCtrl";
            this.senseListCtrl.ShowScrollIndicator = true;
            this.senseListCtrl.Size = new System.Drawing.Size(480, 642);
            this.senseListCtrl.Springback = 0.35F;
            this.senseListCtrl.TabIndex = 31;
            this.senseListCtrl.ThreadSleep = 100;
            this.senseListCtrl.TopIndex = 0;
            this.senseListCtrl.Velocity = 0.9F;
            this.senseListCtrl.OnHideItemChildren += new StedySoft.SenseSDK.SenseListControl.HideItemChildrenHandler(this.senseListCtrl_OnHideItemChildren);
            this.senseListCtrl.OnShowItemChildren += new StedySoft.SenseSDK.SenseListControl.ShowItemChildrenHandler(this.senseListCtrl_OnShowItemChildren);
            this.senseListCtrl.OnBeforeShowItemChildren += new StedySoft.SenseSDK.SenseListControl.BeforeShowItemChildrenHandler(this.senseListCtrl_OnBeforeShowItemChildren_1);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.pictureBox4);
            this.panel3.Location = new System.Drawing.Point(54, 190);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(375, 200);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(21, 99);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(325, 40);
            this.label1.Text = "Even geduld a.u.b...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(375, 200);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.listBox1);
            this.panel2.Controls.Add(this.manilaButton2);
            this.panel2.Controls.Add(this.manilaButton1);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.textBox3);
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Controls.Add(this.pictureBox3);
            this.panel2.Location = new System.Drawing.Point(18, 86);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(445, 525);
            // 
            // listBox1
            // 
            this.listBox1.Items.Add("friend");
            this.listBox1.Items.Add("friends_of_friends");
            this.listBox1.Items.Add("public");
            this.listBox1.Items.Add("superpublic");
            this.listBox1.Location = new System.Drawing.Point(27, 327);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(388, 118);
            this.listBox1.TabIndex = 16;
            // 
            // manilaButton2
            // 
            this.manilaButton2.Location = new System.Drawing.Point(224, 462);
            this.manilaButton2.Name = "manilaButton2";
            this.manilaButton2.Size = new System.Drawing.Size(218, 60);
            this.manilaButton2.TabIndex = 11;
            this.manilaButton2.Text = "Close";
            this.manilaButton2.Click += new System.EventHandler(this.manilaButton2_Click_2);
            // 
            // manilaButton1
            // 
            this.manilaButton1.Location = new System.Drawing.Point(3, 462);
            this.manilaButton1.Name = "manilaButton1";
            this.manilaButton1.Size = new System.Drawing.Size(218, 60);
            this.manilaButton1.TabIndex = 6;
            this.manilaButton1.Text = "Versturen";
            this.manilaButton1.Click += new System.EventHandler(this.manilaButton1_Click_2);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(27, 300);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(182, 24);
            this.label7.Text = "Zichtbaar voor:";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(27, 214);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(200, 26);
            this.label6.Text = "Where:";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(27, 69);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(200, 23);
            this.label5.Text = "What:";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(27, 95);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(388, 116);
            this.textBox3.TabIndex = 1;
            this.textBox3.GotFocus += new System.EventHandler(this.textBox3_GotFocus);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(27, 240);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(388, 39);
            this.textBox2.TabIndex = 0;
            this.textBox2.GotFocus += new System.EventHandler(this.textBox2_GotFocus);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(445, 525);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // inputPanel1
            // 
            this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 53);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 695);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 1);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "About";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 696);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.senseListCtrl);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "Main";
            this.Text = "WinMo Hyves";
            this.Load += new System.EventHandler(this.Main_Load);
            this.Closed += new System.EventHandler(this.Main_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Main_Closing);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Adds the two context-menu entries shown after a child item is tapped, works out the
        /// program folder, hides the WWW and wait panels, and starts the timer that builds the
        /// list.
        /// </summary>
        private void Main_Load(object sender, System.EventArgs e)
        {
            //Add a context menu to display when item is selected
            MenuItem mnuProfile = new MenuItem();
            mnuProfile.Text = "Profile";
            // Profile and Album both act on friendUserid, which OnClickGeneric sets just before it
            // shows this menu.
            mnuProfile.Click += new System.EventHandler(this.profile_Click);
            this.contextMenu1.MenuItems.Add(mnuProfile);

            MenuItem mnuAlbums = new MenuItem();
            mnuAlbums.Text = "Album";
            mnuAlbums.Click += new System.EventHandler(this.album_Click);
            this.contextMenu1.MenuItems.Add(mnuAlbums);

            // CodeBase is a URI string, so it goes through Uri.LocalPath to get a file-system path
            // before GetDirectoryName.
            assembly = Assembly.GetExecutingAssembly().GetName().CodeBase;
            currentFolderPath = Path.GetDirectoryName(new Uri(assembly).LocalPath);
            panel3.Visible = false;
            panel2.Visible = false;
            // Deferring the build to the first tick lets the form finish loading and appear before
            // config.xml is read or the login dialog opens.
            timer1.Enabled = true;
        }

        #region Profile Click Events

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Disabled before the work, so the one-shot tick cannot fire again while generateItems
            // runs or while a dialog it opens is pumping messages.
            timer1.Enabled = false;
            generateItems();
        }

        private void profile_Click(object sender, System.EventArgs e)
        {
            // Passes the id taken from the last tapped ping, scrap or buzz item.
            Profile profile = new Profile(friendUserid);
            profile.Owner = this;
            profile.ShowDialog();
        }

        private void album_Click(object sender, System.EventArgs e)
        {
            // Same as profile_Click, but opens the album list for that user.
            Albums albums = new Albums(friendUserid);
            albums.Owner = this;
            albums.ShowDialog();
        }
        #endregion




        #region GenerateMainItems

        /// <summary>
        /// Returns the response stream, wrapped in a decompressing stream when Content-Encoding
        /// names gzip or deflate. Gzip is checked first, and any other encoding gets the raw stream
        /// back.
        /// </summary>
        private static System.IO.Stream uncompressResponse(System.Net.HttpWebResponse webResponse)
        {
            System.IO.Stream responseStream = webResponse.GetResponseStream();
            // ToLower with Contains makes the match case-insensitive and also accepts values such
            // as 'x-gzip'.
            if (webResponse.ContentEncoding.ToLower().Contains("gzip"))
            {
                responseStream = new System.IO.Compression.GZipStream(responseStream,
                                                      System.IO.Compression.CompressionMode.Decompress);
            }
            else if (webResponse.ContentEncoding.ToLower().Contains("deflate"))
            {
                responseStream = new System.IO.Compression.DeflateStream(responseStream,
                                                      System.IO.Compression.CompressionMode.Decompress);
            }
            // The GZip and Deflate wrappers own the inner stream by default, so closing the
            // returned stream also closes the response stream.
            return responseStream;
        }

        /// <summary>
        /// Returns the text between the first 'action="' and the next double quote. For example,
        /// '&lt;form action="/go"&gt;' gives '/go'.
        /// </summary>
        public static string ExtractFormAction(string s)
        {
            string startToken = "action=\"";
            int startTokenPos = s.IndexOf(startToken);
            // Skips past the 8-character token, so the substring starts at the first character of
            // the URL.
            int startUrlPos = startTokenPos + startToken.Length;
            int endUrlPos = s.IndexOf("\"", startUrlPos);
            return s.Substring(startUrlPos, endUrlPos - startUrlPos);
        }

        /// <summary>
        /// Removes the first [gadget]...[/gadget] block, including both tags. For example, 'hi
        /// [gadget]x[/gadget]!' becomes 'hi !'. An unclosed block, or a string without one, comes
        /// back unchanged. Only one block is removed per call.
        /// </summary>
        private string removeGadgets(string s)
        {
            string startToken = "[gadget]";
            string endToken = "[/gadget]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                // The closing tag is searched for from the opening tag onward, so a stray closing
                // tag earlier in the text is ignored.
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                // Length runs from the opening tag to the end of the closing one. With the opening
                // tag at 3 and the closing tag at 12, 12 + 9 - 3 = 18 characters are removed.
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes the first '[media' tag through its next ']', so a whole '[media ...]' tag goes.
        /// The text is unchanged when no closing bracket follows.
        /// </summary>
        private string removeMedia(string s)
        {
            string startToken = "[media";
            string endToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes the first '[hyver' tag through its ']'. If no ']' follows, only the
        /// six-character '[hyver' token is cut, which still lets the friendship loop in getBuzz
        /// move forward.
        /// </summary>
        private string removebeginHyvertag(string s)
        {
            string startToken = "[hyver";
            string endToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s.Remove(startTokenPos, startToken.Length);
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Same as removebeginHyvertag for the first '[/hyver' tag. Without a following ']', only
        /// the seven-character token is cut.
        /// </summary>
        private string removeendHyvertag(string s)
        {
            string startToken = "[/hyver";
            string endToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s.Remove(startTokenPos, startToken.Length);
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes the first '[url=...]' opening tag and keeps the link text after it. The text is
        /// unchanged when no ']' follows.
        /// </summary>
        private string removebeginUrltag(string s)
        {
            string startToken = "[url=";
            string endToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }
        /// <summary>
        /// Removes the first '[...]' span, or only the lone '[' when no ']' follows. Either way at
        /// least one '[' disappears per call, which lets getBuzz loop on IndexOf("[") until none is
        /// left.
        /// </summary>
        private string removeTag(string s)
        {
            string startToken = "[";
            string endToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s.Remove(startTokenPos, startToken.Length);
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes the first '&lt;a' opening anchor through its '&gt;', keeping the link text. The
        /// text is unchanged when no '&gt;' follows.
        /// </summary>
        private string aTag(string s)
        {
            string startToken = "<a";
            string endToken = ">";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes the first '&lt;/a' closing anchor through its '&gt;'. The text is unchanged when
        /// no '&gt;' follows.
        /// </summary>
        private string endaTag(string s)
        {
            string startToken = "</a";
            string endToken = ">";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes the first '[/url' closing tag through its ']'. The text is unchanged when no ']'
        /// follows.
        /// </summary>
        private string removeendUrltag(string s)
        {
            string startToken = "[/url";
            string endToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Removes from the first '[hyver' through the first '[/hyver] ' after it, including the
        /// trailing space, so the enclosed name goes too. For example, '[hyver]Anna[/hyver] likes
        /// this' becomes 'likes this'. Without a closing tag followed by a space, the text is
        /// returned unchanged.
        /// </summary>
        private string removecompleteHyvertag(string s)
        {
            string startToken = "[hyver";
            string endToken = "[/hyver] ";
            int startTokenPos = s.IndexOf(startToken);
            if (startTokenPos >= 0)
            {
                int endTokenPos = s.IndexOf(endToken, startTokenPos);
                if (endTokenPos < 0)
                    return s;
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }
        private string removeSmiley(string s)
        {
            string startToken = ":";
            string endToken = ":";
            int startTokenPos = s.IndexOf(startToken);
            int endTokenPos = startTokenPos >= 0 ? s.IndexOf(endToken, startTokenPos) : -1;
            if (startTokenPos >= 0 && endTokenPos >= 0)
            {
                return s.Remove(startTokenPos, endTokenPos + endToken.Length - startTokenPos);
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Returns the text after the first ']' up to '[/url]', or up to the end when there is no
        /// '[/url]'. For example, '[url=x]Holiday[/url]' gives 'Holiday'. With no ']' at all,
        /// IndexOf gives -1 and the result starts at index 0.
        /// </summary>
        private string ExtractAlbumNaam(string s)
        {
            string startToken = "]";
            int startTokenPos = s.IndexOf(startToken);
            int startUrlPos = startTokenPos + startToken.Length;
            int endUrlPos = s.IndexOf("[/url]", startUrlPos);
            if (endUrlPos < 0)
                endUrlPos = s.Length;
            return s.Substring(startUrlPos, endUrlPos - startUrlPos);
        }

        /// <summary>
        /// Percent-encodes each listed reserved character in turn. All other characters are left as
        /// they are, including spaces, letters, digits, '-', '.', '_' and non-ASCII text.
        /// </summary>
        public static string UrlEncode(string s)
        {
            // '%' must be replaced first. Done later, it would re-encode the escapes just
            // produced, so '&' would end up as '%2526' instead of '%26'.
            s = s.Replace("%", "%25");
            s = s.Replace("&", "%26");
            s = s.Replace("/", "%2F");
            s = s.Replace("+", "%2B");
            s = s.Replace("=", "%3D");
            s = s.Replace("!", "%21");
            s = s.Replace("\"", "%22");
            s = s.Replace("#", "%23");
            s = s.Replace("$", "%24");
            s = s.Replace("'", "%27");
            s = s.Replace("(", "%28");
            s = s.Replace(")", "%29");
            s = s.Replace("*", "%2A");
            s = s.Replace(",", "%2C");
            s = s.Replace(":", "%3A");
            s = s.Replace(";", "%3B");
            s = s.Replace("<", "%3C");
            s = s.Replace(">", "%3E");
            s = s.Replace("?", "%3F");
            s = s.Replace("@", "%40");
            s = s.Replace("`", "%60");
            return s;
        }
        /// <summary>
        /// Uses the same table as UrlEncode plus space to '%20'. It is used for the free text typed
        /// into the WWW panel.
        /// </summary>
        private string UrlEncodeWWW(string s)
        {
            s = s.Replace("%", "%25");
            s = s.Replace("&", "%26");
            // Runs after '%', so the '%20' it produces is not escaped again.
            s = s.Replace(" ", "%20");
            s = s.Replace("/", "%2F");
            s = s.Replace("+", "%2B");
            s = s.Replace("=", "%3D");
            s = s.Replace("!", "%21");
            s = s.Replace("\"", "%22");
            s = s.Replace("#", "%23");
            s = s.Replace("$", "%24");
            s = s.Replace("'", "%27");
            s = s.Replace("(", "%28");
            s = s.Replace(")", "%29");
            s = s.Replace("*", "%2A");
            s = s.Replace(",", "%2C");
            s = s.Replace(":", "%3A");
            s = s.Replace(";", "%3B");
            s = s.Replace("<", "%3C");
            s = s.Replace(">", "%3E");
            s = s.Replace("?", "%3F");
            s = s.Replace("@", "%40");
            s = s.Replace("`", "%60");
            return s;
        }

        /// <summary>
        /// Inverse of EncryptString. It Base64-decodes the message and decrypts it with TripleDES
        /// in ECB mode with PKCS7 padding, keyed by the MD5 hash of the UTF-8 passphrase.
        /// </summary>
        public static string DecryptString(string Message, string Passphrase)
        {
            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            // Step 1. We hash the passphrase using MD5
            // We use the MD5 hash generator as the result is a 128 bit byte array
            // which is a valid length for the TripleDES encoder we use below

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            // The same passphrase always yields the same key, so EncryptString and DecryptString
            // agree as long as both get the same string.
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

            // Step 2. Create a new TripleDESCryptoServiceProvider object
            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

            // Step 3. Setup the decoder
            TDESAlgorithm.Key = TDESKey;
            // ECB uses no IV, so the Base64 text alone is enough to decrypt.
            TDESAlgorithm.Mode = CipherMode.ECB;
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]
            byte[] DataToDecrypt = Convert.FromBase64String(Message);

            // Step 5. Attempt to decrypt the string
            try
            {
                ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
                // A wrong passphrase or altered text usually surfaces here as a
                // CryptographicException from the padding check; the finally block clears the
                // providers either way.
                Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }

            // Step 6. Return the decrypted string in UTF8 format
            return UTF8.GetString(Results, 0, Results.Length);
        }

        // The counterpart of DecryptString: what Login writes into config.xml.
        public static string EncryptString(string Message, string Passphrase)
        {
            // Builds the same key and cipher settings as DecryptString. It returns the ciphertext
            // as Base64 so it can sit in an XML text node.
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();
            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();
            TDESAlgorithm.Key = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));
            TDESAlgorithm.Mode = CipherMode.ECB;
            TDESAlgorithm.Padding = PaddingMode.PKCS7;
            byte[] DataToEncrypt = UTF8.GetBytes(Message);
            try
            {
                ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
                // PKCS7 pads to the 8-byte block size. A 10-byte message encrypts to 16 bytes,
                // which Base64 writes as 24 characters.
                return Convert.ToBase64String(Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length));
            }
            finally
            {
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }
        }

        // Signs the call in oAuthSettings (ha_method, its parameters and oauth_token if any) the way
        // the lists above sign theirs, with tokenSecret, and returns the API's answer.
        public static XmlDocument CallApi(List<string> oAuthSettings, string tokenSecret)
        {
            // The caller's list is extended and sorted in place, so a list must not be passed in
            // twice. It must already hold ha_method, the call's own parameters and, when needed,
            // oauth_token; the shared OAuth and format fields are added here.
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(Convert.ToInt64(span.TotalSeconds).ToString()));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            // Random nonce from 123400 to 9999998, since the upper bound of Next is exclusive.
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(new Random().Next(123400, 9999999).ToString()));

            String baseURL = "http://data.hyves-api.nl/";
            // Sorting the whole 'name=value' strings orders the parameters by name and, for equal
            // names, by value. The same order is used for the signed string and for the URL.
            oAuthSettings.Sort();
            // In the base URL, ':' and '/' become '%3A' and '%2F'. The joined parameters are
            // encoded once more, so each '&' between them becomes '%26' and each '=' becomes
            // '%3D'.
            String signature_base_string = "GET&" + UrlEncode(baseURL) + "&" + UrlEncode(String.Join("&", oAuthSettings.ToArray()));

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            // tokenSecret must not be null, because UrlEncode calls Replace on it.
            hmacsha1.Key = System.Text.Encoding.UTF8.GetBytes(ConsumerAdminSecret + "&" + UrlEncode(tokenSecret));
            String oauth_signature = System.Convert.ToBase64String(hmacsha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(signature_base_string)));
            // Appended after signing, so the signature is not part of the signed text. It goes
            // last in the URL, outside the sorted order.
            oAuthSettings.Add("oauth_signature=" + UrlEncode(oauth_signature));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseURL + "?" + String.Join("&", oAuthSettings.ToArray()));
            request.Method = "GET";
            XmlDocument document = new XmlDocument();
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // Load reads the possibly decompressed stream before the using block closes the
                // response.
                document.Load(uncompressResponse(response));
            }
            return document;
        }

        /// <summary>
        /// Returns a same-size copy drawn one pixel up and to the left on a violet background. The
        /// source's top row and left column fall off, and a one-pixel violet strip shows along the
        /// right and bottom edges. The source image is not disposed.
        /// </summary>
        public static Image improveImage(Image avatar)
        {
            Image thumb_image= new Bitmap(avatar.Width,avatar.Height);
            using (Graphics g = Graphics.FromImage(thumb_image))
            {
                g.Clear(Color.Violet);
                g.DrawImage(avatar, new Rectangle(-1, -1, avatar.Width, avatar.Height),
                     new Rectangle(0, 0, avatar.Width, avatar.Height), GraphicsUnit.Pixel);

            }
            return thumb_image;
        }

        /// <summary>
        /// Shrinks an image that exceeds maxSize in either dimension onto a new maxSize bitmap with
        /// a violet background, keeping the aspect ratio. An image that already fits is returned as
        /// the same instance. A null image throws ArgumentNullException.
        /// </summary>
        public static Image ResizePicture(Image image, System.Drawing.Size maxSize)
        {
            if (image == null) throw new ArgumentNullException("image", @"Null passed to ResizePictureToMaximum");

            if (image.Width > maxSize.Width || image.Height > maxSize.Height)
            {
                    Image thumb_image = new Bitmap(maxSize.Width, maxSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                    using (Graphics g = Graphics.FromImage(thumb_image))
                    {
                        g.Clear(Color.Violet);

                        double maxWidth = maxSize.Width;
                        double maxHeight = maxSize.Height;

                        double sourceWidth = image.Width;
                        double sourceHeight = image.Height;

                        // Scale factor per axis; the smaller one fits the image. For 200x100 into
                        // 100x100, nPercentW is 0.5 and nPercentH is 1.0.
                        double nPercentW = (maxWidth / sourceWidth);
                        double nPercentH = (maxHeight / sourceHeight);
                        int destWidth = maxSize.Width;
                        int destHeight = maxSize.Height;
                        // When nPercentW is larger, as for a tall 100x200 image with factors 1.0
                        // and 0.5, the width shrinks to ceil(100 * 0.5) = 50. Equal factors keep
                        // both sides at maxSize.
                        if (nPercentW > nPercentH)
                        {
                            destWidth = (int)Math.Ceiling(image.Width * nPercentH);
                        }
                        else if (nPercentH > nPercentW)
                        {
                            // In the 200x100 case nPercentH is larger, so destHeight becomes
                            // ceil(100 * 0.5) = 50 and destWidth stays 100.
                            destHeight = (int)Math.Ceiling(image.Height * nPercentW);
                        }

                        // Drawn at -1,-1 like improveImage. The unused part of the bitmap stays
                        // violet: on the right for a tall image, at the bottom for a wide one.
                        g.DrawImage(image, new Rectangle(-1, -1, destWidth , destHeight ),
                    new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);

                    }


                    return thumb_image;
            }
            return image;
        }

        /// <summary>
        /// Loads the stored credentials and builds the ten top-level items, or asks for a login and
        /// tries again.
        /// </summary>
        private void generateItems()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The file's presence alone decides between loading the stored token and asking for a
            // login; its contents are not checked first.
            if (File.Exists(currentFolderPath + "/config.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(currentFolderPath + "/config.xml");

                // SelectSingleNode returns null for a missing node, so a file lacking any of these
                // three elements throws here, and this method does not catch it.
                String encrypted_token = doc.SelectSingleNode("/config/userinfo/token").InnerText;
                String encrypted_token_scr = doc.SelectSingleNode("/config/userinfo/token_secret").InnerText;
                userid = doc.SelectSingleNode("/config/userinfo/userid").InnerText;
                // Both values are stored in the Base64 form EncryptString produces. Decrypting
                // them here fills the statics that every fetcher signs with.
                Access_Token = DecryptString(encrypted_token, ConfigPassphrase);
                Access_Token_Secret = DecryptString(encrypted_token_scr, ConfigPassphrase);
                SenseColors.List_Background = Color.FromArgb(255, 255, 255);

                //Beginning all the Items with icons and text



                pings = new SensePanelMoreItem();
                // The seven SensePanelMoreItem sections start empty. OnBeforeShowItemChildren
                // matches their PrimaryText exactly, so each text here must stay in step with a
                // case label there.
                pings.ButtonAnimation = false;
                pings.ProcessEntireButton = true;
                pings.PrimaryText = "Pings";
                pings.Thumbnail = global::winmo_hyves.Properties.Resources.pings_icon;
                // Items appear in the list in the order they are added.
                senseListCtrl.AddItem(pings);
                
                              

                scraps = new SensePanelMoreItem();
                scraps.ButtonAnimation = false;
                scraps.ProcessEntireButton = true;
                scraps.PrimaryText = "Scraps";
                scraps.Thumbnail = global::winmo_hyves.Properties.Resources.scraps_icon ;
                senseListCtrl.AddItem(scraps);

                buzz = new SensePanelMoreItem();
                buzz.ButtonAnimation = false;
                buzz.ProcessEntireButton = true;
                buzz.PrimaryText = "Buzz";
                buzz.Thumbnail = global::winmo_hyves.Properties.Resources.buzz_icon;
                senseListCtrl.AddItem(buzz);
                
                albums = new SensePanelMoreItem();
                albums.ButtonAnimation = false;
                albums.ProcessEntireButton = true;
                albums.PrimaryText = "My Albums";
                albums.Thumbnail = global::winmo_hyves.Properties.Resources.albums_icon;
                senseListCtrl.AddItem(albums);

                hyves = new SensePanelMoreItem();
                hyves.ButtonAnimation = false;
                hyves.ProcessEntireButton = true;
                hyves.PrimaryText = "Hyves";
                hyves.Thumbnail = global::winmo_hyves.Properties.Resources.hyves_icon;
                senseListCtrl.AddItem(hyves);

                www = new SensePanelMoreItem();
                www.ButtonAnimation = false;
                www.ProcessEntireButton = true;
                www.PrimaryText = "WWW's";
                www.Thumbnail = global::winmo_hyves.Properties.Resources.www_icon;
                senseListCtrl.AddItem(www);

                profile_page = new SensePanelMoreItem();
                profile_page.ButtonAnimation = false;
                profile_page.ProcessEntireButton = true;
                profile_page.PrimaryText = "Profile";
                profile_page.Thumbnail = global::winmo_hyves.Properties.Resources.profile_icon2;
                senseListCtrl.AddItem(profile_page);

                // Friends, Create new WWW and Upload image are plain items. Their OnClick opens a
                // dialog or the WWW panel instead of expanding.
                friends = new SensePanelItem();
                friends.ButtonAnimation = false;
                friends.PrimaryText = "Friends";
                friends.Thumbnail = global::winmo_hyves.Properties.Resources.friends_icon;
                friends.OnClick += new SensePanelItem.ClickEventHandler(OnClickGeneric_friends);
                senseListCtrl.AddItem(friends);

                create_WWW = new SensePanelItem();
                create_WWW.PrimaryText = "Create new WWW";
                create_WWW.Thumbnail = global::winmo_hyves.Properties.Resources.create_new_www_icon;
                create_WWW.ButtonAnimation = true;
                create_WWW.OnClick += new SensePanelItem.ClickEventHandler(OnClickGeneric_www);
                senseListCtrl.AddItem(create_WWW);

                upload_pic = new SensePanelItem();
                upload_pic.PrimaryText = "Upload image";
                upload_pic.Thumbnail = global::winmo_hyves.Properties.Resources.upload_icon;
                upload_pic.ButtonAnimation = true;
                upload_pic.OnClick += new SensePanelItem.ClickEventHandler(OnClickGeneric_upload);
                senseListCtrl.AddItem(upload_pic);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // Lets the list paint with the new items before control returns to the message
                // loop.
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // Shown modally. After it closes, the list is cleared and generateItems calls
                // itself, so the login dialog keeps coming back until config.xml exists.
                Login loginDialog = new Login();
                loginDialog.Owner = this;
                loginDialog.ShowDialog();

                senseListCtrl.Clear();
                generateItems();
            }

        }

        /// <summary>
        /// Turns notification LED 1 on for 50 ms as tap feedback. The sleep blocks the UI thread
        /// for that time.
        /// </summary>
        private void thrillMe()
        {
            Led notificationLed = new Led();

            notificationLed.SetLedStatus(1, Led.LedState.On);
            System.Threading.Thread.Sleep(50);
            notificationLed.SetLedStatus(1, Led.LedState.Off);
        }

        #endregion

        //Click Events

        #region Pings
        private void getPings()
        {

            // The wait cursor plus DoEvents makes the cursor appear before the blocking request
            // starts.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();

            // Unix time in whole seconds, sent as oauth_timestamp.
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            // First batch call: up to 50 pings on page 1 addressed to the logged-in user, with the
            // ping body as the response field.
            string ha_method1 = "ha_method=pings.getByTargetUser&target_userid=" + userid + "&ha_resultsperpage=50&ha_page=1&ha_responsefields=displaybody&ha_fancylayout=false&ha_format=xml&ha_version=2.0";
            // Second batch call: fetches the user records whose ids are later matched to each
            // ping's author. Its field list is already '%2C'-separated.
            string ha_method2 = "ha_method=users.get&userid=0(userid)&ha_responsefields=cityname%2Ccountryname%2Cprofilepicture%2Cwhitespaces%2Conmymind%2Cscrapscount%2Ctestimonialscount%2Crespectscount%2Cfancylayouttag%2Cprofilevisible%2Cscrapsvisible%2Ccommentscount%2Ctags%2Cgeolocation%2Cviewscount%2Cusertypes%2Crelationtype%2Caboutme%2Cmobileurl%2Corgandonor&ha_fancylayout=false&ha_format=xml&ha_version=2.0";

            // Both calls go into one batch request, joined by an encoded comma. UrlEncode escapes
            // the '%' already in the field lists, so '%2C' travels as '%252C', and the whole value
            // is encoded once more inside the signed text.
            oAuthSettings.Add("request=" + UrlEncode(ha_method1) + UrlEncode(",") + UrlEncode(ha_method2));
            oAuthSettings.Add("ha_method=batch.process");
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            // Inlined copy of the signing done in CallApi. The sorted list is joined once for
            // signing, then joined again with the signature added to build the URL.
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            // The key is the consumer secret, '&', and the URL-encoded token secret.
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            // Base64 output can contain '+', '/' and '=', which UrlEncode escapes before the value
            // goes into the query string.
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());

            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                // Only this fetcher and CallApi read through uncompressResponse; the other
                // fetchers read the raw response stream.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream responseStream = uncompressResponse(response);

                StreamReader responseStreamReader = new StreamReader(responseStream, Encoding.UTF8);
                ResponseString = responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                mainScreenInfo = new XmlDocument();
                mainScreenInfo.LoadXml(ResponseString);
                XmlElement root = mainScreenInfo.DocumentElement;


                // Both element lists come from the same batch reply: pings from the first call,
                // users from the second.
                XmlNodeList nodeList = root.GetElementsByTagName("ping");
                XmlNodeList nodeList2 = root.GetElementsByTagName("user");

                // Counts the pings to size the text and author arrays, one slot per ping, indexed
                // by counter.
                int counter = 0;
                foreach (XmlNode node in nodeList)
                    counter++;
                String[] ping_tekst = new string[counter] ;
                String[] ping_maker = new string[counter];
                String ping_portrait = "";
                counter=0;
                String ping_maker_id = "";
              

                // The divider is added before the items, so from here on Children is non-empty and
                // OnBeforeShowItemChildren will not fetch this section again, even if a later step
                // throws. A failure in GetResponse above leaves Children empty, so the next
                // expansion retries.
                pings.Children.Add(new SensePanelDividerItem("Divider10", "Pings"));

                foreach (XmlNode node in nodeList)
                {
                    //Pakken we alles van de node pings

                    ping_maker_id = node.ChildNodes.Item(2).InnerText;
                    // Positional access: child 1 of a ping holds its text and child 2 its author's
                    // id. A change in the reply's element order breaks these indices.
                    ping_tekst[counter] = node.ChildNodes.Item(1).InnerText;

                    // A ping yields one item for each user node with the same id, and none if no
                    // user node matches.
                    foreach (XmlNode node2 in nodeList2)
                    {
                        if (ping_maker_id == node2.ChildNodes.Item(0).InnerText)
                        {
                            // User child 3 is the display name, and the path 20, 12, 2 leads to
                            // the portrait URL. getScraps, getBuzz and showUserInfo use the same
                            // positions.
                            ping_maker[counter] = node2.ChildNodes.Item(3).InnerText;
                            ping_portrait = node2.ChildNodes.Item(20).ChildNodes.Item(12).ChildNodes.Item(2).InnerText;

                            SensePanelItem pingItem = new SensePanelItem();
                            pingItem.PrimaryText = ping_maker[counter];
                            pingItem.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.ForceItemHeight;
                            pingItem.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                            // Name is '<counter>-<userid>', e.g. '3-abc'. OnClickGeneric splits it
                            // on '-' and takes the second part as friendUserid; the counter keeps
                            // names distinct between pings by the same author.
                            pingItem.Name = counter.ToString() + "-" + node2.ChildNodes.Item(0).InnerText;
                            // Newlines become spaces and carriage returns are dropped, so the text
                            // lays out as one paragraph.
                            pingItem.SecondaryText = ping_tekst[counter].Replace("\n", " ").Replace("\r", "");
                            pingItem.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Center;

                            // Grows the item by 16 pixels for each full 35 characters. 34
                            // characters keep the base height of 130; 100 characters give 100 / 35
                            // = 2 and a height of 162.
                            int height = ping_tekst[counter].Length / 35;
                            pingItem.Height = 130;
                            if (height >= 1)
                            {
                                pingItem.Height += height * 16;
                            }

                            // Tag keeps the portrait URL, which is downloaded only when the item
                            // is tapped.
                            pingItem.Tag = ping_portrait;
                            pingItem.OnClick += new SensePanelItem.ClickEventHandler(this.OnClickGeneric); 
                            pings.Children.Add(pingItem);

                           
                        }
                    }
                    counter++;
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
            catch (Exception e)
            {
                // Any failure, network or parsing, ends in a message box tagged with this code and
                // a cursor reset; nothing is rethrown.
                MessageBox.Show(e.Message + " Code: Ping-1");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();
            }
        }
        #endregion

        #region Scraps
        /// <summary>
        /// Same request pattern as getPings, for the user's scraps. The reply is read without
        /// uncompressResponse, with the reader's default encoding detection.
        /// </summary>
        private void getScraps()
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            // Up to 50 scraps on page 1 addressed to the logged-in user.
            string ha_method1 = "ha_method=users.getScraps&target_userid=" + userid + "&ha_resultsperpage=50&ha_page=1&ha_fancylayout=false&ha_format=xml&ha_version=2.0";
            string ha_method2 = "ha_method=users.get&userid=0(userid)&ha_responsefields=cityname%2Ccountryname%2Cprofilepicture%2Cwhitespaces%2Conmymind%2Cscrapscount%2Ctestimonialscount%2Crespectscount%2Cfancylayouttag%2Cprofilevisible%2Cscrapsvisible%2Ccommentscount%2Ctags%2Cgeolocation%2Cviewscount%2Cusertypes%2Crelationtype%2Caboutme%2Cmobileurl%2Corgandonor&ha_fancylayout=false&ha_format=xml&ha_version=2.0";

            oAuthSettings.Add("request=" + UrlEncode(ha_method1) + UrlEncode(",") + UrlEncode(ha_method2));
            oAuthSettings.Add("ha_method=batch.process");
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));



            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());
            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                ResponseString = responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                mainScreenInfo = new XmlDocument();
                mainScreenInfo.LoadXml(ResponseString);
                XmlElement root = mainScreenInfo.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("scrap");
                XmlNodeList nodeList2 = root.GetElementsByTagName("user");

                int counter = 0;
                foreach (XmlNode node in nodeList)
                    counter++;
                String[] scrap_tekst = new string[counter];
                String[] scrap_maker = new string[counter];
                String scrap_portrait = "";
                String scrap_maker_id;
                String scrap_text;
                String scrap_text2;
              
                String scrap_text3;

                counter = 0;


                scraps.Children.Add(new SensePanelDividerItem("Divider11", "Scraps"));
                foreach (XmlNode node in nodeList)
                {
                    // Scrap child 1 is the author id and child 3 the body.
                    scrap_maker_id = node.ChildNodes.Item(1).InnerText;
                    scrap_text = node.ChildNodes.Item(3).InnerText;
                    // Only the first gadget block is cut, and when one was, a marker is prefixed.
                    // For example, 'hi [gadget]x[/gadget]' becomes '[Gadget cannot be displayed]hi
                    // '.
                    scrap_text2 = removeGadgets(scrap_text);

                    if (!scrap_text2.Equals(scrap_text))
                    {
                        scrap_text2 = "[Gadget cannot be displayed]" + scrap_text2;
                    }
                    // Same for the first media tag. The media marker is prefixed to the already
                    // marked text, so a scrap with both becomes '[Media cannot be
                    // displayed][Gadget cannot be displayed]...'.
                    scrap_text3 = removeMedia(scrap_text2);
                    if (!scrap_text2.Equals(scrap_text3))
                    {
                        scrap_text2 = "[Media cannot be displayed]" + scrap_text3;
                    }
                    scrap_tekst[counter] = scrap_text2;
                    foreach (XmlNode node2 in nodeList2)
                    {
                        if (scrap_maker_id == node2.ChildNodes.Item(0).InnerText)
                        {
                            
                            scrap_maker[counter] = node2.ChildNodes.Item(3).InnerText;
                            scrap_portrait = node2.ChildNodes.Item(20).ChildNodes.Item(12).ChildNodes.Item(2).InnerText;

                            SensePanelItem scrapItem = new SensePanelItem();
                            scrapItem.PrimaryText = scrap_maker[counter];
                            scrapItem.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.ForceItemHeight;
                            scrapItem.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                            // Same '<counter>-<userid>' naming as in getPings, read back by
                            // OnClickGeneric.
                            scrapItem.Name = counter.ToString() + "-" + node2.ChildNodes.Item(0).InnerText;
                            scrapItem.SecondaryText = scrap_tekst[counter].Replace("\n", " ").Replace("\r", "");
                            scrapItem.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Center;

                            // Height is computed from the marked text, so the markers count toward
                            // the 35-character steps.
                            int height = scrap_tekst[counter].Length / 35;
                            scrapItem.Height = 130;
                            if (height >= 1)
                            {
                                scrapItem.Height += height * 16;
                            }

                            scrapItem.Tag = scrap_portrait;
                            scrapItem.OnClick += new SensePanelItem.ClickEventHandler(this.OnClickGeneric); 

                            scraps.Children.Add(scrapItem);

                          
                        }
                    }
                    counter++;
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "Code:scraps-1");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
        }
        #endregion

        #region Buzz
        /// <summary>
        /// Fetches up to 100 friends' buzz entries together with their creators' user records in
        /// one batch. Each entry's text is rewritten according to its type, and one item is added
        /// per matching creator.
        /// </summary>
        private void getBuzz()
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            string ha_method1 = "ha_method=buzz.getForFriends&ha_resultsperpage=100&ha_page=1&ha_fancylayout=false&ha_format=xml&ha_version=2.0";
            string ha_method2 = "ha_method=users.get&userid=0(creator_userid)&ha_responsefields=cityname%2Ccountryname%2Cprofilepicture%2Cwhitespaces%2Conmymind%2Cscrapscount%2Ctestimonialscount%2Crespectscount%2Cfancylayouttag%2Cprofilevisible%2Cscrapsvisible%2Ccommentscount%2Ctags%2Cgeolocation%2Cviewscount%2Cusertypes%2Crelationtype%2Caboutme%2Cmobileurl%2Corgandonor&ha_fancylayout=false&ha_format=xml&ha_version=2.0";

            oAuthSettings.Add("request=" + UrlEncode(ha_method1) + UrlEncode(",") + UrlEncode(ha_method2));
            oAuthSettings.Add("ha_method=batch.process");
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());

            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                ResponseString = responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                buzzInfo = new XmlDocument();
                buzzInfo.LoadXml(ResponseString);

                XmlElement root = buzzInfo.DocumentElement;

                XmlNodeList nodeList = root.GetElementsByTagName("buzz");
                XmlNodeList nodeList2 = root.GetElementsByTagName("user");

                int counter = 0;
                foreach (XmlNode node in nodeList)
                    counter++;
                String[] buzz_tekst = new string[counter];
                String buzz_maker = "";
                String buzz_portrait = "";
                String buzz_soort ="";
                String buzz_tekst2 ="";
                String buzz_albumnaam="";
                String buzz_profile_id="";
                counter = 0;


                buzz.Children.Add(new SensePanelDividerItem("Divider12", "Buzz"));
                foreach (XmlNode node in nodeList)
                {
                    // Buzz child 3, then its child 2, holds the creator id. Child 1 is the type
                    // string and child 8 the raw text.
                    buzz_profile_id = node.ChildNodes.Item(3).ChildNodes.Item(2).InnerText;
                    buzz_soort = node.ChildNodes.Item(1).InnerText;
                    buzz_tekst[counter] = node.ChildNodes.Item(8).InnerText;
                    // Types without a branch below keep this raw text unchanged.
                    buzz_tekst2 = buzz_tekst[counter];
                     
                    //Buzz message heeft waarde "media" dus bevat albumnaam
                    if (buzz_soort == "media")
                    {   
                        // Media: cuts the hyver name span, takes the album name from the url tag,
                        // and replaces the whole text with a fixed sentence ending in that name,
                        // e.g. '... in de album Holiday'.
                        buzz_tekst2=removecompleteHyvertag(buzz_tekst[counter]);
                        buzz_albumnaam = ExtractAlbumNaam(buzz_tekst2);

                        String albumnaam2 = node.ChildNodes.Item(2).ChildNodes.Item(2).InnerText;
                        buzz_tekst2 = "heeft nieuwe fotos geplaatst in de album " + buzz_albumnaam;
                    }
                    //Buzz message heeft waarde "www" dus verwijderen we eerst de hyvertag om daarna al
                    //de overige tags te verwijderen.
                    else if (buzz_soort == "www")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        // removeTag drops at least one '[' per call, so this loop always ends;
                        // unclosed brackets are removed one at a time.
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }
                    }
                    //Buzz message heeft waarde "friendship" dus verwijderen we eerst de hyvertag om daarna al
                    //de overige hyvertags te verwijderen.
                    else if (buzz_soort == "friendship")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        // Each pass removes one opening and one closing hyver tag, keeping the
                        // names between them.
                        while (buzz_tekst2.IndexOf("[hyver") > 0 || buzz_tekst2.IndexOf("[/hyver") > 0)
                        {
                            buzz_tekst2= removebeginHyvertag(buzz_tekst2);
                            buzz_tekst2 = removeendHyvertag(buzz_tekst2); 
                        }
                    }
                    //Buzz message heeft waarde "blog" Er is geen methode om "blog" berichten op te halen.
                    else if (buzz_soort == "blog")
                    {
                        // Blog and gadget entries get a fixed placeholder instead of their text.
                        buzz_tekst2 = "[Blog not supported yet.]";
                    }
                    //Buzz message heeft waarde "gadget" Momenteel nog geen oplossing voor Gadgets...
                    else if (buzz_soort == "gadget")
                    {
                        buzz_tekst2 = "[Gadget cannot be displayed.]";
                    }
                    //Buzz message heeft waarde "group" dus verwijderen we eerst de hyvertag om daarna de url tags
                    //te verwijderen.
                    else if (buzz_soort == "group")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        // Group: after the hyver span is cut, the first url opening and closing
                        // tags are removed, leaving the link text.
                        buzz_tekst2 = removebeginUrltag(buzz_tekst2);
                        buzz_tekst2 = removeendUrltag(buzz_tekst2);
                    }
                    //Buzz message heeft waarde "comment" dus verwijderen we eerst de hyvertag om daarna al de overige tags te verwijderen
                    else if (buzz_soort == "comment")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }
                    }
                    //Buzz message heeft waarde "event" dus verwijderen we eerst de hyvertag om daarna de <a href tag te verwijderen
                    //en de </a> tag om daarna alles overige te verwijderen.
                    else if (buzz_soort == "event")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        // Event: removes the first HTML anchor pair, adds ':' after every 'event'
                        // in the text, then strips the remaining bracket tags.
                        buzz_tekst2 = aTag(buzz_tekst2);
                        buzz_tekst2 = endaTag(buzz_tekst2);
                        buzz_tekst2 = buzz_tekst2.Replace("event", "event:");
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }

                    }
                    //Buzz message heeft waarde "hangout" dus verwijderen we eerst de hyvertag om daarna
                    //de overige tags te verwijderen.
                    else if (buzz_soort == "hangout")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        // Adds ':' after every occurrence of 'hangout', not only the first.
                        buzz_tekst2 = buzz_tekst2.Replace("hangout", "hangout:");
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }
                    }
                    //Buzz message heeft waarde "tip" dus verwijderen we eerst de hyvertag om daarna al de overige tags te verwijderen
                    else if (buzz_soort == "tip")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }
                    }
                    //Buzz message heeft waarde "thread" dus verwijderen we eerst de hyvertag om daarna al de overige tags te verwijderen
                    else if (buzz_soort == "thread")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }
                    }
                    //Buzz message heeft waarde "respect" dus verwijderen we eerst de hyvertag om daarna al de overige tags te verwijderen
                    else if (buzz_soort == "respect")
                    {
                        buzz_tekst2 = removecompleteHyvertag(buzz_tekst[counter]);
                        while (buzz_tekst2.IndexOf("[") >= 0)                              //remove [u], [i] etc
                        {
                            buzz_tekst2 = removeTag(buzz_tekst2);
                        }
                    }

                    foreach (XmlNode node2 in nodeList2)
                    {
                        // The creator id is compared with user child 0, the same match as in
                        // getPings.
                        if (buzz_profile_id == node2.ChildNodes.Item(0).InnerText)
                        {
                            
                            buzz_maker = node2.ChildNodes.Item(3).InnerText;
                            buzz_portrait = node2.ChildNodes.Item(20).ChildNodes.Item(12).ChildNodes.Item(2).InnerText;

                            SensePanelItem buzzItem = new SensePanelItem();
                            buzzItem.PrimaryText = buzz_maker;
                            buzzItem.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.ForceItemHeight;
                            buzzItem.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                            buzzItem.Name = counter.ToString() + "-" + node2.ChildNodes.Item(0).InnerText;
                            buzzItem.SecondaryText = buzz_tekst2.Replace("\n", " ").Replace("\r", "");
                            buzzItem.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Center;

                            // Height is computed from the rewritten text, not the raw one.
                            int height = buzz_tekst2.Length / 35;
                            buzzItem.Height = 130;
                            if (height >= 1)
                            {
                                buzzItem.Height += height * 16;
                            }

                            buzzItem.Tag = buzz_portrait;
                            buzzItem.OnClick += new SensePanelItem.ClickEventHandler(this.OnClickGeneric);
                            buzz.Children.Add(buzzItem);

                            
                        }
                    }
                    counter++;
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
            catch (Exception e)
            {

                // A failure before the divider is added leaves the section empty, so the next
                // expansion fetches again.
                MessageBox.Show(e.Message + "Code:buzz-1");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();
            }
        }
        #endregion

        #region set menu items

        /// <summary>
        /// Reads a file whole into a MemoryStream buffer and lets the imaging factory decode that
        /// buffer into an IImage.
        /// </summary>
        private Microsoft.Drawing.IImage _getIImageFromFile(string file)
        {
            System.IO.FileStream fs = System.IO.File.OpenRead(file);
            Microsoft.Drawing.IImage img;
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // SetLength sizes the underlying buffer, so GetBuffer returns an array the single Read
            // can fill directly.
            ms.SetLength(fs.Length);
            fs.Read(ms.GetBuffer(), 0, (int)fs.Length);

            using (ms)
            {
                Microsoft.Drawing.ImagingFactory.GetImaging().
                    CreateImageFromBuffer(ms.GetBuffer(),
                    (uint)ms.Length,
                    Microsoft.Drawing.BufferDisposalFlag.BufferDisposalFlagDefault,
                    out img);
            }
            return img;
        }

        /// <summary>
        /// Handles taps on ping, scrap and buzz items. It records the author id, replaces the
        /// item's thumbnail with the downloaded portrait, then opens the Profile/Album context
        /// menu.
        /// </summary>
        private void OnClickGeneric(object Sender)
        {
            Led notificationLed = new Led();

            notificationLed.SetLedStatus(1, Led.LedState.On);
            System.Threading.Thread.Sleep(50);
            notificationLed.SetLedStatus(1, Led.LedState.Off);


            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();

            // Taken before the download, so the context menu still acts on this user if the
            // download fails.
            friendUserid = (Sender as SensePanelItem).Name.Split(new char[] { '-' })[1];

            System.Windows.Forms.Application.DoEvents();
            
            try
            {
                // Tag holds the portrait URL stored by getPings, getScraps or getBuzz.
                System.Net.HttpWebRequest webRequest = System.Net.WebRequest.Create((Sender as SensePanelItem).Tag.ToString()) as HttpWebRequest;
                webRequest.Accept = "*/*";
                // Sends the same HTTP 1.0 request and mobile-device header set as getImage.
                webRequest.ProtocolVersion = HttpVersion.Version10;
                webRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                webRequest.Headers.Add("Accept-Language", "en-us");
                webRequest.Headers.Add("UA-color", "color16");
                webRequest.Headers.Add("UA-CPU", "ARM");
                webRequest.Headers.Add("UA-OS", "Windows CE (Pocket PC) - Version 5.2");
                webRequest.Headers.Add("UA-pixels", "480x800");
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; Windows Phone 6.5)";
                webRequest.ProtocolVersion = HttpVersion.Version10;


                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                Stream responseStream = webResponse.GetResponseStream();
            
                // Decoded straight from the response stream, which stays open until the Bitmap
                // constructor returns.
                System.Drawing.Image realAvatarImage = new Bitmap(responseStream);
                responseStream.Close();
                webResponse.Close();

                // Applies the same one-pixel shift onto violet as improveImage, done inline. The
                // full-size download is disposed afterwards, and the copy becomes the thumbnail.
                Image resizedAvatarImage = new Bitmap(realAvatarImage.Width, realAvatarImage.Height);

                using (Graphics g = Graphics.FromImage(resizedAvatarImage))
                {
                    g.Clear(Color.Violet);
                    g.DrawImage(realAvatarImage, new Rectangle(-1, -1, realAvatarImage.Width, realAvatarImage.Height),
                         new Rectangle(0, 0, realAvatarImage.Width, realAvatarImage.Height), GraphicsUnit.Pixel);

                }
                realAvatarImage.Dispose();
                (Sender as SensePanelItem).Thumbnail = resizedAvatarImage;
            }
            catch (Exception e)
            {
                // A failed download keeps the old thumbnail and still falls through to the context
                // menu.
                MessageBox.Show(e.Message + " (Code:C1)");
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            System.Windows.Forms.Application.DoEvents();

            // The menu pops up at the list's top-left corner, not at the tapped item.
            contextMenu1.Show(senseListCtrl, new System.Drawing.Point());

        }

        /// <summary>
        /// Handles taps on hub items. It does the same LED pulse and thumbnail replacement as
        /// OnClickGeneric, using the hub picture URL in Tag, but does not set friendUserid or show
        /// a menu.
        /// </summary>
        private void OnClickGeneric_hyves(object Sender)
        {
            Led notificationLed = new Led();

            notificationLed.SetLedStatus(1, Led.LedState.On);
            System.Threading.Thread.Sleep(50);
            notificationLed.SetLedStatus(1, Led.LedState.Off);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();

            System.Windows.Forms.Application.DoEvents();

            try
            {
                System.Net.HttpWebRequest webRequest = System.Net.WebRequest.Create((Sender as SensePanelItem).Tag.ToString()) as HttpWebRequest;
                webRequest.Accept = "*/*";
                webRequest.ProtocolVersion = HttpVersion.Version10;
                webRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                webRequest.Headers.Add("Accept-Language", "en-us");
                webRequest.Headers.Add("UA-color", "color16");
                webRequest.Headers.Add("UA-CPU", "ARM");
                webRequest.Headers.Add("UA-OS", "Windows CE (Pocket PC) - Version 5.2");
                webRequest.Headers.Add("UA-pixels", "480x800");
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; Windows Phone 6.5)";
                webRequest.ProtocolVersion = HttpVersion.Version10;


                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                Stream responseStream = webResponse.GetResponseStream();

                System.Drawing.Image realAvatarImage = new Bitmap(responseStream);
                responseStream.Close();
                webResponse.Close();

                Image resizedAvatarImage = new Bitmap(realAvatarImage.Width, realAvatarImage.Height);

                using (Graphics g = Graphics.FromImage(resizedAvatarImage))
                {
                    g.Clear(Color.Violet);
                    g.DrawImage(realAvatarImage, new Rectangle(-1, -1, realAvatarImage.Width, realAvatarImage.Height),
                         new Rectangle(0, 0, realAvatarImage.Width, realAvatarImage.Height), GraphicsUnit.Pixel);

                }
                realAvatarImage.Dispose();
                (Sender as SensePanelItem).Thumbnail = resizedAvatarImage;
            }
            catch (Exception e)
            {
                // Errors here are reported with code H2, and the cursor is reset below.
                MessageBox.Show(e.Message + " (Code:H2)");
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            System.Windows.Forms.Application.DoEvents();

        }

        #endregion

        #region Albums
        /// <summary>
        /// Lists the logged-in user's albums with a single call, not a batch. Each item's Tag holds
        /// the album id that OnClickGeneric_albums hands to Media.
        /// </summary>
        private void getAlbums()
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            // The method and userid are separate signed parameters rather than an encoded batch
            // request.
            oAuthSettings.Add("ha_method=albums.getByUser");
            oAuthSettings.Add("userid=" + userid);
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());
            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                ResponseString = responseStreamReader.ReadToEnd();


                response.Close();
                responseStreamReader.Close();




                // Parsed into a local document; unlike the other fetchers, this one does not touch
                // mainScreenInfo.
                XmlDocument document = new XmlDocument();
                document.LoadXml(ResponseString);

                XmlElement root = document.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("album");

                int counter = 0;


                albums.Children.Add(new SensePanelDividerItem("Divider13", "Albums"));
                foreach (XmlNode node in nodeList)
                {
                    SensePanelItem albumitem = new SensePanelItem();
                    // Album child 1 is the title, child 0 the id, and child 2 the image count
                    // shown as secondary text.
                    albumitem.PrimaryText = node.ChildNodes.Item(1).InnerText;
                    // Name is only the counter here. No user id is needed, because album taps do
                    // not go through OnClickGeneric.
                    albumitem.Name = counter.ToString();
                    albumitem.Tag = node.ChildNodes.Item(0).InnerText;
                    albumitem.ButtonAnimation = true;

                    albumitem.Thumbnail = global::winmo_hyves.Properties.Resources.album_icon;
                    albumitem.SecondaryText = node.ChildNodes.Item(2).InnerText + " images";
                    albumitem.OnClick += new SensePanelItem.ClickEventHandler(this.OnClickGeneric_albums);
                    albums.Children.Add(albumitem);


                    counter++;
                }
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "(Code:A1)");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
        }

        /// <summary>
        /// Shows the wait panel, opens the Media dialog for the tapped album modally, and hides the
        /// panel once that dialog closes.
        /// </summary>
        private void OnClickGeneric_albums(object Sender)
        {
            String nameArgs = (Sender as SensePanelItem).Tag.ToString();
            panel3.Visible = true;
            // DoEvents paints the wait panel before the Media dialog is created.
            System.Windows.Forms.Application.DoEvents();

            Media album = new Media(nameArgs);
            album.Owner = this;
            album.ShowDialog();
            panel3.Visible = false;
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion
        /// <summary>
        /// Pulses the LED, then opens the friends dialog modally.
        /// </summary>
        private void OnClickGeneric_friends(object Sender)
        {
            thrillMe();
            Form2 friends = new Form2();
            friends.Owner = this;
            friends.ShowDialog();
        }

        /// <summary>
        /// Pulses the LED, then opens the upload dialog modally.
        /// </summary>
        private void OnClickGeneric_upload(object Sender)
        {
            thrillMe();
            Uploader uploader = new Uploader();
            uploader.Owner = this;
            uploader.ShowDialog();
        }

        #region WWW

        /// <summary>
        /// Loads the user's latest WWW entries. It runs on the first expansion and again after
        /// createWWW, so it clears the section itself before adding items.
        /// </summary>
        private void getwww()
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            oAuthSettings.Add("ha_method=wwws.getByUser");
            oAuthSettings.Add("userid=" + userid);
            // At most ten entries are requested.
            oAuthSettings.Add("ha_resultsperpage=10");
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());
            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                ResponseString = responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                mainScreenInfo = new XmlDocument();
                mainScreenInfo.LoadXml(ResponseString);

                XmlElement root = mainScreenInfo.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("www");

                String emotion="";
                String whiteIdText="";
                String created="";
                DateTime asDateTime;
                // Cleared here because createWWW calls this method on a section that already has
                // children.
                www.Children.Clear();
                this.senseListCtrl.Refresh();
                System.Windows.Forms.Application.DoEvents();

                // The first entry goes under 'Huidige WWW'; after it, one 'Vorige WWW's' divider
                // heads the rest.
                www.Children.Add(new SensePanelDividerItem("Divider1", "Huidige WWW"));
                int counter = 0;
                foreach (XmlNode node in nodeList)
                {
                    // WWW child 1 is the emotion text, child 2 the place, and child 6 the creation
                    // time in Unix seconds.
                    emotion = node.ChildNodes.Item(1).InnerText;
                    whiteIdText = node.ChildNodes.Item(2).InnerText;
                    created = node.ChildNodes.Item(6).InnerText;

                    DateTime dt = new DateTime(1970, 1, 1);
                    // Seconds are added to the epoch without time-zone conversion. A value of
                    // 90061 is one day, one hour, one minute and one second past the epoch, so the
                    // title reads day 2 of month 1 at 1:1:1; no part is zero-padded.
                    asDateTime = dt.AddSeconds(double.Parse(created));

                    SensePanelItem wwwitem = new SensePanelItem();
                        wwwitem.PrimaryText = "WWW van: " + asDateTime.Day.ToString() + "-" + asDateTime.Month.ToString() + "-" + asDateTime.Year.ToString()
                            + " om " + asDateTime.Hour.ToString() + ":" + asDateTime.Minute.ToString() + ":" + asDateTime.Second.ToString();
                    wwwitem.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.ForceItemHeight;
                    wwwitem.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                    wwwitem.ButtonAnimation = true;
                    wwwitem.SecondaryText = emotion + " @" + whiteIdText;
                    wwwitem.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Center;

                    // Height grows 16 pixels for each full 35 characters of 'emotion @place', on
                    // top of the item's default height.
                    int height = wwwitem.SecondaryText.Length  / 35;
                    if (height >= 1)
                    {
                        wwwitem.Height += height * 16;
                    }

                    www.Children.Add(wwwitem);
                    // counter is 0 only on the first pass, so the second divider is added exactly
                    // once, and only if there is at least one entry.
                    if (counter <= 0)
                    {
                        www.Children.Add(new SensePanelDividerItem("Divider2", "Vorige WWW's"));
                    }
                    counter++;
                    System.Windows.Forms.Application.DoEvents();
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "Code:W-1");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }

        }

        /// <summary>
        /// Preselects 'friend', the first visibility option, and then shows the WWW panel.
        /// </summary>
        private void OnClickGeneric_www(object Sender)
        {
            listBox1.SelectedIndex = 0;
            System.Windows.Forms.Application.DoEvents(); 
            
            panel2.Visible = true;
        }

        /// <summary>
        /// Creates a new WWW from the panel's text, place and chosen visibility, discards the
        /// reply, and reloads the WWW section.
        /// </summary>
        private void createWWW()
        {


            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();
            List<string> oAuthSettings = new List<string>();

            oAuthSettings.Add("ha_method=wwws.create");
            // Free text goes through UrlEncodeWWW, so spaces become '%20'. The value is then
            // encoded again inside the signed text, like every other parameter.
            oAuthSettings.Add("emotion=" + UrlEncodeWWW(textBox3.Text));
            // Visibility is sent unencoded; it comes from the fixed list items, which hold only
            // letters and underscores.
            oAuthSettings.Add("visibility=" + listBox1.Text);
            oAuthSettings.Add("where=" + UrlEncodeWWW(textBox2.Text));
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            // Emotion, visibility and where are sorted in with the OAuth fields, so the signature
            // covers them.
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());
            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                // The reply body is read and dropped; the call counts as a success whenever
                // GetResponse does not throw.
                responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                // Refreshes the section, so the new entry appears under 'Huidige WWW'.
                getwww();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "Code:www-1");

            }
            // The cursor is reset after either outcome, outside the try.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion

        #region Profile
        /// <summary>
        /// Downloads an image synchronously with the same header set as the item tap handlers,
        /// decompresses gzip or deflate replies, and returns the decoded Bitmap. Network and decode
        /// errors propagate to the caller.
        /// </summary>
        public static Image getImage(string imageUrl)
        {
            System.Net.HttpWebRequest webRequest = System.Net.WebRequest.Create(imageUrl) as HttpWebRequest;
            webRequest.Accept = "*/*";
            webRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
            webRequest.Headers.Add("Accept-Language", "en-us");
            webRequest.Headers.Add("UA-color", "color16");
            webRequest.Headers.Add("UA-CPU", "ARM");
            webRequest.Headers.Add("UA-OS", "Windows CE (Pocket PC) - Version 5.2");
            webRequest.Headers.Add("UA-pixels", "480x800");
            webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; Windows Phone 6.5)";

            webRequest.ProtocolVersion = HttpVersion.Version10;


            HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
            Stream responseStream = uncompressResponse(webResponse);
            // The Bitmap is built while the stream is still open; the stream and response are
            // closed only afterwards.
            System.Drawing.Image realAvatarImage = new Bitmap(responseStream);


            responseStream.Close();
            webResponse.Close();

            return realAvatarImage;
        }

    

        /// <summary>
        /// Fetches the logged-in user's own record with the same response fields as the batch user
        /// calls, then hands it to showUserInfo to fill the Profile section.
        /// </summary>
        private void getUserInfo()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            oAuthSettings.Add("ha_method=users.getLoggedin");
            oAuthSettings.Add("ha_responsefields=cityname%2Ccountryname%2Cprofilepicture%2Cwhitespaces%2Conmymind%2Cscrapscount%2Ctestimonialscount%2Crespectscount%2Cfancylayouttag%2Cprofilevisible%2Cscrapsvisible%2Ccommentscount%2Ctags%2Cgeolocation%2Cviewscount%2Cusertypes%2Crelationtype%2Caboutme%2Cmobileurl%2Corgandonor");
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());
            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                ResponseString = responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                mainScreenInfo = new XmlDocument();
                mainScreenInfo.LoadXml(ResponseString);

                XmlElement root = mainScreenInfo.DocumentElement;
                // Any exception from showUserInfo, including a failed portrait download, lands in
                // the catch below.
                showUserInfo(root, profile_page);
               
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + " (Code:P1)");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }

        }

        // Shows a user's profile (the user element in root) in the children of profile_page.
        public static void showUserInfo(XmlElement root, SensePanelMoreItem profile_page)
        {
            // Child positions in the user element: 3 name, 8 birthday, 9 age, 15 creation time, 18
            // on-my-mind, 19 about-me, 24 country, 25 city, 29 view count, and the path 20, 12, 2
            // for the portrait URL. All of them depend on the reply's element order.
            XmlNode user = root.SelectSingleNode("user");
            XmlNodeList whitespaces = root.GetElementsByTagName("whitespace");

            String username = user.ChildNodes.Item(3).InnerText;
            String age = user.ChildNodes.Item(9).InnerText;
            String myMind = user.ChildNodes.Item(18).InnerText;
            String transparantPicture = user.ChildNodes.Item(20).ChildNodes.Item(12).ChildNodes.Item(2).InnerText;
            String cityname = user.ChildNodes.Item(25).InnerText;
            String viewscount = user.ChildNodes.Item(29).InnerText;
            String countryname = user.ChildNodes.Item(24).InnerText;
            // Birthday child 8 holds day, month and year at positions 0, 1 and 2; the item shows
            // them as year-month-day.
            String birthdayyear = user.ChildNodes.Item(8).ChildNodes.Item(2).InnerText;
            String birthdaymonth = user.ChildNodes.Item(8).ChildNodes.Item(1).InnerText;
            String birthdayday = user.ChildNodes.Item(8).ChildNodes.Item(0).InnerText;
            String createdateDateTimeString = user.ChildNodes.Item(15).InnerText;
            System.DateTime asDateTime;
            DateTime dt = new System.DateTime(1970, 1, 1);
            // Creation time in Unix seconds, shown as day-month-year only.
            asDateTime = dt.AddSeconds(double.Parse(createdateDateTimeString));

            createdateDateTimeString = "Hyver sinds: " + asDateTime.Day.ToString() + "-" + asDateTime.Month.ToString() + "-" + asDateTime.Year.ToString();

            String aboutme = user.ChildNodes.Item(19).InnerText;

            SensePanelItem userpic = new SensePanelItem();
            userpic.PrimaryText = username + " (" + age + ")";

            // The portrait is downloaded before anything is added, so a failed download leaves
            // profile_page empty and the next expansion tries again.
            userpic.Thumbnail = improveImage(getImage(transparantPicture));
            userpic.ButtonAnimation = false;
            userpic.SecondaryText = createdateDateTimeString;
            userpic.Height = 135;

            profile_page.Children.Add(userpic);

            profile_page.Children.Add(new SensePanelDividerItem("Divider4", "Land"));
            SensePanelItem landnaam = new SensePanelItem();
            landnaam.PrimaryText = countryname;
            landnaam.ButtonAnimation = false;
            profile_page.Children.Add(landnaam);

            // The city section is skipped when the city is empty, and the birthday section
            // likewise when the year is empty.
            if (cityname != "")
            {
                SensePanelItem steden = new SensePanelItem();
                steden.PrimaryText = cityname;
                steden.ButtonAnimation = false;
                profile_page.Children.Add(new SensePanelDividerItem("Divider3", "Stad"));
                profile_page.Children.Add(steden);
            }
            profile_page.Children.Add(new SensePanelDividerItem("Divider3", "Views"));

            SensePanelItem viewsitem = new SensePanelItem();
            viewsitem.PrimaryText = viewscount + "x bekeken.";
            viewsitem.ButtonAnimation = false;
            profile_page.Children.Add(viewsitem);

            if (birthdayyear != "")
            {
                profile_page.Children.Add(new SensePanelDividerItem("Divider3", "Verjaardag"));
                SensePanelItem birthdayitem = new SensePanelItem();
                birthdayitem.PrimaryText = birthdayyear + "-" + birthdaymonth + "-" + birthdayday;
                birthdayitem.ButtonAnimation = false;
                profile_page.Children.Add(birthdayitem);
            }
            String whiteIdText = "";
            String whiteText = "";
           

            profile_page.Children.Add(new SensePanelDividerItem("Divider3", "Whitespaces"));
            // Whitespace child 0 is the title and child 1 the body. Each whitespace gets its own
            // item, grown 16 pixels for each full 35 characters of body.
            foreach (XmlNode node in whitespaces)
            {
                whiteIdText = node.ChildNodes.Item(0).InnerText;
                whiteText = node.ChildNodes.Item(1).InnerText;

                SensePanelItem whitespaces1 = new SensePanelItem();
                whitespaces1.PrimaryText = whiteIdText;
                whitespaces1.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.ForceItemHeight;
                whitespaces1.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                whitespaces1.ButtonAnimation = true;
                whitespaces1.SecondaryText = whiteText;
                whitespaces1.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Center;

                int height = whiteText.Length / 35;
                if (height >= 1)
                {
                    whitespaces1.Height += height * 16;
                }
                profile_page.Children.Add(whitespaces1);
                // Lets pending paint messages run between items while a long profile is built.
                System.Windows.Forms.Application.DoEvents();
            }
        }
        #endregion

        #region Hyves
        /// <summary>
        /// Lists the hubs the user belongs to. Each item's Tag holds the hub picture URL that
        /// OnClickGeneric_hyves downloads on tap.
        /// </summary>
        private void getHubs()
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string oauth_timestamp = Convert.ToInt64(span.TotalSeconds).ToString();
            string oauth_nonce = new Random().Next(123400, 9999999).ToString();

            List<string> oAuthSettings = new List<string>();

            oAuthSettings.Add("ha_method=hubs.getByUser");
            oAuthSettings.Add("userid=" + userid);
            // Hub-specific response fields, '%2C'-separated as in the batch calls.
            oAuthSettings.Add("ha_responsefields=profilepicture%2Cscrapscount%2Cgeolocation%2Chubaddress%2Chubopeninghours%2Cmoderators%2Cmobileurl%2Cismemberof%2Chubcategories%2Cpostableitems");
            oAuthSettings.Add("oauth_consumer_key=" + UrlEncode(ConsumerAdminKey));
            oAuthSettings.Add("oauth_timestamp=" + UrlEncode(oauth_timestamp));
            oAuthSettings.Add("ha_version=2.0");
            oAuthSettings.Add("oauth_signature_method=HMAC-SHA1");
            oAuthSettings.Add("ha_format=xml");
            oAuthSettings.Add("ha_fancylayout=false");
            oAuthSettings.Add("oauth_nonce=" + UrlEncode(oauth_nonce));
            oAuthSettings.Add("oauth_token=" + UrlEncode(Access_Token));


            //sign_the_request
            String baseURL = "http://data.hyves-api.nl/";
            oAuthSettings.Sort();
            String normalised_parameter_string = String.Join("&", oAuthSettings.ToArray());

            String signature_base_string = "GET&" +
                UrlEncode(baseURL) + "&" +
                UrlEncode(normalised_parameter_string);

            OpenNETCF.Security.Cryptography.HMACSHA1 hmacsha1 = new OpenNETCF.Security.Cryptography.HMACSHA1();
            byte[] key = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Access_Token_Secret));
            hmacsha1.Key = key;
            byte[] mes = System.Text.Encoding.UTF8.GetBytes(signature_base_string);
            byte[] encryptString = hmacsha1.ComputeHash(mes);
            String oauth_signature = System.Convert.ToBase64String(encryptString);
            String escaped_oauth_signature = UrlEncode(oauth_signature);

            oAuthSettings.Add("oauth_signature=" + escaped_oauth_signature);

            // Start building the URI.

            String uri = baseURL + "?" + String.Join("&", oAuthSettings.ToArray());

            // Create a trust manager.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Initialize the web request.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";

            //Fetching the data, parsing the xml into an XMLDocument//
            string ResponseString = "";
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseStreamReader = new StreamReader(response.GetResponseStream());
                ResponseString = responseStreamReader.ReadToEnd();

                response.Close();
                responseStreamReader.Close();

                mainScreenInfo = new XmlDocument();
                mainScreenInfo.LoadXml(ResponseString);
                XmlElement root = mainScreenInfo.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("hub");


                int counter = 0;


                hyves.Children.Add(new SensePanelDividerItem("Divider23", "Hyves"));
                foreach (XmlNode node in nodeList)
                {
                    SensePanelItem hub = new SensePanelItem();
                    // Hub child 3 is the name, and the path 10, 12, 2 leads to the picture URL.
                    hub.PrimaryText = node.ChildNodes.Item(3).InnerText;
                    hub.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.ForceItemHeight;
                    hub.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                    hub.ButtonAnimation = true;
                    hub.Tag = node.ChildNodes.Item(10).ChildNodes.Item(12).ChildNodes.Item(2).InnerText;
                    hub.OnClick += new SensePanelItem.ClickEventHandler(this.OnClickGeneric_hyves);
                    hub.Height = 135;
                    hyves.Children.Add(hub);


                    counter++;
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
            catch (Exception e)
            {

                MessageBox.Show(e.Message + " (Code:H1)");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

            }
        }
        #endregion

        /// <summary>
        /// Reads a stream to its end into one array. The buffer starts at 32768 bytes, doubles when
        /// full, and the result is trimmed to the bytes read.
        /// </summary>
        public static byte[] ReadFully(Stream stream)
        {
            int initialLength = 32768;


            byte[] buffer = new byte[initialLength];
            int read = 0;
            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;


                // A full buffer may just mean the stream is exactly that long, so one byte is
                // probed before growing.
                if (read == buffer.Length)
                {
                    int nextByte = stream.ReadByte();


                    if (nextByte == -1)
                    {
                        // The stream ended exactly at the buffer's size, so the buffer already has
                        // the right length and is returned without a copy.
                        return buffer;
                    }


                    // Doubles the buffer, e.g. from 32768 to 65536 bytes, and stores the probed
                    // byte at position read so it is not lost.
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }

            // Trims to the bytes actually read; a 100-byte stream returns a 100-byte array.
            byte[] ret = new byte[read];
            Array.Copy(buffer, ret, read);
            return ret;
        }

        private void pictureBox3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void pictureBox3_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void pictureBox5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void pictureBox5_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void manilaButton3_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens Albums for the last tapped user, like album_Click.
        /// </summary>
        private void manilaButton6_Click(object sender, System.EventArgs e)
        {
            Albums albums = new Albums(friendUserid);
            albums.Owner = this;
            albums.ShowDialog();
        }

        private void manilaButton9_Click(object sender, System.EventArgs e)
        {
            Albums albums = new Albums(friendUserid);
            albums.Owner = this;
            albums.ShowDialog();
        }

        private void manilaButton7_Click(object sender, System.EventArgs e)
        {

        }

        private void manilaButton4_Click(object sender, System.EventArgs e)
        {
        }

        private void senseListControl1_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Runs when a child list closes. Once the depth is back at the top level, the soft keys
        /// return to Exit and Options.
        /// </summary>
        private void senseListCtrl_OnHideItemChildren(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender)
        {
            this._childLevel--;
            if (_childLevel ==-1)
            {
                menuItem2.Enabled = true;
                menuItem1.Enabled = true;
                menuItem2.Text = "Options" ;
                menuItem1.Text = "Exit";
            }
        }

        /// <summary>
        /// Each opened child list raises the depth and turns the left key into Back, which
        /// menuItem1_Click_1 recognises by its text. Options is blanked and disabled while inside a
        /// list.
        /// </summary>
        private void senseListCtrl_OnShowItemChildren(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender)
        {
            this._childLevel++;
                menuItem2.Enabled = false;
                menuItem1.Enabled = true;
                menuItem2.Text = "";
                menuItem1.Text = "Back";
  
        }

        /// <summary>
        /// Closes the form, then ends the application's message loop.
        /// </summary>
        private void menuItem8_Click(object sender, System.EventArgs e)
        {
            this.Close();
            Application.Exit();
        }

        private void manilaButton8_Click(object sender, System.EventArgs e)
        {
            Profile profile = new Profile(friendUserid);
            profile.Owner = this;
            profile.ShowDialog();
        }

        /// <summary>
        /// Empties the list while the form is closing; the control itself is disposed after the
        /// form has closed.
        /// </summary>
        private void Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.senseListCtrl.Clear();
        }

        private void Main_Closed(object sender, System.EventArgs e)
        {
            this.senseListCtrl.Dispose();
        }

        /// <summary>
        /// panel1 is docked at the bottom. Sizing it to the input panel's height while the keyboard
        /// is up shrinks the space left for the fill-docked list.
        /// </summary>
        private void inputPanel1_EnabledChanged(object sender, System.EventArgs e)
        {
            this.panel1.Visible = inputPanel1.Enabled;
            this.panel1.Height = inputPanel1.Bounds.Height;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Raising the on-screen keyboard fires EnabledChanged, which resizes panel1.
        /// </summary>
        private void textBox3_GotFocus(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = true;
        }

        private void textBox2_GotFocus(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = true;
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
           
        }

        /// <summary>
        /// The left soft key is either Back or Exit, told apart by its current text.
        /// </summary>
        private void menuItem1_Click_1(object sender, System.EventArgs e)
        {
            if (menuItem1.Text.Equals("Back"))
               { 
                   // ShowParent returns the list to the parent level.
                   this.senseListCtrl.ShowParent();
               }
               else
               { 
                   this.Close();
                   Application.Exit();
               }            
        }

        /// <summary>
        /// Lets the user log in again, then rebuilds the whole list. Every section starts empty and
        /// is fetched again with the new token.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            Login loginDialog = new Login();
            loginDialog.Owner = this;
            loginDialog.ShowDialog();
            senseListCtrl.Clear();
            generateItems();
        }

        /// <summary>
        /// Lazy loader that runs before a section opens. It fetches children only when the section
        /// has none, so each section uses the network once until the list is rebuilt.
        /// </summary>
        private void senseListCtrl_OnBeforeShowItemChildren_1(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender, ref bool Cancel)
        {
             StedySoft.SenseSDK.SensePanelMoreItem item = Sender as StedySoft.SenseSDK.SensePanelMoreItem;
            if (item.Children.Count > 0)
            {
                return;
            }

            // Dispatch uses the visible PrimaryText set in generateItems; a section whose text is
            // not listed here opens without loading anything.
            switch (item.PrimaryText)
            {
                case "Pings":
                    thrillMe();
                    getPings();
                    break;
                case "Scraps":
                    thrillMe();
                    getScraps();
                    break;
                case "Buzz":
                    thrillMe();
                    getBuzz();
                    break;
                case "My Albums":
                    thrillMe();
                    getAlbums();
                    break;
                case "Hyves":
                    thrillMe();
                    getHubs();
                    break;
                case "WWW's":
                    thrillMe();
                    getwww();
                    break;
                case "Profile":
                    thrillMe();
                    getUserInfo();
                    break;

            }
        }

        private void manilaButton2_Click_2(object sender, System.EventArgs e)
        {
            panel2.Visible = false;
        }

        /// <summary>
        /// Sends the WWW only when all three fields are filled. The panel is hidden in both cases,
        /// and the typed text stays in the boxes for next time.
        /// </summary>
        private void manilaButton1_Click_2(object sender, System.EventArgs e)
        {
            if (textBox2.Text != "" && textBox3.Text != "" && listBox1.Text != "")
            {
                createWWW();
            }
            else
            {
                MessageBox.Show("Alle velden moeten ingevuld zijn.");
            }
            panel2.Visible = false;
        }

        /// <summary>
        /// Opens the About dialog modally.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            About about = new About();
            about.Owner = this;
            about.ShowDialog();
        }
	}
}
