/*
 * Shows a user's profile details in a scrolling list. On load it sends users.get for the given
 * user id with a fixed set of response fields. Main.showUserInfo then fills a SensePanelMoreItem
 * from the response root, and that item's children are copied into the list so the fields appear
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace winmo_hyves
{
    public partial class Profile : Form
    {
        public string friendUserid;

        public Profile(string friendUserid)
        {
            InitializeComponent();
            this.friendUserid = friendUserid;
        }

        private void Profile_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<string> oAuthSettings = new List<string>();
            oAuthSettings.Add("ha_method=users.get");
            oAuthSettings.Add("userid=" + friendUserid);
            // The field names are joined with %2C, the URL-encoded comma, because this value is
            // added already encoded.
            oAuthSettings.Add("ha_responsefields=cityname%2Ccountryname%2Cprofilepicture%2Cwhitespaces%2Conmymind%2Cscrapscount%2Ctestimonialscount%2Crespectscount%2Cfancylayouttag%2Cprofilevisible%2Cscrapsvisible%2Ccommentscount%2Ctags%2Cgeolocation%2Cviewscount%2Cusertypes%2Crelationtype%2Caboutme%2Cmobileurl%2Corgandonor");
            oAuthSettings.Add("oauth_token=" + Main.UrlEncode(Main.Access_Token));
            try
            {
                SensePanelMoreItem profile_page = new SensePanelMoreItem();
                // Fetching and filling happen before BeginUpdate, so a failed call leaves the list
                // untouched and reports code P2.
                Main.showUserInfo(Main.CallApi(oAuthSettings, Main.Access_Token_Secret).DocumentElement, profile_page);
                senseListControl1.BeginUpdate();
                foreach (SenseListControl.ISenseListItem item in profile_page.Children)
                    senseListControl1.AddItem(item);
                senseListControl1.EndUpdate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " (Code:P2)");
            }
            Cursor.Current = Cursors.Default;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
