/*
 * Shows the owning form's title and the running assembly's version, and closes on Back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace winmo_hyves
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
        }

        private void About_Load(object sender, EventArgs e)
        {
            // Owner must be set before this form is shown, or this line throws.
            label1.Text = Owner.Text;
            label2.Text = "Versie " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
