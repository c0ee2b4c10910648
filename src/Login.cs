/*
 * Trades a username and password for an API access token and stores it in config.xml. One click
 * requests a token, submits the credentials to the form found on the authorize page, and then
 * exchanges the request token for an access token. The steps must run in this order, since each
 * one depends on the one before. The token and secret are written encrypted with
 * Main.ConfigPassphrase, the user id in plain text, and the form then closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace winmo_hyves
{
    public partial class Login : Form
    {
        public static string AuthorizeUrl = "http://www.hyves.nl/api/authorize/";

        public Login()
        {
            InitializeComponent();
        }

        private void manilaButton1_Click(object sender, EventArgs e)
        {
            // Both fields are required, and the form stays open so the user can fill them in.
            if (textBox1.Text == "" || textBox2.Text == "")
            {
                MessageBox.Show("Alle velden moeten ingevuld zijn.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // 1. A request token, signed with the consumer secret alone
                List<string> oAuthSettings = new List<string>();
                oAuthSettings.Add("ha_method=auth.requesttoken");
                XmlElement requestToken = Main.CallApi(oAuthSettings, "").DocumentElement;
                string token = requestToken["oauth_token"].InnerText;

                // 2. The username and password authorize it on the sign-in page
                HttpWebRequest page = (HttpWebRequest)WebRequest.Create(AuthorizeUrl + "?oauth_token=" + token);
                string action;
                using (HttpWebResponse response = (HttpWebResponse)page.GetResponse())
                {
                    // The sign-in form's action URL is read from the page rather than fixed, and
                    // the POST below goes to it.
                    action = Main.ExtractFormAction(new StreamReader(response.GetResponseStream()).ReadToEnd());
                }
                byte[] form = Encoding.UTF8.GetBytes("username=" + Uri.EscapeDataString(textBox1.Text) + "&password=" + Uri.EscapeDataString(textBox2.Text));
                HttpWebRequest signIn = (HttpWebRequest)WebRequest.Create(action);
                signIn.Method = "POST";
                signIn.ContentType = "application/x-www-form-urlencoded";
                // ContentLength counts UTF-8 bytes, not characters, so "pässword" sends 9 bytes
                // for 8 characters.
                signIn.ContentLength = form.Length;
                using (Stream body = signIn.GetRequestStream())
                {
                    body.Write(form, 0, form.Length);
                }
                // Only the request's success matters, so the response is closed unread.
                signIn.GetResponse().Close();

                // 3. The access token, signed with the request token's secret
                oAuthSettings = new List<string>();
                oAuthSettings.Add("ha_method=auth.accesstoken");
                oAuthSettings.Add("oauth_token=" + Main.UrlEncode(token));
                XmlElement accessToken = Main.CallApi(oAuthSettings, requestToken["oauth_token_secret"].InnerText).DocumentElement;

                XmlDocument config = new XmlDocument();
                config.LoadXml("<config><userinfo><token/><token_secret/><userid/></userinfo></config>");
                config.SelectSingleNode("/config/userinfo/token").InnerText = Main.EncryptString(accessToken["oauth_token"].InnerText, Main.ConfigPassphrase);
                config.SelectSingleNode("/config/userinfo/token_secret").InnerText = Main.EncryptString(accessToken["oauth_token_secret"].InnerText, Main.ConfigPassphrase);
                config.SelectSingleNode("/config/userinfo/userid").InnerText = accessToken["userid"].InnerText;
                // This overwrites any earlier config.xml, and the form closes only if every step
                // succeeded.
                config.Save(Main.currentFolderPath + "/config.xml");
                this.Close();
            }
            catch (Exception ex)
            {
                // On any failure the form stays open and no config is saved.
                MessageBox.Show(ex.Message + " (Code:L1)");
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
