/*
 * Runs the wizard form's event handlers and a static timer callback that drives device scanning,
 * result polling and network-list refresh. OnTimerTick acts as a state machine over static flags
 * (autoStart, enableHelp, isRunningProbe, isCountingDown, isFinishing, autoConnect). Each branch
 * reschedules ActionsTimer with Change, so the interval encodes how soon the next step runs.
 * Because the callback runs off the UI thread, it updates controls through Invoke. The other
 * handlers check text-box input, look up teams in ApiClient.ActiveProfile, open help links, copy
 * stored passphrases into the form and show or hide dependent controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Helpers;
using DraveFen.WifiWizard.Properties;

namespace DraveFen.WifiWizard
{
	public partial class Mainform : Form
	{
		/// <summary>
		/// Branches are tried in fixed priority: autoStart, then enableHelp, then isRunningProbe,
		/// else the idle countdown. The state argument is not read. Every path that returns
		/// normally calls ActionsTimer.Change, except the idle path that creates the timer.
		/// </summary>
		private static void OnTimerTick(object state)
		{
			bool flag = Mainform.autoStart;
			if (flag)
			{
				// Clearing autoStart makes this branch run once. With isFinishing and autoConnect
				// both set, the next probe tick skips the rescan test and goes straight to
				// FinishScan.
				Mainform.autoStart = false;
				Mainform.autoConnect = true;
				Mainform.isFinishing = true;
				Mainform.lastScanTime = DateTime.UtcNow;
				Mainform.ActionsTimer.Change(47, 47);
			}
			else
			{
				bool flag2 = Mainform.enableHelp;
				if (flag2)
				{
					// Set when any detected entry reports Completed. The loop does not break, and
					// an empty DetectedTypes leaves it false.
					bool flag3 = false;
					int i = 0;
					while (i < Mainform.DetectedTypes.Length)
					{
						bool flag4 = Mainform.DetectedTypes[i].Result == AppConstants.DeviceEntry.Completed;
						if (flag4)
						{
							flag3 = true;
						}
						i++;
					}
					// Runs on every help tick, whether or not any entry has completed.
					Mainform.instance.UpdateDeviceStatus(false, true);
					bool flag5 = flag3;
					if (flag5)
					{
						// Clearing enableHelp means this completion block runs once, and later
						// ticks fall through to the probe or idle branches.
						Mainform.enableHelp = false;
						Mainform.hideOnClose = true;
						Mainform.instance.logoBox.Invoke(new MethodInvoker(delegate
						{
							Mainform.instance.logoBox.Visible = false;
						}));
						// Each matching entry overwrites the label, so the text left showing comes
						// from the last entry with State 0 or with a result other than Completed
						// or Verified. Both cases clear hasFailures.
						for (int j = 0; j < Mainform.DetectedTypes.Length; j++)
						{
							bool flag6 = Mainform.DetectedTypes[j].State == 0;
							if (flag6)
							{
								Mainform.instance.progressLabel.Invoke(new MethodInvoker(delegate
								{
									Mainform.instance.progressLabel.Text = Resources.IDS_COMMON_SCANNER_FAILED_RELAUNCH_SCAN_PROGRESS;
								}));
								Mainform.hasFailures = false;
							}
							else
							{
								bool flag7 = Mainform.DetectedTypes[j].Result != AppConstants.DeviceEntry.Completed && Mainform.DetectedTypes[j].Result != AppConstants.DeviceEntry.Verified;
								if (flag7)
								{
									Mainform.instance.progressLabel.Invoke(new MethodInvoker(delegate
									{
										Mainform.instance.progressLabel.Text = Resources.IDS_COMMON_SCANNER_FAILED_SYSTEM_ACCESS_SCAN_DEVICE_PROGRESS;
									}));
									Mainform.hasFailures = false;
								}
							}
						}
						// With a pending report, Back is hidden, and Next is shown only if no
						// entry above cleared hasFailures.
						bool flag8 = Mainform.isReportPending;
						if (flag8)
						{
							Mainform.instance.Invoke(new MethodInvoker(delegate
							{
								Mainform.instance.wizard.BackButton.Visibility = ElementVisibility.Hidden;
							}));
							bool hasFailures = Mainform.hasFailures;
							if (hasFailures)
							{
								Mainform.instance.Invoke(new MethodInvoker(delegate
								{
									Mainform.instance.wizard.NextButton.Visibility = ElementVisibility.Visible;
								}));
							}
						}
					}
					Mainform.ActionsTimer.Change(10, 10);
				}
				else
				{
					bool flag9 = Mainform.isRunningProbe;
					if (flag9)
					{
						// Each interface adds 13 seconds to every deadline below. For example,
						// with 2 interfaces num is 26, so a rescan waits more than 62 s and the
						// hard stop comes after 206 s.
						int num = Mainform.interfaceNames.Length * 13;
						bool flag10 = !Mainform.isFinishing && !Mainform.autoConnect;
						if (flag10)
						{
							// The rescan is tested only while the probe is neither finishing nor
							// auto-connecting, and only after 36 + num seconds since lastScanTime.
							bool flag11 = (DateTime.UtcNow - Mainform.lastScanTime).TotalSeconds > 36.0 + num;
							if (flag11)
							{
								// Elapsed time is read again here and compared with the smaller 3
								// + num bound before ScanDevices runs.
								Mainform.hasTimedOut = ((DateTime.UtcNow - Mainform.lastScanTime).TotalSeconds > 3.0 + num);
								Mainform.instance.ScanDevices();
								// Scanning is done once every interface has a detected type, or
								// after 180 + num seconds. The early return puts FinishScan on a
								// later tick: 17 ms away when finishing, otherwise 200 ms.
								bool flag12 = Mainform.DetectedTypes.Length == Mainform.interfaceNames.Length || (DateTime.UtcNow - Mainform.lastScanTime).TotalSeconds > 180.0 + num;
								if (flag12)
								{
									Mainform.isFinishing = true;
								}
								bool flag13 = Mainform.isFinishing;
								if (flag13)
								{
									Mainform.ActionsTimer.Change(17, 17);
								}
								else
								{
									Mainform.ActionsTimer.Change(200, 200);
								}
								return;
							}
						}
						bool flag14 = Mainform.isFinishing;
						if (flag14)
						{
							// After FinishScan, setting autoConnect moves later ticks into the
							// result-polling path.
							Mainform.FinishScan(true);
							Mainform.autoConnect = true;
							Mainform.isFinishing = false;
							Mainform.ActionsTimer.Change(47, 47);
						}
						else
						{
							bool flag15 = Mainform.autoConnect;
							if (flag15)
							{
								// Entries still Ongoing more than 8 s after lastScanTime are
								// marked Undetermined. After that point, any remaining Ongoing
								// entry therefore ends the probe below.
								Mainform.RefreshResults();
								bool flag16 = (DateTime.UtcNow - Mainform.lastScanTime).TotalSeconds > 8.0;
								if (flag16)
								{
									for (int k = 0; k < Mainform.deviceEntries.Length; k++)
									{
										bool flag17 = Mainform.deviceEntries[k] == AppConstants.DeviceEntry.Ongoing;
										if (flag17)
										{
											Mainform.deviceEntries[k] = AppConstants.DeviceEntry.Undetermined;
										}
									}
								}
								// True if any entry is Failed or Undetermined. When true, the
								// probe stops at the end of this tick.
								bool flag18 = false;
								for (int l = 0; l < Mainform.deviceEntries.Length; l++)
								{
									bool flag19 = Mainform.deviceEntries[l] == AppConstants.DeviceEntry.Failed || Mainform.deviceEntries[l] == AppConstants.DeviceEntry.Undetermined;
									if (flag19)
									{
										flag18 = true;
									}
								}
								// Status rows 0 to 4 show entries 0, 2, 4, 6 and 8. Only odd-free
								// indexes are shown, and each one past the first is guarded by a
								// length check. Index 0 has no guard, so deviceEntries must not be
								// empty here.
								Mainform.SetStatusRow(0, Mainform.deviceEntries[0]);
								bool flag20 = Mainform.deviceEntries.Length > 2;
								if (flag20)
								{
									Mainform.SetStatusRow(1, Mainform.deviceEntries[2]);
								}
								bool flag21 = Mainform.deviceEntries.Length > 4;
								if (flag21)
								{
									Mainform.SetStatusRow(2, Mainform.deviceEntries[4]);
								}
								bool flag22 = Mainform.deviceEntries.Length > 6;
								if (flag22)
								{
									Mainform.SetStatusRow(3, Mainform.deviceEntries[6]);
								}
								bool flag23 = Mainform.deviceEntries.Length > 8;
								if (flag23)
								{
									Mainform.SetStatusRow(4, Mainform.deviceEntries[8]);
								}
								bool flag24 = flag18;
								if (flag24)
								{
									Mainform.isRunningProbe = false;
									Mainform.hideOnClose = true;
								}
							}
							Mainform.ActionsTimer.Change(200, 200);
						}
					}
					else
					{
						bool flag25 = Mainform.isCountingDown;
						if (flag25)
						{
							// After a reset the counter runs 1 to 51 and goes back to 1, so it
							// equals 10 once every 50 ticks. At the 500 ms scanning interval, that
							// refreshes the network list about every 25 s while isScanEnabled
							// holds.
							Mainform.scanLevel += 1;
							bool flag26 = Mainform.scanLevel == 10;
							if (flag26)
							{
								bool flag27 = Mainform.isScanEnabled;
								if (flag27)
								{
									Mainform.RefreshNetworkList();
								}
							}
							else
							{
								bool flag28 = Mainform.scanLevel > 50;
								if (flag28)
								{
									Mainform.scanLevel = 1;
								}
							}
						}
						// The timer is created on first use with a 500 ms period. After that,
						// isScanEnabled (set by the network drop-down) picks 500 ms, and 10 ms
						// otherwise. Exceptions from Change, such as on a disposed timer, are
						// ignored.
						bool flag29 = Mainform.ActionsTimer == null;
						if (flag29)
						{
							Mainform.ActionsTimer = new System.Threading.Timer(Mainform.actionsCallback, null, 500, 500);
						}
						else
						{
							try
							{
								bool flag30 = Mainform.isScanEnabled;
								if (flag30)
								{
									Mainform.ActionsTimer.Change(500, 500);
								}
								else
								{
									Mainform.ActionsTimer.Change(10, 10);
								}
							}
							catch
							{
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fails on empty text, any non-digit, a value too large for int, a value above maxValue,
		/// or zero unless allowZero is set. For example, "007" with maxValue 10 passes as 7, and
		/// "-5" fails the digit test. Failure turns the text red; success does not reset the color.
		/// </summary>
		private bool ValidateNumericBox(RadTextBoxControl textBox, int maxValue, bool allowZero = false)
		{
			int value;
			bool result;
			if (textBox.Text.Length < 1 || (Regex.IsMatch(textBox.Text, "[^0-9]") || (!int.TryParse(textBox.Text, out value) || value > maxValue || (!allowZero && value == 0))))
			{
				textBox.ForeColor = Color.FromArgb(218, 0, 0);
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Accepts only printable ASCII, codes 32 to 126. Empty text passes.
		/// </summary>
		private bool ValidateAsciiText(RadTextBoxControl textBox)
		{
			char[] array = textBox.Text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				char c = array[i];
				if (c > 126 || c < 32)
				{
					textBox.ForeColor = Color.FromArgb(218, 0, 0);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Same printable-ASCII rule as ValidateAsciiText, with the comma also rejected. It does
		/// not check for hex digits.
		/// </summary>
		private bool ValidateHexText(RadTextBoxControl textBox)
		{
			char[] array = textBox.Text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				char c = array[i];
				if (c > 126 || c < 32 || c == 44)
				{
					textBox.ForeColor = Color.FromArgb(218, 0, 0);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns team names in profile order, or an empty list when the profile has no team list.
		/// </summary>
		private List<string> GetTeamNames()
		{
			List<string> result;
			if (ApiClient.ActiveProfile.Teams == null)
			{
				result = new List<string>();
			}
			else
			{
				List<string> list = new List<string>(ApiClient.ActiveProfile.Teams.Count);
				for (int i = 0; i < ApiClient.ActiveProfile.Teams.Count; i++)
				{
					list.Add(ApiClient.ActiveProfile.Teams[i].Name);
				}
				result = list;
			}
			return result;
		}

		/// <summary>
		/// Returns 0 when there is no team list, the first matching team's ID on a match, and 224
		/// when a list exists but no name matches. Name must be non-null when the list exists.
		/// </summary>
		private int FindTeamId(string name)
		{
			int result;
			if (ApiClient.ActiveProfile.Teams == null)
			{
				result = 0;
			}
			else
			{
				foreach (ApiClient.TeamInfo team in ApiClient.ActiveProfile.Teams)
				{
					if (name.Equals(team.Name))
					{
						return team.ID;
					}
				}
				result = 224;
			}
			return result;
		}

		/// <summary>
		/// Starts the URL through the shell; on any exception it tries again with explorer.exe. A
		/// second failure reaches the caller.
		/// </summary>
		private void OpenProductLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(AppConstants.ProductUrl);
			}
			catch
			{
				Process.Start("explorer.exe", AppConstants.ProductUrl);
			}
		}

		private void OpenDownloadLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(AppConstants.DownloadUrl);
			}
			catch
			{
				Process.Start("explorer.exe", AppConstants.DownloadUrl);
			}
		}

		/// <summary>
		/// The login check's task is discarded, so its exceptions are not observed here, and this
		/// handler does not restore the cursor.
		/// </summary>
		private void OnStartClick(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			_ = this.login_checkLoginPage();
		}

		private void OpenManualLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(AppConstants.ManualUrl);
			}
			catch
			{
				Process.Start("explorer.exe", AppConstants.ManualUrl);
			}
		}

		/// <summary>
		/// Opens the same manual URL as OpenManualLink.
		/// </summary>
		private void OpenGuideLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(AppConstants.ManualUrl);
			}
			catch
			{
				Process.Start("explorer.exe", AppConstants.ManualUrl);
			}
		}

		/// <summary>
		/// The tri-state radio drives three layouts. Indeterminate shows the hint and password
		/// labels, Checked shows the SSID and password boxes, and Unchecked hides all four. For
		/// text, Indeterminate falls back to empty strings, while other states fall back to the
		/// default SSID and password.
		/// </summary>
		private void OnManualEntryChanged(object sender, StateChangedEventArgs e)
		{
			this.pskHintLabel.Visible = (this.manualEntryRadio.CheckState == CheckState.Indeterminate);
			this.ssidTextBox.Visible = (this.manualEntryRadio.CheckState == CheckState.Checked);
			this.passwordLabel.Visible = (this.manualEntryRadio.CheckState == CheckState.Indeterminate);
			this.passwordTextBox.Visible = (this.manualEntryRadio.CheckState == CheckState.Checked);
			if (this.manualEntryRadio.CheckState == CheckState.Indeterminate)
			{
				if (string.IsNullOrEmpty(Mainform.deviceSsid))
				{
					this.ssidTextBox.Text = "";
					this.passwordTextBox.Text = "";
				}
				else
				{
					this.ssidTextBox.Text = Mainform.deviceSsid;
					this.passwordTextBox.Text = Mainform.devicePassword;
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(Mainform.deviceSsid))
				{
					this.ssidTextBox.Text = Mainform.deviceSsid;
					this.passwordTextBox.Text = Mainform.devicePassword;
				}
				else
				{
					this.ssidTextBox.Text = AppConstants.DefaultSsid;
					this.passwordTextBox.Text = AppConstants.DefaultPassword;
				}
			}
		}

		/// <summary>
		/// The four password and encryption controls follow autoConnectCheck, whichever control
		/// raised the event.
		/// </summary>
		private void OnAdvancedToggled(object sender, StateChangedEventArgs e)
		{
			this.newPasswordBox.Visible = this.autoConnectCheck.Checked;
			this.encryptionLabel.Visible = this.autoConnectCheck.Checked;
			this.confirmPasswordBox.Visible = this.autoConnectCheck.Checked;
			this.newPasswordLabel.Visible = this.autoConnectCheck.Checked;
		}

		/// <summary>
		/// Selects the whole passphrase on entry.
		/// </summary>
		private void OnPassphraseEnter(object sender, EventArgs e)
		{
			this.passphraseBox.SelectionStart = 0;
			this.passphraseBox.SelectionLength = this.passphraseBox.Text.Length;
		}

		/// <summary>
		/// Repeats the select-all on mouse-up so the whole text stays selected after clicking into
		/// the box.
		/// </summary>
		private void OnPassphraseMouseUp(object sender, MouseEventArgs e)
		{
			this.passphraseBox.SelectionStart = 0;
			this.passphraseBox.SelectionLength = this.passphraseBox.Text.Length;
		}

		/// <summary>
		/// Opens the download URL, the same one as OpenDownloadLink.
		/// </summary>
		private void OpenHelpLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(AppConstants.DownloadUrl);
			}
			catch
			{
				Process.Start("explorer.exe", AppConstants.DownloadUrl);
			}
		}

		/// <summary>
		/// Toggles between '*' masking and '\0', which shows plain text. The text is cleared and
		/// set back so the box shows it again under the new mask setting.
		/// </summary>
		private void OnTogglePasswordMask(object sender, EventArgs e)
		{
			string text = this.passphraseBox.Text;
			if (this.passphraseBox.PasswordChar == '*')
			{
				this.passphraseBox.PasswordChar = '\0';
			}
			else
			{
				this.passphraseBox.PasswordChar = '*';
			}
			this.passphraseBox.Text = "";
			this.passphraseBox.Text = text;
		}

		/// <summary>
		/// Guarded by hideOnClose, so it runs once until that flag is cleared elsewhere.
		/// ActionsTimer must already exist. The form position is stored before the worker starts,
		/// and IsBackground false keeps the process alive while ScanDevices runs.
		/// </summary>
		private void OnWizardStarted(object sender, EventArgs e)
		{
			if (!Mainform.hideOnClose)
			{
				Mainform.hideOnClose = true;
				this.messageLabel.Text = "";
				this.messageLabel.Visible = false;
				this.errorDetailLabel.Text = "";
				this.errorDetailLabel.Visible = false;
				this.logoBox.Visible = false;
				this.statusLabel.Text = Mainform.LocalResources.GetString("IDS_WIFI_CONFIGURATION");
				Mainform.instance.wizard.NextButton.Visibility = ElementVisibility.Hidden;
				Mainform.instance.wizard.BackButton.Visibility = ElementVisibility.Visible;
				Mainform.ActionsTimer.Change(47, 47);
				Mainform.WarningMessages = new List<string>();
				this.WorkerThread = new Thread(new ThreadStart(this.ScanDevices));
				this.WorkerThread.IsBackground = false;
				Mainform.FormLeft = base.Location.X;
				Mainform.FormTop = base.Location.Y;
				this.WorkerThread.Start();
			}
		}

		/// <summary>
		/// Ignored while isLocked. The first team whose name equals the selected item becomes
		/// SelectedTeam; with no match the previous team stays. The profile's team list must not be
		/// null.
		/// </summary>
		private void OnTeamChanged(object sender, EventArgs e)
		{
			if (!Mainform.isLocked)
			{
				foreach (ApiClient.TeamInfo team in ApiClient.ActiveProfile.Teams)
				{
					if (team.Name.Equals(Convert.ToString(this.teamCombo.SelectedItem)))
					{
						ApiClient.SelectedTeam = team;
						break;
					}
				}
			}
		}

		private void OnPasswordLeave(object sender, EventArgs e)
		{
			// Rewrites the password through NormalizeText with mode argument 1 when focus leaves
			// the box.
			this.passwordTextBox.Text = this.NormalizeText(1, this.passwordTextBox.Text);
		}

		private void OnNetworkDropDown(object sender, EventArgs e)
		{
			// Scanning starts only when no profiles are loaded and the team list is ready. The
			// loop pads networkCombo to at least two items with empty strings.
			if (Mainform.Profiles.Count == 0 && Mainform.isTeamListReady)
			{
				Mainform.isScanEnabled = true;
				this.progressPictureBox.Visible = true;
				while (this.networkCombo.Items.Count < 2)
				{
					this.networkCombo.Items.Add("");
				}
			}
		}

		/// <summary>
		/// Undoes OnNetworkDropDown under the same condition, which returns the idle timer to its
		/// 10 ms interval.
		/// </summary>
		private void OnNetworkLeave(object sender, EventArgs e)
		{
			if (Mainform.Profiles.Count == 0 && Mainform.isTeamListReady)
			{
				Mainform.isScanEnabled = false;
				this.progressPictureBox.Visible = false;
			}
		}

		/// <summary>
		/// Clears the passphrase hint once real network text is typed.
		/// </summary>
		private void OnNetworkTextChanged(object sender, EventArgs e)
		{
			if (this.networkCombo.Text != Mainform.placeholderText)
			{
				if (this.networkCombo.Text.Length > 0)
				{
					if (this.passphraseBox.Text.Equals(AppConstants.PassphraseHint))
					{
						this.passphraseBox.Text = "";
					}
				}
			}
		}

		/// <summary>
		/// The placeholder entry restores the hint; any other non-empty text clears it.
		/// </summary>
		private void OnNetworkSelected(object sender, EventArgs e)
		{
			bool flag = this.networkCombo.Text == Mainform.placeholderText;
			if (flag)
			{
				this.passphraseBox.Text = AppConstants.PassphraseHint;
			}
			else
			{
				bool flag2 = this.networkCombo.Text != Mainform.placeholderText;
				if (flag2)
				{
					bool flag3 = this.networkCombo.Text.Length > 0;
					if (flag3)
					{
						bool flag4 = this.passphraseBox.Text.Equals(AppConstants.PassphraseHint);
						if (flag4)
						{
							this.passphraseBox.Text = "";
						}
					}
				}
			}
			bool profileApplied = false;
			// Combo index 0 is not a profile, so index i maps to Profiles[i - 1]. The Count >=
			// SelectedIndex check keeps that index in range; for example, Count 3 and index 3 read
			// Profiles[2].
			bool flag6 = this.networkCombo.SelectedIndex > 0;
			if (flag6)
			{
				bool flag7 = Mainform.Profiles.Count > 0;
				if (flag7)
				{
					bool flag8 = Mainform.Profiles.Count >= this.networkCombo.SelectedIndex;
					if (flag8)
					{
						bool flag9 = Mainform.Profiles[this.networkCombo.SelectedIndex - 1].passphrase.Length > 0;
						if (flag9)
						{
							this.passphraseBox.Text = Mainform.Profiles[this.networkCombo.SelectedIndex - 1].passphrase;
						}
						else
						{
							this.passphraseBox.Text = "";
						}
						profileApplied = true;
					}
				}
			}
			// Falls back to SavedProfiles by combo text. The loop does not stop at a match, so the
			// last match with a non-empty passphrase wins.
			bool flag10 = !profileApplied && this.networkCombo.SelectedIndex > 0;
			if (flag10)
			{
				bool flag11 = Mainform.SavedProfiles.Count > 0;
				if (flag11)
				{
					int num = 0;
					while (num < Mainform.SavedProfiles.Count)
					{
						bool flag12 = Mainform.SavedProfiles[num].networkName.Equals(this.networkCombo.Text);
						if (flag12)
						{
							bool flag13 = Mainform.SavedProfiles[num].passphrase.Length > 0;
							if (flag13)
							{
								this.passphraseBox.Text = Mainform.SavedProfiles[num].passphrase;
							}
						}
						num++;
					}
				}
			}
			// Index 0 with empty text always clears the passphrase, overriding the hint set above.
			bool flag14 = this.networkCombo.SelectedIndex == 0 && this.networkCombo.Text.Length == 0;
			if (flag14)
			{
				this.passphraseBox.Text = "";
			}
		}

		/// <summary>
		/// Without Handles it loads settings and leaves the combo unchanged. Otherwise it reads the
		/// power byte from the Memory of the first entry with a non-null handle. The value maps to
		/// an index: above 100 gives 0, 31 to 100 gives 1, 16 to 30 gives 2, and 15 or less gives
		/// 3. For example, 20 selects index 2. If every handle is null, num stays 0 and index 3 is
		/// chosen.
		/// </summary>
		private void ApplyDevicePower()
		{
			int num = 0;
			if (Mainform.Handles == null)
			{
				Mainform.instance.LoadSettings();
			}
			else
			{
				for (int i = 0; i < Mainform.Handles.Length; i++)
				{
					if (Mainform.Handles[i] != null)
					{
						num = Mainform.DetectedTypes[i].Memory[Mainform.DetectedTypes[i].WIFI_TX_POWER[0]];
						break;
					}
				}
				if (num > 100)
				{
					this.txPowerCombo.SelectedIndex = 0;
				}
				else
				{
					if (num > 30)
					{
						this.txPowerCombo.SelectedIndex = 1;
					}
					else
					{
						if (num > 15)
						{
							this.txPowerCombo.SelectedIndex = 2;
						}
						else
						{
							this.txPowerCombo.SelectedIndex = 3;
						}
					}
				}
			}
		}

		/// <summary>
		/// UpdateKeyVisibility is called with null arguments because it reads only the two check
		/// boxes.
		/// </summary>
		private void OnTxPowerToggled(object sender, StateChangedEventArgs e)
		{
			this.txPowerCombo.Visible = this.enableTxPowerCheckBox.Checked;
			this.txPowerLabel.Visible = this.enableTxPowerCheckBox.Checked;
			this.advancedOptionsCheckBox.Visible = this.enableTxPowerCheckBox.Checked;
			this.UpdateKeyVisibility(null, null);
		}

		/// <summary>
		/// Each control is visible only when the power option is enabled and the advanced box is
		/// unchecked. The non-short-circuit &amp; gives the same result as &amp;&amp; on these
		/// bools.
		/// </summary>
		private void UpdateKeyVisibility(object sender, StateChangedEventArgs e)
		{
			this.ssidBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.passwordBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.keyBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.keyLabel.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.hostBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.portBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.userBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.domainBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.userLabel.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.realmBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.identityBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.certificateBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.anonymousBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.anonymousLabel.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.confirmBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.altSsidBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.proxyBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.proxyPortBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.proxyLabel.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
			this.timeoutBox.Visible = (!this.advancedOptionsCheckBox.Checked & this.enableTxPowerCheckBox.Checked);
		}

		/// <summary>
		/// Disposes designer components only on explicit disposal, then lets the base form release
		/// its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
