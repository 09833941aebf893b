/*
 * Runs a multi-page setup wizard built on a Telerik RadWizard. Nearly all state lives in static
 * fields shared by the constructor, the form event handlers and the page-routing code. The
 * constructor reads flags from ConfigReader, scans command-line switches for run mode, API mode
 * and sign-in overrides, and stores the timer callback. InitializeControls then creates the
 * ResourceManager, the tooltip provider and the combo contents that later handlers read.
 * OnWizardStart starts ActionsTimer and HandleFormClosing disposes it, while HandleBeforeNext and
 * HandleBeforeBack pick the next page from the current page and selectedConnection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Helpers;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.Layouts;
using System.Resources;
using System.Reflection;
using System.Linq;
using System.Threading;
using DraveFen.SDK.DraveFenIO;
using System.IO;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace DraveFen.WifiWizard
{
	public partial class Mainform : Form
	{
		/// <summary>
		/// Set from the radio buttons when leaving the mode selection page. Every later Next and
		/// Back branch compares it against configured values to choose its target page.
		/// </summary>
		private static AppConstants.ConnectionMode selectedConnection;

		/// <summary>
		/// Read in the constructor and overwritten by LoadSettings. While it is set,
		/// HandleBeforeNext only assigns e.Cancel and does no routing, and HandleBeforeBack returns
		/// early with the default Back step.
		/// </summary>
		private static bool hideOnClose;

		private static bool isCountingDown;

		private static bool isScanEnabled;

		/// <summary>
		/// Must be true before Next can leave the adapter page. Nothing in this class sets it.
		/// </summary>
		private static bool adaptersVerified;

		/// <summary>
		/// Set first in the constructor, then possibly by a switch, then possibly by
		/// InitializeControls when PlatformInfo.IsAvailable() is true. The last writer wins, and
		/// the value controls whether advancedRadio is shown and pre-checked.
		/// </summary>
		private static bool isReportPending;

		private static bool isRunningProbe;

		private static bool autoStart;

		private static bool hasOneTeam;

		private static bool isLocked;

		/// <summary>
		/// Recomputed on the interface and password pages. It becomes set when any non-null
		/// DetectedTypes entry reports IsInterface as false.
		/// </summary>
		private static bool hasConcreteTypes;

		private static bool enableHelp;

		private static bool useLegacyMode;

		private static bool isFinishing;

		private static bool autoConnect;

		private static bool restartRequired;

		private static bool hasTimedOut;

		private static bool hasFailures;

		private static bool retryOnFail;

		private static bool isTeamListReady;

		private static byte scanLevel;

		private static int timeoutSeconds;

		private static string titleText;

		private static string deviceSsid;

		private static string devicePassword;

		private static string nextButtonText;

		private static string backButtonText;

		private static string emailOverride;

		/// <summary>
		/// The email, password and team overrides start empty. They are filled only from prefixed
		/// command-line switches.
		/// </summary>
		private static string passwordOverride;

		private static string teamOverride;

		private static string placeholderText;

		private static DateTime lastScanTime;

		/// <summary>
		/// The fields from here to profileNames have no reader or writer in this class except
		/// profileNames, whose length the constructor takes from config.
		/// </summary>
		private static bool[] pageFlags;

		private static byte[] rawBuffer;

		private static AppConstants.DeviceEntry[] deviceEntries;

		private static string[] interfaceNames;

		private static int[] channelIndexes;

		private static int[] signalLevels;

		private static string[] profileNames;

		internal static string AppTitle;

		internal static int FormLeft;

		internal static int FormTop;

		internal static LaunchMode RunMode;

		internal static int ProgressStep;

		internal static int ErrorCount;

		internal static int ScanCount;

		internal static string ProfileFolder;

		internal static byte[] ImageData;

		/// <summary>
		/// Read on the adapter page, where a null array and an array of only null entries both
		/// block Next.
		/// </summary>
		internal static DraveFenHandle[] Handles;

		internal static DeviceInfo[] DetectedTypes;

		internal static List<string> WarningMessages;

		internal static List<string> LogEntries;

		internal static List<ProtectedSettings> Profiles;

		internal static List<ProtectedSettings> SavedProfiles;

		/// <summary>
		/// Set to the form being constructed. Because all state is static, a second form would
		/// share and overwrite the first one's fields.
		/// </summary>
		private static Mainform instance;

		internal Thread WorkerThread;

		internal Thread ScanThread;

		internal static ResourceManager LocalResources;

		private static TimerCallback actionsCallback;

		/// <summary>
		/// Created by OnWizardStart from actionsCallback. The public static field is checked for
		/// null and reset to null after disposal, so only the first close disposes it.
		/// </summary>
		public static System.Threading.Timer ActionsTimer;

		private ToolTip hintProvider;

		private IContainer components;

		private RadWizard wizard;

		private WizardCompletionPage finishPage;

		private Panel headerPanel;

		private Panel contentPanel;

		private Panel footerPanel;

		private WizardPage modeSelectionPage;

		private WizardPage adapterPage;

		private Office2013LightTheme officeTheme;

		private Label titleLabel;

		private Panel leftPanel;

		private Panel buttonPanel;

		private Panel detailPanel;

		private Panel summaryPanel;

		private Panel optionsPanel;

		private Panel previewPanel;

		private WizardPage applyPage;

		private WizardPage verifyPage;

		private WizardPage interfacePage;

		private WizardPage scanPage;

		private WizardPage networkPage;

		private WizardPage connectPage;

		private Label noDeviceLabel;

		private RadRadioButton wifiRadio;

		private Label statusLabel;

		private Label stepTwoLabel;

		private Label stepThreeLabel;

		private Label stepFourLabel;

		private Label stepFiveLabel;

		private RadScrollablePanel optionsScroller;

		private Label messageLabel;

		private ComboBox txPowerCombo;

		private Label txPowerLabel;

		private RadTextBoxControl ssidBox;

		private RadTextBoxControl passwordBox;

		private RadTextBoxControl keyBox;

		private Label keyLabel;

		private RadTextBoxControl hostBox;

		private RadTextBoxControl portBox;

		private RadTextBoxControl userBox;

		private RadTextBoxControl domainBox;

		private Label userLabel;

		private RadTextBoxControl realmBox;

		private RadTextBoxControl identityBox;

		private RadTextBoxControl certificateBox;

		private RadTextBoxControl anonymousBox;

		private Label anonymousLabel;

		private RadTextBoxControl confirmBox;

		private RadTextBoxControl altSsidBox;

		private RadTextBoxControl proxyBox;

		private RadTextBoxControl proxyPortBox;

		private Label proxyLabel;

		private RadTextBoxControl timeoutBox;

		private ComboBox securityCombo;

		private Label securityLabel;

		private Label encryptionLabel;

		private RadTextBoxControl newPasswordBox;

		private Label newPasswordLabel;

		private RadTextBoxControl confirmPasswordBox;

		private Label mismatchLabel;

		private Label tipLabel;

		private Label progressLabel;

		private PictureBox logoBox;

		private Label errorDetailLabel;

		private ComboBox networkCombo;

		private Label adapterLabel;

		private RadScrollablePanel adapterScroller;

		private PictureBox adapterPicture;

		private Label adapterNameLabel;

		private RadCheckBox autoConnectCheck;

		private RadRadioButton advancedRadio;

		private Panel advancedPanel;

		private WizardPage passwordPage;

		private Label passwordHintLabel;

		private Label securityNoteLabel;

		private Label pathLabel;

		private RadRadioButton manualEntryRadio;

		private RadRadioButton autoRadio;

		private RadTextBoxControl passwordTextBox;

		private Label passwordLabel;

		private Label pskHintLabel;

		private RadTextBoxControl ssidTextBox;

		private Label wepLabel;

		private Label mismatchWarningLabel;

		private Panel summaryHostPanel;

		private WizardPage finalPage;

		private Panel reviewPanel;

		private WizardPage signInPage;

		private LinkLabel helpLink;

		private Button signInButton;

		private Label helpTextLabel;

		private Label captionLabel;

		private RadTextBoxControl signInPasswordBox;

		private RadTextBoxControl emailBox;

		private RadScrollablePanel scanScroller;

		private PictureBox signalIcon1;

		private Label signalLabel1;

		private PictureBox signalIcon2;

		private Label signalLabel2;

		private PictureBox signalIcon3;

		private Label signalLabel3;

		private PictureBox signalIcon4;

		private Label signalLabel4;

		private PictureBox signalIcon5;

		private Label signalLabel5;

		private Label channelLabel;

		private Label bandLabel;

		private Label rateLabel;

		private Label macLabel;

		private Label vendorLabel;

		private Label driverLabel;

		private Label firmwareLabel;

		private Label modeLabel;

		private Panel deviceInfoPanel;

		private WizardPage teamPage;

		private Label errorTitleLabel;

		private ComboBox teamCombo;

		private Label regionLabel;

		private Label signInMessageLabel;

		private RadScrollablePanel regionScroller;

		private Label channelWidthLabel;

		private Label antennaLabel;

		private Button retryButton;

		private Label retryHintLabel;

		private RadTextBoxControl passphraseBox;

		private PictureBox revealPassphraseIcon;

		private Label statusLabel2;

		private Label statusDetailLabel;

		private PictureBox progressPictureBox;

		private Label warningTextLabel;

		private RadRadioButton ethernetRadio;

		private LinkLabel supportLink;

		private Label contactLabel;

		private Label emailLabel;

		private Label phoneLabel;

		private Label websiteLabel;

		private Label faqLabel;

		private Label licenseLabel;

		private Label copyrightLabel;

		private Label buildLabel;

		private Label platformLabel;

		private Label osLabel;

		private Label kernelLabel;

		private Label memoryLabel;

		private Label diskLabel;

		private Label cpuLabel;

		private Panel finishPanel;

		private WizardWelcomePage welcomePage;

		private Label welcomeLabel;

		private Label welcomeTextLabel;

		private Label introLabel;

		private Label introTextLabel;

		private LinkLabel aboutLink;

		private Label versionInfoLabel;

		private LinkLabel docsLink;

		private RadCheckBox enableTxPowerCheckBox;

		private RadCheckBox advancedOptionsCheckBox;

		private Label finishLabel;

		private Label finishTextLabel;

		private Label nextStepsLabel;

		private Label nextStepsTextLabel;

		private Label finalNoteLabel;

		private RadTextBoxControl finalBox;

		public Mainform(string[] switches)
		{
			// The theme name is assigned before InitializeComponent creates the controls.
			ThemeResolutionService.ApplicationThemeName = StringTable.Get(3068);
			this.InitializeComponent();
			// Clears the built-in header content. InitializeControls later adds a hosted
			// PageHeader to this same collection.
			this.wizard.PageHeaderElement.Children.Clear();
			Mainform.hideOnClose = (ConfigReader.GetInt(13208) != 0);
			Mainform.isCountingDown = (ConfigReader.GetInt(13212) != 0);
			Mainform.scanLevel = (byte)ConfigReader.GetInt(13216);
			// Only the array length comes from config; the entries stay null here.
			Mainform.profileNames = new string[ConfigReader.GetInt(13220)];
			Mainform.Profiles = new List<ProtectedSettings>();
			Mainform.LogEntries = new List<string>();
			Mainform.instance = this;
			Mainform.backButtonText = string.Empty;
			Mainform.nextButtonText = string.Empty;
			Mainform.emailOverride = string.Empty;
			Mainform.passwordOverride = string.Empty;
			Mainform.teamOverride = string.Empty;
			Mainform.RunMode = (LaunchMode)ConfigReader.GetInt(13224);
			Mainform.isReportPending = (ConfigReader.GetInt(13228) != 0);
			// The default API mode is set before the switch loop, so any matching switch replaces
			// it.
			ApiClient.Mode = StringTable.Get(11564);
			// Both the start index and the step of this loop come from config. A single switch can
			// match several of the checks below, and a later match overwrites an earlier one.
			int num = ConfigReader.GetInt(13232);
			while (num < switches.Length)
			{
				string text = switches[num];
				if (text == StringTable.Get(11643))
				{
					Mainform.RunMode = (LaunchMode)ConfigReader.GetInt(13236);
				}
				if (text == StringTable.Get(11660))
				{
					Mainform.RunMode = (LaunchMode)ConfigReader.GetInt(13240);
				}
				if (text == StringTable.Get(11677))
				{
					ApiClient.Mode = StringTable.Get(11686);
				}
				if (text == StringTable.Get(11771))
				{
					ApiClient.Mode = StringTable.Get(11782);
				}
				if (text == StringTable.Get(11869))
				{
					ApiClient.DebugEnabled = (ConfigReader.GetInt(13244) != 0);
				}
				if (text == StringTable.Get(11878))
				{
					Mainform.isReportPending = (ConfigReader.GetInt(13248) != 0);
				}
				// Substring throws when a switch is shorter than the prefix being tested. The
				// empty catch then drops that switch's remaining prefix checks, so a short first
				// prefix can hide a later password or team match.
				try
				{
					if (text.Substring(ConfigReader.GetInt(13252), ConfigReader.GetInt(13256)) == StringTable.Get(11891))
					{
						// The value is the rest of the switch after its prefix, with start and
						// length taken from config.
						Mainform.emailOverride = text.Substring(ConfigReader.GetInt(13260), text.Length - ConfigReader.GetInt(13264));
					}
					if (text.Substring(ConfigReader.GetInt(13268), ConfigReader.GetInt(13272)) == StringTable.Get(11904))
					{
						Mainform.passwordOverride = text.Substring(ConfigReader.GetInt(13276), text.Length - ConfigReader.GetInt(13280));
					}
					if (text.Substring(ConfigReader.GetInt(13284), ConfigReader.GetInt(13288)) == StringTable.Get(11915))
					{
						Mainform.teamOverride = text.Substring(ConfigReader.GetInt(13292), text.Length - ConfigReader.GetInt(13296));
					}
				}
				catch (Exception)
				{
				}
				num += ConfigReader.GetInt(13300);
			}
			// Stored here so that OnWizardStart can build ActionsTimer from it.
			Mainform.actionsCallback = new TimerCallback(Mainform.OnTimerTick);
		}

		/// <summary>
		/// Called when CanNavigate fails on Next. It reloads four flags, overwriting hideOnClose
		/// from the constructor, and returns the wizard to the adapter page.
		/// </summary>
		internal void LoadSettings()
		{
			Mainform.autoStart = (ConfigReader.GetInt(4124) != 0);
			Mainform.enableHelp = (ConfigReader.GetInt(4128) != 0);
			Mainform.hideOnClose = (ConfigReader.GetInt(4132) != 0);
			Mainform.isRunningProbe = (ConfigReader.GetInt(4136) != 0);
			this.wizard.SelectedPage = this.adapterPage;
		}

		/// <summary>
		/// The form is hidden first. The timer is then rescheduled with configured values, the
		/// thread sleeps for a configured time, and the timer is disposed. Any exception is
		/// swallowed, so closing continues either way.
		/// </summary>
		private void HandleFormClosing(object sender, FormClosingEventArgs e)
		{
			this.Hide();
			if (ActionsTimer != null)
			{
				try
				{
					ActionsTimer.Change(ConfigReader.GetInt(4140), ConfigReader.GetInt(4144));
					Thread.Sleep(ConfigReader.GetInt(4148));
					ActionsTimer.Dispose();
					ActionsTimer = null;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Sets up LocalResources and hintProvider. ConfigureToolTips and HandleBeforeNext call
		/// both, so they need this method to have run first.
		/// </summary>
		private void InitializeControls(object sender, EventArgs e)
		{
			PageHeader pageHeader = new PageHeader();
			pageHeader.Dock = (DockStyle)ConfigReader.GetInt(4152);
			// Scales the header height as height * a / b with integer math, multiplying first. For
			// example, 61 * 1 / 2 gives 30, because the remainder is dropped.
			pageHeader.Size = new Size(this.wizard.PageHeaderElement.Size.Width, this.wizard.PageHeaderElement.Size.Height * ConfigReader.GetInt(4156) / ConfigReader.GetInt(4160));
			this.wizard.PageHeaderElement.Children.Add(new RadHostItem(pageHeader));
			Mainform.LocalResources = new ResourceManager(StringTable.Get(1276), Assembly.GetExecutingAssembly());
			Mainform.AppTitle = Mainform.LocalResources.GetString(StringTable.Get(1285));
			// Both combos are cleared before filling, so running this again does not duplicate
			// items. Each security entry is a fixed prefix followed by localized text.
			this.txPowerCombo.Items.Clear();
			this.txPowerCombo.Items.Add(Mainform.LocalResources.GetString(StringTable.Get(1312)));
			this.txPowerCombo.Items.Add(Mainform.LocalResources.GetString(StringTable.Get(1335)));
			this.txPowerCombo.Items.Add(Mainform.LocalResources.GetString(StringTable.Get(1356)));
			this.txPowerCombo.Items.Add(Mainform.LocalResources.GetString(StringTable.Get(1377)));
			this.securityCombo.Items.Clear();
			this.securityCombo.Items.Add(StringTable.Get(1398) + Mainform.LocalResources.GetString(StringTable.Get(1403)));
			this.securityCombo.Items.Add(StringTable.Get(1422) + Mainform.LocalResources.GetString(StringTable.Get(1403)));
			this.securityCombo.Items.Add(StringTable.Get(1429) + Mainform.LocalResources.GetString(StringTable.Get(1434)));
			Mainform.deviceSsid = Mainform.LocalResources.GetString(StringTable.Get(1447));
			if (PlatformInfo.IsAvailable())
			{
				Mainform.isReportPending = (ConfigReader.GetInt(4164) != 0);
			}
			this.advancedRadio.Visible = Mainform.isReportPending;
			this.hintProvider = new ToolTip();
			// The default button captions are saved before Next gets its custom text.
			// HandleBeforeNext restores them after the mode selection page.
			Mainform.backButtonText = this.wizard.BackButton.Text;
			Mainform.nextButtonText = this.wizard.NextButton.Text;
			this.wizard.BackButton.Visibility = (ElementVisibility)ConfigReader.GetInt(4168);
			this.wizard.CancelButton.Visibility = (ElementVisibility)ConfigReader.GetInt(4172);
			this.wizard.NextButton.Text = Mainform.LocalResources.GetString(StringTable.Get(1470));
			this.wizard.CancelButton.Text = Mainform.LocalResources.GetString(StringTable.Get(1485));
			// The four version parts come from config, not from the assembly version shown on
			// versionInfoLabel.
			Version version = new Version(ConfigReader.GetInt(4176), ConfigReader.GetInt(4180), ConfigReader.GetInt(4184), ConfigReader.GetInt(4188));
			UsageReporter.Report(StringTable.Get(1500), version, StringTable.Get(1531));
		}

		private void OnWizardStart(object sender, EventArgs e)
		{
			// Due time and period come from config. The callback is the one the constructor
			// stored.
			Mainform.ActionsTimer = new System.Threading.Timer(Mainform.actionsCallback, null, ConfigReader.GetInt(4192), ConfigReader.GetInt(4196));
			this.ConfigureToolTips();
			if (Mainform.isReportPending)
			{
				this.advancedRadio.CheckState = (CheckState)ConfigReader.GetInt(4200);
			}
			this.wizard.HelpButton.Click += this.OpenHelpLink;
			// Overrides fill the sign-in boxes only when longer than a configured length, so empty
			// overrides never replace existing text.
			if (Mainform.emailOverride.Length > ConfigReader.GetInt(4204))
			{
				this.emailBox.Text = Mainform.emailOverride;
			}
			if (Mainform.passwordOverride.Length > ConfigReader.GetInt(4208))
			{
				this.signInPasswordBox.Text = Mainform.passwordOverride;
			}
			if ((int)Mainform.RunMode == ConfigReader.GetInt(4212))
			{
				this.noDeviceLabel.Visible = (ConfigReader.GetInt(4216) != 0);
			}
			// The text is appended with +=, so the assembly version is added after whatever the
			// label already holds.
			this.versionInfoLabel.Text += string.Format(StringTable.Get(1564), Assembly.GetExecutingAssembly().GetName().Version.ToString());
			this.versionInfoLabel.BringToFront();
		}

		private void ConfigureToolTips()
		{
			// The three radio tooltips replace a marker string with Environment.NewLine so the
			// hint shows on several lines.
			this.hintProvider.SetToolTip(this.wifiRadio, Mainform.LocalResources.GetString(StringTable.Get(1573)).Replace(StringTable.Get(1600), Environment.NewLine));
			this.hintProvider.SetToolTip(this.networkCombo, Mainform.LocalResources.GetString(StringTable.Get(1605)));
			this.hintProvider.SetToolTip(this.statusDetailLabel, Mainform.LocalResources.GetString(StringTable.Get(1632)));
			this.hintProvider.SetToolTip(this.statusLabel2, Mainform.LocalResources.GetString(StringTable.Get(1647)));
			this.hintProvider.SetToolTip(this.progressPictureBox, Mainform.LocalResources.GetString(StringTable.Get(1670)));
			this.hintProvider.SetToolTip(this.advancedRadio, Mainform.LocalResources.GetString(StringTable.Get(1691)).Replace(StringTable.Get(1600), Environment.NewLine));
			this.hintProvider.SetToolTip(this.ethernetRadio, Mainform.LocalResources.GetString(StringTable.Get(1716)).Replace(StringTable.Get(1600), Environment.NewLine));
		}

		/// <summary>
		/// When hideOnClose is set, the form is hidden before Close runs.
		/// </summary>
		private void HandleCancelClick(object sender, EventArgs e)
		{
			if (Mainform.hideOnClose)
			{
				this.Hide();
			}
			this.Close();
		}

		private void OpenHelpLink(object sender, EventArgs e)
		{
			try
			{
				// Opens the help address with the shell. If that throws, the fallback starts a
				// program named in the string table with the address as its argument.
				Process.Start(AppConstants.HelpUrl);
			}
			catch (Exception)
			{
				Process.Start(StringTable.Get(1739), AppConstants.HelpUrl);
			}
		}

		/// <summary>
		/// Uses the same open-then-fallback logic as OpenHelpLink, but for the form's help request.
		/// </summary>
		private void HandleHelpRequest(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				Process.Start(AppConstants.HelpUrl);
			}
			catch (Exception)
			{
				Process.Start(StringTable.Get(1739), AppConstants.HelpUrl);
			}
		}

		/// <summary>
		/// Where a branch picks a target page itself, it sets SelectedPage and then assigns
		/// e.Cancel from config. The wizard's own Next step therefore depends on that configured
		/// flag. Branches that set nothing leave the default step.
		/// </summary>
		private void HandleBeforeNext(object sender, WizardCancelEventArgs e)
		{
			if (!this.CanNavigate())
			{
				// The null check on e applies only here. The other branches use e directly.
				if (e != null)
				{
					e.Cancel = (ConfigReader.GetInt(4220) != 0);
					this.LoadSettings();
				}
				return;
			}
			if (Mainform.hideOnClose)
			{
				e.Cancel = (ConfigReader.GetInt(4224) != 0);
			}
			else if (this.wizard.SelectedPage == this.modeSelectionPage)
			{
				// The Wi-Fi radio is tested before Ethernet. Any other state falls through to the
				// third mode.
				if ((int)this.wifiRadio.CheckState == ConfigReader.GetInt(4228))
				{
					Mainform.selectedConnection = (AppConstants.ConnectionMode)ConfigReader.GetInt(4232);
				}
				else if ((int)this.ethernetRadio.CheckState == ConfigReader.GetInt(4236))
				{
					Mainform.selectedConnection = (AppConstants.ConnectionMode)ConfigReader.GetInt(4240);
				}
				else
				{
					Mainform.selectedConnection = (AppConstants.ConnectionMode)ConfigReader.GetInt(4244);
				}
				this.wizard.BackButton.Text = Mainform.backButtonText;
				this.wizard.NextButton.Text = Mainform.nextButtonText;
				this.wizard.BackButton.Visibility = (ElementVisibility)ConfigReader.GetInt(4248);
				// Only two of the modes go straight to the adapter page from here. The other mode
				// continues with the wizard's default step.
				if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4252) || (int)Mainform.selectedConnection == ConfigReader.GetInt(4256))
				{
					this.Cursor = Cursors.WaitCursor;
					this.wizard.SelectedPage = this.adapterPage;
					e.Cancel = (ConfigReader.GetInt(4260) != 0);
				}
			}
			else if (this.wizard.SelectedPage == this.signInPage)
			{
				e.Cancel = (ConfigReader.GetInt(4264) != 0);
				this.Cursor = Cursors.WaitCursor;
				// The sign-in task is not awaited. The handler returns right away with the wait
				// cursor still showing, and any exception from the task is not observed here.
				_ = this.login_checkLoginPage();
			}
			else if (this.wizard.SelectedPage == this.teamPage)
			{
				this.wizard.SelectedPage = this.adapterPage;
				e.Cancel = (ConfigReader.GetInt(4268) != 0);
			}
			else if (this.wizard.SelectedPage == this.adapterPage)
			{
				// For example, Handles = { null, null } gives a count of 0 and is blocked just
				// like a null array.
				if (Mainform.Handles == null || Mainform.Handles.Count(handle => handle != null) == 0)
				{
					e.Cancel = (ConfigReader.GetInt(4272) != 0);
				}
				else if (!Mainform.adaptersVerified)
				{
					e.Cancel = (ConfigReader.GetInt(4276) != 0);
				}
				else if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4280))
				{
					// The password page is prepared before it is selected, so it shows current
					// data when it appears.
					this.PreparePasswordPage();
					this.wizard.SelectedPage = this.passwordPage;
					e.Cancel = (ConfigReader.GetInt(4284) != 0);
				}
				else
				{
					this.Cursor = Cursors.WaitCursor;
				}
			}
			else if (this.wizard.SelectedPage == this.applyPage)
			{
				this.Cursor = Cursors.WaitCursor;
				// UpdateSummary and RefreshDevices run whatever the validation result is. The
				// result is checked afterwards.
				byte result = this.ValidateSettings();
				this.UpdateSummary();
				this.RefreshDevices();
				if (result != 0)
				{
					// Exactly one configured code gets the first message. Every other nonzero code
					// gets the second message on both status controls.
					if (result == ConfigReader.GetInt(4288))
					{
						this.hintProvider.SetToolTip(this.statusLabel2, Mainform.LocalResources.GetString(StringTable.Get(1764)));
						this.hintProvider.SetToolTip(this.statusDetailLabel, Mainform.LocalResources.GetString(StringTable.Get(1764)));
					}
					else
					{
						this.hintProvider.SetToolTip(this.statusLabel2, Mainform.LocalResources.GetString(StringTable.Get(1785)));
						this.hintProvider.SetToolTip(this.statusDetailLabel, Mainform.LocalResources.GetString(StringTable.Get(1785)));
					}
					this.statusLabel2.Visible = (ConfigReader.GetInt(4292) != 0);
					this.statusDetailLabel.Visible = (ConfigReader.GetInt(4296) != 0);
					e.Cancel = (ConfigReader.GetInt(4300) != 0);
				}
				else
				{
					// On success the tooltips are cleared, so an earlier error hint does not stay
					// on the controls.
					this.hintProvider.SetToolTip(this.statusLabel2, string.Empty);
					this.hintProvider.SetToolTip(this.statusDetailLabel, string.Empty);
					if ((int)Mainform.selectedConnection != ConfigReader.GetInt(4304))
					{
						this.wizard.SelectedPage = this.connectPage;
						e.Cancel = (ConfigReader.GetInt(4316) != 0);
					}
				}
			}
			else if (this.wizard.SelectedPage == this.verifyPage)
			{
				this.UpdateSummary();
			}
			else if (this.wizard.SelectedPage == this.interfacePage)
			{
				this.Cursor = Cursors.WaitCursor;
				// RefreshDevices runs before DetectedTypes is scanned, so the scan sees freshly
				// refreshed entries.
				this.RefreshDevices();
				// The flag is reset, then set again if any non-null entry is not an interface.
				// Null entries are skipped.
				Mainform.hasConcreteTypes = (ConfigReader.GetInt(4320) != 0);
				DeviceInfo[] array = Mainform.DetectedTypes;
				int num = ConfigReader.GetInt(4324);
				while (num < array.Length)
				{
					DeviceInfo f = array[num];
					if (f != null)
					{
						if (!f.IsInterface)
						{
							Mainform.hasConcreteTypes = (ConfigReader.GetInt(4328) != 0);
						}
					}
					num += ConfigReader.GetInt(4332);
				}
				// Concrete types jump to the connect page no matter which mode is chosen. Only
				// without them does the mode decide on the network page.
				if (Mainform.hasConcreteTypes)
				{
					this.wizard.SelectedPage = this.connectPage;
					e.Cancel = (ConfigReader.GetInt(4336) != 0);
				}
				else if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4340))
				{
					this.wizard.SelectedPage = this.networkPage;
					e.Cancel = (ConfigReader.GetInt(4344) != 0);
				}
			}
			else if (this.wizard.SelectedPage == this.passwordPage)
			{
				// Same scan as on the interface page, but without RefreshDevices. It uses
				// DetectedTypes from the most recent refresh.
				Mainform.hasConcreteTypes = (ConfigReader.GetInt(4348) != 0);
				DeviceInfo[] array2 = Mainform.DetectedTypes;
				int num = ConfigReader.GetInt(4352);
				while (num < array2.Length)
				{
					DeviceInfo f2 = array2[num];
					if (f2 != null)
					{
						if (!f2.IsInterface)
						{
							Mainform.hasConcreteTypes = (ConfigReader.GetInt(4356) != 0);
						}
					}
					num += ConfigReader.GetInt(4360);
				}
				// When the check fails, the box is reset to a fixed string and the handler returns
				// before UpdatePasswordPage or any page jump.
				if (!this.ValidateNumericBox(this.passwordTextBox, ConfigReader.GetInt(4364), ConfigReader.GetInt(4368) != 0))
				{
					e.Cancel = (ConfigReader.GetInt(4372) != 0);
					this.passwordTextBox.Text = StringTable.Get(618);
					return;
				}
				this.UpdatePasswordPage(Mainform.hasConcreteTypes);
				if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4376) && Mainform.hasConcreteTypes)
				{
					this.wizard.SelectedPage = this.connectPage;
					e.Cancel = (ConfigReader.GetInt(4380) != 0);
				}
			}
			else if (this.wizard.SelectedPage == this.scanPage)
			{
				this.Cursor = Cursors.WaitCursor;
				if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4384))
				{
					this.wizard.SelectedPage = this.connectPage;
					e.Cancel = (ConfigReader.GetInt(4388) != 0);
				}
			}
			else if (this.wizard.SelectedPage == this.networkPage)
			{
				// Both warning labels are reset first, so only the check that fails now shows its
				// label.
				this.mismatchLabel.Visible = (ConfigReader.GetInt(4392) != 0);
				this.mismatchWarningLabel.Visible = (ConfigReader.GetInt(4396) != 0);
				// The mismatch check runs before the ASCII check. Differing entries stop
				// navigation even when both are valid text.
				if (this.newPasswordBox.Text != this.confirmPasswordBox.Text)
				{
					this.mismatchLabel.Visible = (ConfigReader.GetInt(4400) != 0);
					e.Cancel = (ConfigReader.GetInt(4404) != 0);
					return;
				}
				// The ASCII check runs only for text longer than a configured length. Shorter
				// matching entries go straight to ApplyNewPassword.
				if (this.newPasswordBox.Text.Length > ConfigReader.GetInt(4408))
				{
					if (!this.ValidateAsciiText(this.newPasswordBox))
					{
						this.mismatchWarningLabel.Visible = (ConfigReader.GetInt(4412) != 0);
						e.Cancel = (ConfigReader.GetInt(4416) != 0);
						return;
					}
				}
				this.Cursor = Cursors.WaitCursor;
				this.ApplyNewPassword();
			}
			else if (this.wizard.SelectedPage == this.finalPage)
			{
				Mainform.isRunningProbe = (ConfigReader.GetInt(4420) != 0);
			}
		}

		/// <summary>
		/// Mirrors HandleBeforeNext: when a branch chooses a page, it sets SelectedPage and assigns
		/// e.Cancel from config.
		/// </summary>
		private void HandleBeforeBack(object sender, WizardCancelEventArgs e)
		{
			if (!this.CanNavigate())
			{
				if (e != null)
				{
					e.Cancel = (ConfigReader.GetInt(4424) != 0);
					this.wizard.SelectedPage = this.adapterPage;
				}
			}
			else
			{
				// With hideOnClose set, no routing happens and the default Back step applies.
				if (Mainform.hideOnClose)
				{
					return;
				}
				if (this.wizard.SelectedPage == this.signInPage)
				{
					e.Cancel = (ConfigReader.GetInt(4428) != 0);
					// Going back from the sign-in page resets the connection mode before the jump to
					// the adapter page.
					Mainform.selectedConnection = (AppConstants.ConnectionMode)ConfigReader.GetInt(4432);
					this.wizard.SelectedPage = this.adapterPage;
				}
				else if (this.wizard.SelectedPage == this.teamPage)
				{
					// From the team page, Back always goes to the sign-in page.
					this.wizard.SelectedPage = this.signInPage;
					e.Cancel = (ConfigReader.GetInt(4436) != 0);
				}
				else if (this.wizard.SelectedPage == this.adapterPage)
				{
					// From the adapter page, Back returns to mode selection for the two modes that
					// skip sign-in, and to the sign-in page otherwise.
					if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4440) || (int)Mainform.selectedConnection == ConfigReader.GetInt(4444))
					{
						this.wizard.SelectedPage = this.modeSelectionPage;
					}
					else
					{
						this.wizard.SelectedPage = this.signInPage;
					}
					e.Cancel = (ConfigReader.GetInt(4448) != 0);
				}
				else if (this.wizard.SelectedPage == this.passwordPage)
				{
					// Only one mode is redirected to the adapter page. Other modes take the
					// default Back step from the password page.
					if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4452))
					{
						this.wizard.SelectedPage = this.adapterPage;
						e.Cancel = (ConfigReader.GetInt(4456) != 0);
					}
				}
				else if (this.wizard.SelectedPage == this.networkPage)
				{
					// For the matching mode, Back skips directly to the interface page.
					if ((int)Mainform.selectedConnection == ConfigReader.GetInt(4460))
					{
						this.wizard.SelectedPage = this.interfacePage;
						e.Cancel = (ConfigReader.GetInt(4464) != 0);
					}
				}
				else if (this.wizard.SelectedPage == this.finalPage)
				{
					// Back from the final page and from the finish page both restart at mode
					// selection.
					this.wizard.SelectedPage = this.modeSelectionPage;
					e.Cancel = (ConfigReader.GetInt(4468) != 0);
				}
				else if (this.wizard.SelectedPage == this.finishPage)
				{
					this.wizard.SelectedPage = this.modeSelectionPage;
					e.Cancel = (ConfigReader.GetInt(4472) != 0);
				}
			}
		}

		/// <summary>
		/// Calls Close directly without the hideOnClose check in HandleCancelClick.
		/// HandleFormClosing still hides the form and stops the timer.
		/// </summary>
		private void HandleExitClick(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
