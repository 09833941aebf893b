namespace DraveFen.WifiWizard
{
    using System.Drawing;
    using System.Windows.Forms;
    using Helpers;
    using Telerik.WinControls.Layouts;
    using Telerik.WinControls.Themes;
    using Telerik.WinControls.UI;

    public partial class Mainform
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.officeTheme = new Office2013LightTheme();
            this.wizard = new RadWizard { Dock = DockStyle.Fill };
            this.welcomePage = new WizardWelcomePage();
            this.modeSelectionPage = new WizardPage();
            this.signInPage = new WizardPage();
            this.teamPage = new WizardPage();
            this.adapterPage = new WizardPage();
            this.applyPage = new WizardPage();
            this.verifyPage = new WizardPage();
            this.interfacePage = new WizardPage();
            this.passwordPage = new WizardPage();
            this.scanPage = new WizardPage();
            this.networkPage = new WizardPage();
            this.connectPage = new WizardPage();
            this.finalPage = new WizardPage();
            this.finishPage = new WizardCompletionPage();
            this.wizard.Pages.AddRange(new WizardPage[] { this.welcomePage, this.modeSelectionPage, this.signInPage, this.teamPage, this.adapterPage, this.applyPage, this.verifyPage, this.interfacePage, this.passwordPage, this.scanPage, this.networkPage, this.connectPage, this.finalPage, this.finishPage });

            // welcomePage
            this.versionInfoLabel = new Label { AutoSize = true };
            this.aboutLink = new LinkLabel { AutoSize = true, Text = AppConstants.ProductUrl };
            this.docsLink = new LinkLabel { AutoSize = true, Text = AppConstants.ManualUrl };
            this.aboutLink.LinkClicked += this.OpenProductLink;
            this.docsLink.LinkClicked += this.OpenManualLink;
            StackLayout.Stack(this.welcomePage.ContentArea, 20, this.versionInfoLabel, this.aboutLink, this.docsLink);

            // modeSelectionPage
            this.wifiRadio = new RadRadioButton { AutoSize = true, Text = "Wi-Fi", CheckState = CheckState.Checked };
            this.ethernetRadio = new RadRadioButton { AutoSize = true, Text = "Ethernet" };
            this.advancedRadio = new RadRadioButton { AutoSize = true, Text = "Advanced" };
            StackLayout.Stack(this.modeSelectionPage.ContentArea, 20, this.wifiRadio, this.ethernetRadio, this.advancedRadio);

            // signInPage
            this.emailBox = new RadTextBoxControl { Width = 260 };
            this.signInPasswordBox = new RadTextBoxControl { Width = 260, PasswordChar = '*' };
            this.signInButton = new Button { AutoSize = true, Text = "OK" };
            this.signInMessageLabel = new Label { AutoSize = true, ForeColor = Color.FromArgb(218, 0, 0) };
            this.helpLink = new LinkLabel { AutoSize = true, Text = AppConstants.DownloadUrl };
            this.signInButton.Click += this.OnStartClick;
            this.helpLink.LinkClicked += this.OpenHelpLink;
            StackLayout.Stack(this.signInPage.ContentArea, 20, this.emailBox, this.signInPasswordBox, this.signInButton, this.signInMessageLabel, this.helpLink);

            // teamPage
            this.teamCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
            this.teamCombo.SelectedIndexChanged += this.OnTeamChanged;
            StackLayout.Stack(this.teamPage.ContentArea, 20, this.teamCombo);

            // adapterPage
            this.noDeviceLabel = new Label { AutoSize = true, Visible = false };
            this.adapterNameLabel = new Label { AutoSize = true };
            this.supportLink = new LinkLabel { AutoSize = true, Text = AppConstants.DownloadUrl };
            this.supportLink.LinkClicked += this.OpenDownloadLink;
            StackLayout.Stack(this.adapterPage.ContentArea, 20, this.supportLink, this.noDeviceLabel, this.adapterNameLabel);

            // applyPage
            this.networkCombo = new ComboBox { Width = 260 };
            this.progressPictureBox = new PictureBox { Image = AppResources.LoadingImage, Size = new Size(32, 32), Visible = false };
            this.passphraseBox = new RadTextBoxControl { Width = 260, PasswordChar = '*', Text = AppConstants.PassphraseHint };
            this.revealPassphraseIcon = new PictureBox { Image = AppResources.RevealPass, Size = new Size(16, 16) };
            this.statusLabel2 = new Label { AutoSize = true, Text = "!", ForeColor = Color.FromArgb(218, 0, 0), Visible = false };
            this.statusDetailLabel = new Label { AutoSize = true, Text = "!", ForeColor = Color.FromArgb(218, 0, 0), Visible = false };
            this.enableTxPowerCheckBox = new RadCheckBox { AutoSize = true, Text = "TX power" };
            this.txPowerLabel = new Label { AutoSize = true, Visible = false };
            this.txPowerCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
            this.advancedOptionsCheckBox = new RadCheckBox { AutoSize = true, Text = "Advanced", Visible = false };
            this.securityCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.keyLabel = new Label { AutoSize = true, Visible = false };
            this.userLabel = new Label { AutoSize = true, Visible = false };
            this.anonymousLabel = new Label { AutoSize = true, Visible = false };
            this.proxyLabel = new Label { AutoSize = true, Visible = false };
            this.ssidBox = NewOptionBox();
            this.passwordBox = NewOptionBox();
            this.keyBox = NewOptionBox();
            this.hostBox = NewOptionBox();
            this.portBox = NewOptionBox();
            this.userBox = NewOptionBox();
            this.domainBox = NewOptionBox();
            this.realmBox = NewOptionBox();
            this.identityBox = NewOptionBox();
            this.certificateBox = NewOptionBox();
            this.anonymousBox = NewOptionBox();
            this.confirmBox = NewOptionBox();
            this.altSsidBox = NewOptionBox();
            this.proxyBox = NewOptionBox();
            this.proxyPortBox = NewOptionBox();
            this.timeoutBox = NewOptionBox();
            this.networkCombo.DropDown += this.OnNetworkDropDown;
            this.networkCombo.DropDownClosed += this.OnNetworkLeave;
            this.networkCombo.TextChanged += this.OnNetworkTextChanged;
            this.networkCombo.SelectedIndexChanged += this.OnNetworkSelected;
            this.passphraseBox.Enter += this.OnPassphraseEnter;
            this.passphraseBox.MouseUp += this.OnPassphraseMouseUp;
            this.revealPassphraseIcon.Click += this.OnTogglePasswordMask;
            this.enableTxPowerCheckBox.ToggleStateChanged += this.OnTxPowerToggled;
            this.advancedOptionsCheckBox.ToggleStateChanged += this.UpdateKeyVisibility;
            this.optionsScroller = new RadScrollablePanel { Dock = DockStyle.Fill };
            StackLayout.Stack(this.optionsScroller, 10, this.networkCombo, this.statusLabel2, this.passphraseBox, this.revealPassphraseIcon, this.statusDetailLabel, this.progressPictureBox, this.securityCombo, this.enableTxPowerCheckBox, this.txPowerLabel, this.txPowerCombo, this.advancedOptionsCheckBox, this.ssidBox, this.passwordBox, this.keyLabel, this.keyBox, this.hostBox, this.portBox, this.userLabel, this.userBox, this.domainBox, this.realmBox, this.identityBox, this.certificateBox, this.anonymousLabel, this.anonymousBox, this.confirmBox, this.altSsidBox, this.proxyLabel, this.proxyBox, this.proxyPortBox, this.timeoutBox);
            this.applyPage.ContentArea.Controls.Add(this.optionsScroller);

            // passwordPage
            this.manualEntryRadio = new RadRadioButton { AutoSize = true, Text = "Manual" };
            this.autoRadio = new RadRadioButton { AutoSize = true, Text = "Automatic" };
            this.pskHintLabel = new Label { AutoSize = true };
            this.ssidTextBox = new RadTextBoxControl { Width = 260 };
            this.passwordLabel = new Label { AutoSize = true };
            this.passwordTextBox = new RadTextBoxControl { Width = 260 };
            this.wepLabel = new Label { AutoSize = true, Text = "!", Visible = false };
            this.manualEntryRadio.ToggleStateChanged += this.OnManualEntryChanged;
            this.passwordTextBox.Leave += this.OnPasswordLeave;
            StackLayout.Stack(this.passwordPage.ContentArea, 20, this.autoRadio, this.manualEntryRadio, this.pskHintLabel, this.ssidTextBox, this.passwordLabel, this.passwordTextBox, this.wepLabel);

            // networkPage
            this.autoConnectCheck = new RadCheckBox { AutoSize = true, Checked = true };
            this.newPasswordLabel = new Label { AutoSize = true };
            this.newPasswordBox = new RadTextBoxControl { Width = 260, PasswordChar = '*' };
            this.encryptionLabel = new Label { AutoSize = true };
            this.confirmPasswordBox = new RadTextBoxControl { Width = 260, PasswordChar = '*' };
            this.mismatchLabel = new Label { AutoSize = true, Text = "!", ForeColor = Color.FromArgb(218, 0, 0), Visible = false };
            this.mismatchWarningLabel = new Label { AutoSize = true, Text = "!", ForeColor = Color.FromArgb(218, 0, 0), Visible = false };
            this.tipLabel = new Label { AutoSize = true };
            this.autoConnectCheck.ToggleStateChanged += this.OnAdvancedToggled;
            StackLayout.Stack(this.networkPage.ContentArea, 20, this.autoConnectCheck, this.newPasswordLabel, this.newPasswordBox, this.encryptionLabel, this.confirmPasswordBox, this.mismatchLabel, this.mismatchWarningLabel, this.tipLabel);

            // connectPage
            this.statusLabel = new Label { AutoSize = true };
            this.messageLabel = new Label { AutoSize = true };
            this.errorDetailLabel = new Label { AutoSize = true };
            this.logoBox = new PictureBox { Image = AppResources.Loading, Size = new Size(32, 32) };
            StackLayout.Stack(this.connectPage.ContentArea, 20, this.statusLabel, this.logoBox, this.messageLabel, this.errorDetailLabel);

            // finalPage: one status row (image and text) per device, the messages and the summary
            this.signalIcon1 = new PictureBox { Size = new Size(16, 16) };
            this.signalIcon2 = new PictureBox { Size = new Size(16, 16) };
            this.signalIcon3 = new PictureBox { Size = new Size(16, 16) };
            this.signalIcon4 = new PictureBox { Size = new Size(16, 16) };
            this.signalIcon5 = new PictureBox { Size = new Size(16, 16) };
            this.signalLabel1 = new Label { AutoSize = true };
            this.signalLabel2 = new Label { AutoSize = true };
            this.signalLabel3 = new Label { AutoSize = true };
            this.signalLabel4 = new Label { AutoSize = true };
            this.signalLabel5 = new Label { AutoSize = true };
            this.progressLabel = new Label { AutoSize = true };
            this.finalBox = new RadTextBoxControl { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Size = new Size(560, 120) };
            StackLayout.Stack(this.finalPage.ContentArea, 20, this.signalIcon1, this.signalIcon2, this.signalIcon3, this.signalIcon4, this.signalIcon5);
            StackLayout.Stack(this.finalPage.ContentArea, 20, this.signalLabel1, this.signalLabel2, this.signalLabel3, this.signalLabel4, this.signalLabel5);
            foreach (Control label in new Control[] { this.signalLabel1, this.signalLabel2, this.signalLabel3, this.signalLabel4, this.signalLabel5 })
            {
                label.Left = 44;
            }
            StackLayout.Stack(this.finalPage.ContentArea, 130, this.progressLabel, this.finalBox);

            // Mainform
            this.wizard.Next += this.HandleBeforeNext;
            this.wizard.Previous += this.HandleBeforeBack;
            this.wizard.Cancel += this.HandleCancelClick;
            this.wizard.Finish += this.HandleExitClick;
            this.wizard.SelectedPageChanged += this.OnSelectedPageChanged;
            this.ClientSize = new Size(640, 520);
            this.Controls.Add(this.wizard);
            this.Icon = AppResources.WifiWizard;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += this.InitializeControls;
            this.Shown += this.OnWizardStart;
            this.FormClosing += this.HandleFormClosing;
            this.HelpRequested += this.HandleHelpRequest;
            // Windows turns F1 into HelpRequested; Mono's WinForms doesn't, so the key raises it here.
            this.KeyPreview = true;
            this.KeyDown += (s, e) => { if (e.KeyCode == Keys.F1) { e.SuppressKeyPress = true; this.OnHelpRequested(new HelpEventArgs(MousePosition)); } };
        }

        private static RadTextBoxControl NewOptionBox()
        {
            return new RadTextBoxControl { Width = 200, Visible = false };
        }
    }
}
