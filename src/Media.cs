/*
 * Shows the pictures of one album as a scrolling list of scaled thumbnails. On load it sends
 * media.getByAlbum for the album id given to the constructor. It then downloads each media
 * element's fullscreen image with Main.getImage, scales it with Main.ResizePicture and adds it as
 * a list item sized to the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using StedySoft.SenseSDK;

namespace winmo_hyves
{
    public partial class Media : Form
    {
        public string albumid;

        public Media(string albumid)
        {
            InitializeComponent();
            this.albumid = albumid;
        }

        private void Media_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<string> oAuthSettings = new List<string>();
            oAuthSettings.Add("ha_method=media.getByAlbum");
            oAuthSettings.Add("albumid=" + albumid);
            oAuthSettings.Add("oauth_token=" + Main.UrlEncode(Main.Access_Token));
            try
            {
                XmlDocument document = Main.CallApi(oAuthSettings, Main.Access_Token_Secret);
                senseListControl1.BeginUpdate();
                foreach (XmlNode node in document.GetElementsByTagName("media"))
                {
                    SensePanelItem picture = new SensePanelItem();
                    picture.PrimaryText = node["title"].InnerText;
                    // The target size scales with the list width: at the designer's 480 pixels it
                    // is 320 by 240.
                    picture.Thumbnail = Main.ResizePicture(Main.getImage(node["image_fullscreen"]["src"].InnerText),
                        new Size(senseListControl1.Width * 2 / 3, senseListControl1.Width / 2));
                    picture.ButtonAnimation = false;
                    // Item height follows the thumbnail's actual height plus a 10-pixel margin.
                    picture.Height = picture.Thumbnail.Height + 10;
                    senseListControl1.AddItem(picture);
                }
                senseListControl1.EndUpdate();
            }
            catch (Exception ex)
            {
                // A failed call or download stops the loop and reports code M1.
                MessageBox.Show(ex.Message + " (Code:M1)");
            }
            Cursor.Current = Cursors.Default;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
