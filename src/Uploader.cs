/*
 * Uploads a chosen picture in two steps. A signed media.getUploadToken call through Main.CallApi
 * returns an upload url and token, then the file's raw bytes are POSTed to that url with the token
 * and the escaped title in its query string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace winmo_hyves
{
    public partial class Uploader : Form
    {
        public Uploader()
        {
            InitializeComponent();
        }

        private void manilaButton1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = openFileDialog1.FileName;
            }
        }

        private void manilaButton2_Click(object sender, EventArgs e)
        {
            // The path can be typed as well as picked, so a bad path passes this check and fails
            // at File.OpenRead inside the try.
            if (textBox1.Text == "" || textBox2.Text == "")
            {
                MessageBox.Show("Alle velden moeten ingevuld zijn.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            List<string> oAuthSettings = new List<string>();
            oAuthSettings.Add("ha_method=media.getUploadToken");
            oAuthSettings.Add("oauth_token=" + Main.UrlEncode(Main.Access_Token));
            try
            {
                XmlElement upload = Main.CallApi(oAuthSettings, Main.Access_Token_Secret).DocumentElement;
                byte[] picture;
                using (FileStream file = File.OpenRead(textBox1.Text))
                {
                    picture = Main.ReadFully(file);
                }
                // If the answer lacks a url or token element, the indexer gives null and the
                // resulting exception is shown with code U1.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(upload["url"].InnerText + "?token=" + upload["token"].InnerText
                    + "&title=" + Uri.EscapeDataString(textBox2.Text));
                request.Method = "POST";
                request.ContentType = "application/octet-stream";
                request.ContentLength = picture.Length;
                using (Stream body = request.GetRequestStream())
                {
                    body.Write(picture, 0, picture.Length);
                }
                // The response is closed unread; an error status makes GetResponse throw a
                // WebException, which the catch reports.
                request.GetResponse().Close();
                MessageBox.Show("De afbeelding is verstuurd.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " (Code:U1)");
            }
            Cursor.Current = Cursors.Default;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
