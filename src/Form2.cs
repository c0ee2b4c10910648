/*
 * Shows the logged-in user's friends one page at a time, fetched from the Hyves data API. On load,
 * the form adds Profile and Album entries to its context menu and calls getFriends. getFriends
 * builds and HMAC-SHA1 signs an OAuth request for the page chosen in numericUpDown1, parses the
 * XML reply and fills senseListControl1 with one item per friend. Tapping an item stores that
 * friend's id in friendUserid and pops up the context menu, whose entries open Profile or Albums
 * dialogs for that id. The page button reruns getFriends, and closing the form clears and then
 * disposes the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Xml;
using System.Net;
using System.Threading;
using OpenNETCF.WindowsCE.Notification;
using System.Drawing;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using System.IO.Compression;
using OpenNETCF.Security.Cryptography;

namespace winmo_hyves
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Static, so every Form2 instance shares it; each successful getFriends call replaces it
        /// with the user nodes of the page just fetched.
        /// </summary>
        public static XmlNodeList nodeList;
        public string currentSelectedUser;
        public static Thread MyThread;
        /// <summary>
        /// Id of the friend last tapped, copied from the list item's Tag. It stays null until an
        /// item has been tapped, and both dialog handlers pass it on as is.
        /// </summary>
        public string friendUserid;

        public Form2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load runs once per form instance, so the two context menu entries are added once before
        /// the first page is fetched.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {

            MenuItem profile = new MenuItem();
            profile.Text = "Profile";
            profile.Click += new EventHandler(profile_Click);
            this.contextMenu1.MenuItems.Add(profile);
            MenuItem album = new MenuItem();
            album.Text = "Album";
            album.Click += new EventHandler(album_Click);
            this.contextMenu1.MenuItems.Add(album);
            getFriends();
        }

        private void profile_Click(object sender, EventArgs e)
        {
            Profile frm = new Profile(friendUserid);
            frm.Owner = this;
            frm.ShowDialog();
        }

        private void album_Click(object sender, EventArgs e)
        {
            Albums frm = new Albums(friendUserid);
            frm.Owner = this;
            frm.ShowDialog();
        }

        #region HTTP
        /// <summary>
        /// Installed before each request; it accepts a certificate only when the platform reports
        /// problem code zero.
        /// </summary>
        public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy
        {
            public TrustAllCertificatePolicy() { }
            public bool CheckValidationResult(ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, WebRequest req, int problem)
            {
                return problem == 0;
            }
        }

        //http://wiki.hyves-api.nl/index.php/URL_Encoding_%26_the_API
        private string UrlEncode(string s)
        {
            //List of characters to encode, with "%" first!

            s = s.Replace("%", "%25");
            // Because % was replaced first, the % inside each escape added below is not escaped
            // again, so "a&b" becomes "a%26b", not "a%2526b". Only the listed characters change;
            // letters, digits, spaces and others pass through.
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

        Stream uncompressResponse(HttpWebResponse webResponse)
        {            
            Stream responseStream;
            responseStream = webResponse.GetResponseStream();
            if (webResponse.ContentEncoding.ToLower().Contains("gzip"))
            {
                responseStream =
              new System.IO.Compression.GZipStream(responseStream,
                                 System.IO.Compression.CompressionMode.Decompress);
            }
            else if (webResponse.ContentEncoding.ToLower().Contains("deflate"))
            {
                responseStream =
              new System.IO.Compression.DeflateStream(responseStream,
                                 System.IO.Compression.CompressionMode.Decompress);
            }
            return responseStream;
        }
        #endregion
        public static int friendsNumber = 0;
        public static int number = 0;

        /// <summary>
        /// Returns a value in [minValue, maxValue) using cryptographic random bytes. maxValue must
        /// exceed minValue, otherwise range is zero and the modulo fails.
        /// </summary>
        private static int NextNonceValue(int minValue, int maxValue)
        {
            System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
            byte[] buffer = new byte[4];
            uint range = (uint)(maxValue - minValue);
            // Values at or above limit are rejected so every residue is equally likely. For range
            // 9876599, 4294967295 % 9876599 is 8523329, so limit is 4286443966 and each draw below
            // it maps evenly.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            // With the call below, the nonce lands between 123400 and 9999998.
            return minValue + (int)(value % range);
        }

        /// <summary>
        /// Fetches one page of 50 friends for the page shown in numericUpDown1 and rebuilds the
        /// list from the reply. On failure the error is shown in a message box.
        /// </summary>
        void getFriends()
        {
            Cursor.Current = Cursors.WaitCursor;

            // OAuth timestamp: whole seconds since the Unix epoch in UTC.
            TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            string seconds = Convert.ToInt64(t.TotalSeconds).ToString();

            int R = NextNonceValue(123400, 9999999);
            string nonce = R.ToString();

            // 1. Create parameter list
            List<string> parameters = new List<string>();
            parameters.Add("ha_method=users.getFriendsByLoggedinSorted");
            parameters.Add("sorttype=alphabetically");
            parameters.Add("ha_responsefields=cityname%2Ccountryname%2Cprofilepicture");
            parameters.Add("ha_resultsperpage=50");
            // Requests the page currently chosen in the up-down control, whose minimum is 1.
            parameters.Add("ha_page=" + numericUpDown1.Value);
            parameters.Add("oauth_consumer_key=" + UrlEncode(Main.ConsumerAdminKey));
            parameters.Add("oauth_timestamp=" + UrlEncode(seconds));
            parameters.Add("ha_version=2.0");
            parameters.Add("oauth_signature_method=HMAC-SHA1");
            parameters.Add("ha_format=xml");
            parameters.Add("ha_fancylayout=false");
            parameters.Add("oauth_nonce=" + UrlEncode(nonce));
            parameters.Add("oauth_token=" + UrlEncode(Main.Access_Token));

            // 2. Create signature
            string urlbase = "http://data.hyves-api.nl/";

            // 2.1 Sort them
            parameters.Sort();

            // 2.2 Concatenate them
            string concatenated_parameters = string.Join("&", parameters.ToArray());

            // 2.3 Build a string to sign
            string strToSign = "GET&" + UrlEncode(urlbase) + "&" + UrlEncode(concatenated_parameters);

            // 3. HMAC-SHA1
            HMACSHA1 hasher = new HMACSHA1();
            // Signing key is the consumer secret, "&", then the encoded token secret. This must
            // match the scheme the server uses, or the signature is rejected.
            byte[] hashKey = System.Text.Encoding.UTF8.GetBytes(Main.ConsumerAdminSecret + "&" + UrlEncode(Main.Access_Token_Secret));

            hasher.Key = hashKey;
            // Next, convert this to a byte array
            byte[] bytesToSign = System.Text.Encoding.UTF8.GetBytes(strToSign);

            // And finally, use the hasher to compute the hash
            byte[] signedBytes = hasher.ComputeHash(bytesToSign);

            // Encode it using base64
            string signature = Convert.ToBase64String(signedBytes);

            // Also needs to be encoded
            string signaturePart = UrlEncode(signature);

            // 4. Build the complete url
            parameters.Add("oauth_signature=" + signaturePart);
            // The signature is appended after sorting and signing, so it is not part of the signed
            // string and ends up last in the query.
            string getUrl = urlbase + "?" + string.Join("&", parameters.ToArray());

            // 5. Make the call
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            HttpWebRequest http = HttpWebRequest.Create(getUrl) as HttpWebRequest;
            http.Method = "GET";
            http.ContentType = "application/x-www-form-urlencoded";
            string responseString = "";

            try
            {
                // The body is read as plain text straight from the response stream, without any
                // decompression step.
                HttpWebResponse webResponse = (HttpWebResponse)http.GetResponse();
                StreamReader sr = new StreamReader(webResponse.GetResponseStream());
                responseString = sr.ReadToEnd();
                webResponse.Close();
                sr.Close();

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(responseString);
                XmlElement root = xmlDocument.DocumentElement;
                nodeList = root.GetElementsByTagName("user");
              
                // The page count from the reply becomes the up-down control's maximum, which
                // limits the pages the user can request next.
                string pages = xmlDocument.SelectSingleNode("users_getFriendsByLoggedinSorted_result/info/totalpages").InnerText;
                numericUpDown1.Maximum = Convert.ToDecimal(pages);
               
                senseListControl1.BeginUpdate();
                senseListControl1.Clear();
                foreach (XmlNode node in nodeList)
	       	    {
		         // Fields are picked by child position, so they depend on the element order of
		         // each user node in the reply. Index 3 is the first name, 4 the last name, 12 the
		         // friend-since seconds and 0 the id.
		         string friendFirstname = node.ChildNodes.Item(3).InnerText;
                 string friendLastname = node.ChildNodes.Item(4).InnerText;
                string friendSince = node.ChildNodes.Item(12).InnerText;

                System.DateTime dtDateTime = new DateTime(1970, 1, 1);

                // friendSince holds Unix seconds. For example, 86400 gives 2 January 1970, shown
                // as "2-1-1970" without zero padding.
                DateTime friendDate = dtDateTime.AddSeconds(Double.Parse(friendSince));

                friendSince = "Hyver sinds: " + friendDate.Day + "-" + friendDate.Month + "-" + friendDate.Year;

                SensePanelItem friendButton = new SensePanelItem();
                friendButton.Name = number.ToString();
                friendButton.PrimaryText = friendFirstname + " " + friendLastname;
                friendButton.PrimaryTextLineHeight = SenseFont.PanelTextLineHeight.Medium;
                friendButton.PrimaryTextAlignment = SenseFont.PanelTextAlignment.Center;
                friendButton.SecondaryText = friendSince;
                // The item's Tag carries the user id that OnClickGeneric_friend later reads.
                friendButton.Tag = node.ChildNodes.Item(0).InnerText;
                friendButton.OnClick += new SensePanelItem.ClickEventHandler(OnClickGeneric_friend);
                senseListControl1.AddItem(friendButton);
		        number++;
	      	}
                senseListControl1.EndUpdate();
                Application.DoEvents();
                // The static counter that names items is reset only after a successful fill.
                number = 0;
            }
            catch (System.Exception Ex)
            {
                // Any failure in the request, parsing or list building lands here, and the message
                // gets the suffix " Code:F1".
                MessageBox.Show(Ex.Message + " Code:F1");
            }
            // Runs after both success and failure, so the wait cursor is always cleared.
            Cursor.Current = Cursors.Default;
            Application.DoEvents();
        }

        void getFriendImages()
        {
            foreach (XmlNode node in nodeList)
            {
                string pictureUrl = node.ChildNodes.Item(16).ChildNodes.Item(7).ChildNodes.Item(2).InnerText;
                HttpWebRequest request = System.Net.WebRequest.Create(pictureUrl) as HttpWebRequest;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream picStream = response.GetResponseStream();
                BinaryReader br = new BinaryReader(picStream);
                byte[] picReader = br.ReadBytes((int)response.ContentLength);
                MemoryStream ms = new MemoryStream(picReader);
                Image img = new Bitmap(ms);
                ms.Close();
                br.Close();
                picStream.Close();
                response.Close();
                ms.Close();
                try
                {
                    imageList1.Images.Add(img);
                }
                catch
                {
                    imageList1.Images.Add(winmo_hyves.Properties.Resources.error);
                }
                number++;
            }
        }

        /// <summary>
        /// Reloads the list for the page number now set in numericUpDown1.
        /// </summary>
        private void manilaButton1_Click(object sender, EventArgs e)
        {
            getFriends();
        }

        /// <summary>
        /// Stores the tapped friend's id, blinks LED 1 for 50 ms, then shows the Profile/Album menu
        /// at the list's top-left corner.
        /// </summary>
        private void OnClickGeneric_friend(object Sender)
        {
            friendUserid = (Sender as SensePanelItem).Tag.ToString();
            Led notificationLed = new Led();
            notificationLed.SetLedStatus(1, Led.LedState.On);
            Thread.Sleep(50);
            notificationLed.SetLedStatus(1, Led.LedState.Off);
            contextMenu1.Show(senseListControl1, new Point());
              
        }

        private void senseListCtrl_Click(object sender, EventArgs e)
        {

        }

        private void senseListControl1_Click(object sender, EventArgs e)
        {

        }

        private void manilaButton7_Click(object sender, EventArgs e)
        {

        }

        private void manilaButton8_Click(object sender, EventArgs e)
        {
            
        }

        private void manilaButton9_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the same Profile dialog as profile_Click for friendUserid.
        /// </summary>
        private void manilaButton8_Click_1(object sender, EventArgs e)
        {
            Profile frm = new Profile(friendUserid);
            frm.Owner = this;
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the same Albums dialog as album_Click for friendUserid.
        /// </summary>
        private void manilaButton9_Click_1(object sender, EventArgs e)
        {
            Albums frm = new Albums(friendUserid);
            frm.Owner = this;
            frm.ShowDialog();
        }

        private void manilaButton7_Click_1(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The list is emptied while closing, before Closed disposes the control.
        /// </summary>
        private void Form2_Closing(object sender, CancelEventArgs e)
        {
           this.senseListControl1.Clear();
        }

        private void Form2_Closed(object sender, EventArgs e)
        {
            senseListControl1.Dispose();
        }

        private void Form2_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// The Back soft key closes this form.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
