namespace DraveFen.WifiWizard
{
    using System.Windows.Forms;
    using Helpers;

    public class PageHeader : UserControl
    {
        private System.ComponentModel.IContainer PageHeader_container;
        private PictureBox logo;

        public PageHeader()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (PageHeader_container != null)
                {
                    PageHeader_container.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logo = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
            this.SuspendLayout();
            // 
            // logo
            // 
            this.logo.Anchor = ((AnchorStyles)(ConfigReader.GetInt(13332)));
            this.logo.Image = AppResources.Logo2;
            this.logo.Location = new System.Drawing.Point(ConfigReader.GetInt(13336), ConfigReader.GetInt(13340));
            this.logo.Name = StringTable.Get(11926);
            this.logo.Size = new System.Drawing.Size(ConfigReader.GetInt(13344), ConfigReader.GetInt(13348));
            this.logo.SizeMode = ((PictureBoxSizeMode)(ConfigReader.GetInt(13352)));
            this.logo.TabIndex = ConfigReader.GetInt(13356);
            this.logo.TabStop = ConfigReader.GetInt(13360) != 0;
            // 
            // PageHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(ConfigReader.GetFloat(13364), ConfigReader.GetFloat(13368));
            this.AutoScaleMode = ((AutoScaleMode)(ConfigReader.GetInt(13372)));
            this.Controls.Add(this.logo);
            this.Name = StringTable.Get(11949);
            this.Size = new System.Drawing.Size(ConfigReader.GetInt(13376), ConfigReader.GetInt(13380));
            ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
            this.ResumeLayout(ConfigReader.GetInt(13384) != 0);
        }
        #endregion
    }
}
