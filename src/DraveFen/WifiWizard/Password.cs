/*
 * Modal dialog that asks for a password and accepts it only if it equals the one given to the
 * three-argument constructor. That constructor also fills textBox1 with the description and output
 * with the serial. radButton2 is the AcceptButton, so Enter checks textBox2. A match sets a
 * configured DialogResult, records the password once in Mainform.LogEntries and closes the dialog;
 * a mismatch shows the label2 message. radButton1 sets a configured result and closes. FormClosing
 * fills in a result when none was set.
 */
namespace DraveFen.WifiWizard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Helpers;
    using Telerik.WinControls;

    public class Password : Form
    {
        /// <summary>The expected password, set by the three-argument constructor.</summary>
        private string password;
        private System.ComponentModel.IContainer Password_container;
        Label label2;
        Telerik.WinControls.UI.RadTextBox textBox1;
        Telerik.WinControls.UI.RadTextBox textBox2;
        Telerik.WinControls.UI.RadButton radButton1;
        Telerik.WinControls.UI.RadButton radButton2;
        Label label5;
        Label label6;
        Label label7;
        Label label4;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        Telerik.WinControls.UI.RadTextBox output;

        /// <summary>
        /// With this constructor the expected password stays null.
        /// </summary>
        public Password()
        {
            InitializeComponent();
            label2.Visible = ConfigReader.GetInt(13788) != 0;
        }

        public Password(string Password, string Description, string Serial)
        {
            ThemeResolutionService.ApplicationThemeName = StringTable.Get(3068);
            InitializeComponent();
            // Sets the starting result after the controls are built. Password_FormClosing replaces
            // only None, so any other value here is kept if the window is closed without a button.
            DialogResult = (DialogResult)ConfigReader.GetInt(13792);
            password = Password;
            output.Text = Serial;
            label2.Visible = ConfigReader.GetInt(13796) != 0;
            textBox1.Text = Description;
        }

        private void Password_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if(DialogResult == DialogResult.None)
            {
                DialogResult = (DialogResult)ConfigReader.GetInt(13388);
            }
        }

        private void radButton2_Click(object sender, EventArgs e)
        {
            if (textBox2.Text == password)
            {
                DialogResult = (DialogResult)ConfigReader.GetInt(13392);
                label2.Visible = ConfigReader.GetInt(13396) != 0;
                // The Contains check keeps LogEntries from holding the same password twice.
                if (!Mainform.LogEntries.Contains(password))
                {
                    Mainform.LogEntries.Add(password);
                }
                Close();

            }
            else
            {
                // A wrong entry leaves the dialog open and only changes the message label.
                label2.Visible = ConfigReader.GetInt(13400) != 0;
            }
        }

        private void radButton1_Click(object sender, EventArgs e)
        {
            DialogResult = (DialogResult)ConfigReader.GetInt(13404);
            Close();
        }

        private void Password_Shown(object sender, EventArgs e)
        {
            BringToFront();
            textBox2.Focus();
        }

        private void Password_Load(object sender, EventArgs e)
        {
            // The Location set next is used only when this configured start position is Manual.
            StartPosition = (FormStartPosition)ConfigReader.GetInt(13408);
            // Placed at configured offsets from Mainform.FormLeft and Mainform.FormTop.
            Location = new System.Drawing.Point(Mainform.FormLeft + ConfigReader.GetInt(13412), Mainform.FormTop + ConfigReader.GetInt(13416));
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Password_container != null)
                {
                    Password_container.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox1 = new Telerik.WinControls.UI.RadTextBox();
            this.textBox2 = new Telerik.WinControls.UI.RadTextBox();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.radButton2 = new Telerik.WinControls.UI.RadButton();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label4 = new Label();
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            this.output = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.output)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = ConfigReader.GetInt(13420) != 0;
            this.label2.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13424));
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new System.Drawing.Point(ConfigReader.GetInt(13428), ConfigReader.GetInt(13432));
            this.label2.Name = StringTable.Get(11970);
            this.label2.Size = new System.Drawing.Size(ConfigReader.GetInt(13436), ConfigReader.GetInt(13440));
            this.label2.TabIndex = ConfigReader.GetInt(13444);
            this.label2.Text = StringTable.Get(8062);
            this.label2.Visible = ConfigReader.GetInt(13448) != 0;
            // 
            // textBox1
            // 
            this.textBox1.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13452));
            this.textBox1.Location = new System.Drawing.Point(ConfigReader.GetInt(13456), ConfigReader.GetInt(13460));
            this.textBox1.MaxLength = ConfigReader.GetInt(13464);
            this.textBox1.Name = StringTable.Get(11987);
            this.textBox1.ReadOnly = ConfigReader.GetInt(13468) != 0;
            this.textBox1.Size = new System.Drawing.Size(ConfigReader.GetInt(13472), ConfigReader.GetInt(13476));
            this.textBox1.TabIndex = ConfigReader.GetInt(13480);
            // 
            // textBox2
            // 
            this.textBox2.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13484));
            this.textBox2.Location = new System.Drawing.Point(ConfigReader.GetInt(13488), ConfigReader.GetInt(13492));
            this.textBox2.MaxLength = ConfigReader.GetInt(13496);
            this.textBox2.Name = StringTable.Get(7562);
            this.textBox2.PasswordChar = (char)ConfigReader.GetInt(13500);
            this.textBox2.Size = new System.Drawing.Size(ConfigReader.GetInt(13504), ConfigReader.GetInt(13508));
            this.textBox2.TabIndex = ConfigReader.GetInt(13512);
            // 
            // radButton1
            // 
            this.radButton1.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13516));
            this.radButton1.Location = new System.Drawing.Point(ConfigReader.GetInt(13520), ConfigReader.GetInt(13524));
            this.radButton1.Name = StringTable.Get(12018);
            this.radButton1.Size = new System.Drawing.Size(ConfigReader.GetInt(13528), ConfigReader.GetInt(13532));
            this.radButton1.TabIndex = ConfigReader.GetInt(13536);
            this.radButton1.Text = StringTable.Get(12018);
            this.radButton1.Click += new System.EventHandler(radButton1_Click);
            // 
            // radButton2
            // 
            this.radButton2.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13540));
            this.radButton2.Location = new System.Drawing.Point(ConfigReader.GetInt(13544), ConfigReader.GetInt(13548));
            this.radButton2.Name = StringTable.Get(12031);
            this.radButton2.Size = new System.Drawing.Size(ConfigReader.GetInt(13552), ConfigReader.GetInt(13556));
            this.radButton2.TabIndex = ConfigReader.GetInt(13560);
            this.radButton2.Text = StringTable.Get(12048);
            this.radButton2.Click += new System.EventHandler(radButton2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = ConfigReader.GetInt(13564) != 0;
            this.label5.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13568));
            this.label5.ForeColor = Color.FromArgb(ConfigReader.GetInt(13572), ConfigReader.GetInt(13576), ConfigReader.GetInt(13580));
            this.label5.Location = new System.Drawing.Point(ConfigReader.GetInt(13584), ConfigReader.GetInt(13588));
            this.label5.Name = StringTable.Get(12053);
            this.label5.Size = new System.Drawing.Size(ConfigReader.GetInt(13592), ConfigReader.GetInt(13596));
            this.label5.TabIndex = ConfigReader.GetInt(13600);
            this.label5.Text = StringTable.Get(12072);
            // 
            // label6
            // 
            this.label6.AutoSize = ConfigReader.GetInt(13604) != 0;
            this.label6.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13608));
            this.label6.ForeColor = Color.FromArgb(ConfigReader.GetInt(13612), ConfigReader.GetInt(13616), ConfigReader.GetInt(13620));
            this.label6.Location = new System.Drawing.Point(ConfigReader.GetInt(13624), ConfigReader.GetInt(13628));
            this.label6.Name = StringTable.Get(12091);
            this.label6.Size = new System.Drawing.Size(ConfigReader.GetInt(13632), ConfigReader.GetInt(13636));
            this.label6.TabIndex = ConfigReader.GetInt(13640);
            this.label6.Text = StringTable.Get(12116);
            // 
            // label7
            // 
            this.label7.AutoSize = ConfigReader.GetInt(13644) != 0;
            this.label7.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13648));
            this.label7.ForeColor = Color.FromArgb(ConfigReader.GetInt(13652), ConfigReader.GetInt(13656), ConfigReader.GetInt(13660));
            this.label7.Location = new System.Drawing.Point(ConfigReader.GetInt(13664), ConfigReader.GetInt(13668));
            this.label7.Name = StringTable.Get(12141);
            this.label7.Size = new System.Drawing.Size(ConfigReader.GetInt(13672), ConfigReader.GetInt(13676));
            this.label7.TabIndex = ConfigReader.GetInt(13680);
            this.label7.Text = StringTable.Get(12152);
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)(ConfigReader.GetInt(13684)));
            this.label4.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13688));
            this.label4.ForeColor = Color.FromArgb(ConfigReader.GetInt(13692), ConfigReader.GetInt(13696), ConfigReader.GetInt(13700));
            this.label4.Location = new System.Drawing.Point(ConfigReader.GetInt(13704), ConfigReader.GetInt(13708));
            this.label4.Name = StringTable.Get(12159);
            this.label4.Size = new System.Drawing.Size(ConfigReader.GetInt(13712), ConfigReader.GetInt(13716));
            this.label4.TabIndex = ConfigReader.GetInt(13720);
            this.label4.Text = StringTable.Get(12192);
            // 
            // output
            // 
            this.output.Font = new Font(StringTable.Get(3187), ConfigReader.GetFloat(13724));
            this.output.Location = new System.Drawing.Point(ConfigReader.GetInt(13728), ConfigReader.GetInt(13732));
            this.output.MaxLength = ConfigReader.GetInt(13736);
            this.output.Name = StringTable.Get(12364);
            this.output.ReadOnly = ConfigReader.GetInt(13740) != 0;
            this.output.Size = new System.Drawing.Size(ConfigReader.GetInt(13744), ConfigReader.GetInt(13748));
            this.output.TabIndex = ConfigReader.GetInt(13752);
            // 
            // Password
            // 
            this.AcceptButton = this.radButton2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(ConfigReader.GetFloat(13756), ConfigReader.GetFloat(13760));
            this.AutoScaleMode = ((AutoScaleMode)(ConfigReader.GetInt(13764)));
            this.ClientSize = new System.Drawing.Size(ConfigReader.GetInt(13768), ConfigReader.GetInt(13772));
            this.Controls.Add(this.output);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.radButton1);
            this.Controls.Add(this.radButton2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = ((FormBorderStyle)(ConfigReader.GetInt(13776)));
            this.Name = StringTable.Get(12385);
            this.ShowIcon = ConfigReader.GetInt(13780) != 0;
            this.Text = StringTable.Get(12402);
            this.Load += new System.EventHandler(Password_Load);
            this.Shown += new System.EventHandler(Password_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Password_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.output)).EndInit();
            this.ResumeLayout(ConfigReader.GetInt(13784) != 0);
            this.PerformLayout();

        }
        #endregion
    }
}
