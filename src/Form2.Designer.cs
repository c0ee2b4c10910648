namespace winmo_hyves
{
    partial class Form2
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private MichyPrima.ManilaDotNetSDK.ManilaButton manilaButton1;
        private StedySoft.SenseSDK.SenseListControl senseListControl1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.manilaButton1 = new MichyPrima.ManilaDotNetSDK.ManilaButton();
            this.senseListControl1 = new StedySoft.SenseSDK.SenseListControl();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 53);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.numericUpDown1.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDown1.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.numericUpDown1.Location = new System.Drawing.Point(364, 624);
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.ReadOnly = true;
            this.numericUpDown1.Size = new System.Drawing.Size(113, 72);
            this.numericUpDown1.TabIndex = 6;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // manilaButton1
            // 
            this.manilaButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.manilaButton1.Location = new System.Drawing.Point(0, 624);
            this.manilaButton1.Name = "manilaButton1";
            this.manilaButton1.Size = new System.Drawing.Size(364, 72);
            this.manilaButton1.TabIndex = 7;
            this.manilaButton1.Text = "Ga naar pagina: ";
            this.manilaButton1.Click += new System.EventHandler(this.manilaButton1_Click);
            // 
            // senseListControl1
            // 
            this.senseListControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.senseListControl1.FocusedItem = null;
            this.senseListControl1.IsSecondaryScrollType = false;
            this.senseListControl1.Location = new System.Drawing.Point(0, 53);
            this.senseListControl1.MinimumMovement = 15;
            this.senseListControl1.Name = "senseListControl1";
            this.senseListControl1.ShowScrollIndicator = true;
            this.senseListControl1.Size = new System.Drawing.Size(480, 571);
            this.senseListControl1.Springback = 0.35F;
            this.senseListControl1.TabIndex = 11;
            this.senseListControl1.ThreadSleep = 100;
            this.senseListControl1.TopIndex = 0;
            this.senseListControl1.Velocity = 0.85F;
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 696);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.manilaButton1);
            this.Controls.Add(this.senseListControl1);
            this.Controls.Add(this.pictureBox1);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "Form2";
            this.Text = "Friends";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.Closed += new System.EventHandler(this.Form2_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form2_Closing);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
