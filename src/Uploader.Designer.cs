namespace winmo_hyves
{
    partial class Uploader
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private MichyPrima.ManilaDotNetSDK.ManilaButton manilaButton1;
        private MichyPrima.ManilaDotNetSDK.ManilaButton manilaButton2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.manilaButton1 = new MichyPrima.ManilaDotNetSDK.ManilaButton();
            this.manilaButton2 = new MichyPrima.ManilaDotNetSDK.ManilaButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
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
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(27, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(388, 30);
            this.label1.Text = "Afbeelding:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(27, 125);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(426, 40);
            this.textBox1.TabIndex = 0;
            // 
            // manilaButton1
            // 
            this.manilaButton1.Location = new System.Drawing.Point(27, 175);
            this.manilaButton1.Name = "manilaButton1";
            this.manilaButton1.Size = new System.Drawing.Size(426, 60);
            this.manilaButton1.TabIndex = 1;
            this.manilaButton1.Text = "Bladeren...";
            this.manilaButton1.Click += new System.EventHandler(this.manilaButton1_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(27, 255);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(388, 30);
            this.label2.Text = "Titel:";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(27, 290);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(426, 40);
            this.textBox2.TabIndex = 2;
            // 
            // manilaButton2
            // 
            this.manilaButton2.Location = new System.Drawing.Point(27, 360);
            this.manilaButton2.Name = "manilaButton2";
            this.manilaButton2.Size = new System.Drawing.Size(426, 60);
            this.manilaButton2.TabIndex = 3;
            this.manilaButton2.Text = "Versturen";
            this.manilaButton2.Click += new System.EventHandler(this.manilaButton2_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Afbeeldingen|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
            // 
            // Uploader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 696);
            this.Controls.Add(this.manilaButton2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.manilaButton1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "Uploader";
            this.Text = "Upload image";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
