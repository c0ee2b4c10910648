namespace winmo_hyves
{
    partial class Profile
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private StedySoft.SenseSDK.SenseListControl senseListControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.senseListControl1 = new StedySoft.SenseSDK.SenseListControl();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::winmo_hyves.Properties.Resources.header;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 53);
            // 
            // senseListControl1
            // 
            this.senseListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.senseListControl1.FocusedItem = null;
            this.senseListControl1.IsSecondaryScrollType = false;
            this.senseListControl1.Location = new System.Drawing.Point(0, 53);
            this.senseListControl1.MinimumMovement = 15;
            this.senseListControl1.Name = "senseListControl1";
            this.senseListControl1.ShowScrollIndicator = true;
            this.senseListControl1.Size = new System.Drawing.Size(480, 643);
            this.senseListControl1.Springback = 0.35F;
            this.senseListControl1.TabIndex = 0;
            this.senseListControl1.ThreadSleep = 100;
            this.senseListControl1.TopIndex = 0;
            this.senseListControl1.Velocity = 0.85F;
            // 
            // Profile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 696);
            this.Controls.Add(this.senseListControl1);
            this.Controls.Add(this.pictureBox1);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "Profile";
            this.Text = "Profile";
            this.Load += new System.EventHandler(this.Profile_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
