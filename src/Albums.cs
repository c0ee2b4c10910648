/*
 * Lists a user's albums fetched through Main.CallApi and opens a Media form for the tapped one.
 * The load handler sends albums.getByUser with the stored access token, signed with its secret,
 * and builds one list item per album element. Each item's Tag carries the value that Media
 * receives as its album id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using StedySoft.SenseSDK;

namespace winmo_hyves
{
    public partial class Albums : Form
    {
        public string friendUserid;

        public Albums(string friendUserid)
        {
            InitializeComponent();
            this.friendUserid = friendUserid;
        }

        private void Albums_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<string> oAuthSettings = new List<string>();
            oAuthSettings.Add("ha_method=albums.getByUser");
            oAuthSettings.Add("userid=" + friendUserid);
            oAuthSettings.Add("oauth_token=" + Main.UrlEncode(Main.Access_Token));
            try
            {
                XmlDocument document = Main.CallApi(oAuthSettings, Main.Access_Token_Secret);
                senseListControl1.BeginUpdate();
                // Children are read by position, not by name: the first gives the Tag, the second
                // the title and the third the count shown as "N images".
                foreach (XmlNode node in document.GetElementsByTagName("album"))
                {
                    SensePanelItem albumitem = new SensePanelItem();
                    albumitem.PrimaryText = node.ChildNodes.Item(1).InnerText;
                    albumitem.Tag = node.ChildNodes.Item(0).InnerText;
                    albumitem.ButtonAnimation = true;
                    albumitem.Thumbnail = global::winmo_hyves.Properties.Resources.album_icon;
                    albumitem.SecondaryText = node.ChildNodes.Item(2).InnerText + " images";
                    albumitem.OnClick += new SensePanelItem.ClickEventHandler(this.OnClickGeneric_albums);
                    senseListControl1.AddItem(albumitem);
                }
                senseListControl1.EndUpdate();
            }
            catch (Exception ex)
            {
                // A failed call or a missing child node lands here with code A2, and the cursor is
                // still reset below.
                MessageBox.Show(ex.Message + " (Code:A2)");
            }
            Cursor.Current = Cursors.Default;
        }

        private void OnClickGeneric_albums(object Sender)
        {
            // Shown modally with this form as owner, so the album list returns when Media closes.
            Media album = new Media((Sender as SensePanelItem).Tag.ToString());
            album.Owner = this;
            album.ShowDialog();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
