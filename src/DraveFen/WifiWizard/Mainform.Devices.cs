/*
 * Finds the connected devices, shows their check results, builds the network list, writes the
 * chosen settings into each device and keeps the networks that were written. Page changes drive
 * it. Entering adapterPage rebuilds Handles, DetectedTypes, interfaceNames and deviceEntries
 * together, so the same index refers to the same device in each. Entering applyPage fills the
 * network combo from device memory and saved profiles. ScanDevices works off the UI thread and
 * reaches controls only through Invoke. Saved networks are stored as tab-separated base64 lines,
 * with the passphrase AES-encrypted under a key derived with PBKDF2.
 */
namespace DraveFen.WifiWizard
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using DraveFen.SDK.DraveFenIO;
    using Helpers;
    using Telerik.WinControls.UI;

    public partial class Mainform
    {
        /// <summary>TX power written for each txPowerCombo entry, the reverse of ApplyDevicePower.</summary>
        private static readonly int[] TxPowerLevels = { 120, 40, 20, 10 };

        /// <summary>
        /// The cursor is reset on every page change; only the four pages tested below trigger any
        /// other work.
        /// </summary>
        private void OnSelectedPageChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (this.wizard.SelectedPage == this.adapterPage)
            {
                this.RefreshDevices();
            }
            else if (this.wizard.SelectedPage == this.teamPage)
            {
                // Filling the combo must not change SelectedTeam, so OnTeamChanged is locked out.
                Mainform.isLocked = true;
                this.teamCombo.Items.Clear();
                this.teamCombo.Items.AddRange(this.GetTeamNames().ToArray());
                // When no team is selected the combo shows no selection; otherwise it shows the
                // first item whose text equals the team's name.
                this.teamCombo.SelectedItem = ApiClient.SelectedTeam == null ? null : ApiClient.SelectedTeam.Name;
                Mainform.isLocked = false;
            }
            else if (this.wizard.SelectedPage == this.applyPage)
            {
                this.PrepareNetworkList();
                this.ApplyDevicePower();
            }
            else if (this.wizard.SelectedPage == this.connectPage)
            {
                // The connect page passes its own sender and arguments on to OnWizardStarted.
                this.OnWizardStarted(sender, e);
            }
        }

        /// <summary>False once a detected device has been unplugged.</summary>
        private bool CanNavigate()
        {
            // A null Handles array, as before the first detection, counts as navigable, and null
            // entries are skipped.
            return Mainform.Handles == null || Mainform.Handles.All(handle => handle == null || handle.IsConnected);
        }

        /// <summary>
        /// Detects the connected devices. A device already known keeps its check result; a new one
        /// is checked with the service.
        /// </summary>
        private void RefreshDevices()
        {
            // The devices are opened again on each visit to adapterPage.
            DraveFenHandle[] handles = DraveFenHandle.OpenAll();
            // The previous array is kept so that results can be matched by serial number after the
            // arrays are replaced.
            DeviceInfo[] known = Mainform.DetectedTypes ?? new DeviceInfo[0];
            Mainform.Handles = handles;
            Mainform.DetectedTypes = new DeviceInfo[handles.Length];
            Mainform.interfaceNames = new string[handles.Length];
            // Two entries per device, matching the layout RefreshResults writes: three devices
            // give six entries.
            Mainform.deviceEntries = new AppConstants.DeviceEntry[handles.Length * 2];
            for (int i = 0; i < handles.Length; i++)
            {
                // A device that was already known keeps its DeviceInfo, including the Memory read
                // when it was first seen; the first known entry with the same serial wins.
                DeviceInfo device = known.FirstOrDefault(d => d.SerialNumber == handles[i].SerialNumber);
                Mainform.DetectedTypes[i] = device ?? new DeviceInfo(handles[i]);
                Mainform.interfaceNames[i] = handles[i].Description;
                if (device == null)
                {
                    // LookupSerial is async void, so it returns at its first await; the result
                    // arrives later and UpdateDeviceStatus shows it then.
                    this.LookupSerial(i);
                }
            }
            this.noDeviceLabel.Text = Mainform.LocalResources.GetString("IDS_NO_DEVICE");
            this.noDeviceLabel.Visible = handles.Length == 0;
            // While lookups are still pending their devices are Ongoing, so adaptersVerified is
            // false at this point.
            this.UpdateDeviceStatus(true, true);
        }

        /// <summary>
        /// Shows each device with its result. After a serial check, adaptersVerified tells whether
        /// every device is verified; with showSummary the summary is refreshed too.
        /// </summary>
        internal void UpdateDeviceStatus(bool checkDone, bool showSummary)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run the call.
                this.Invoke(new MethodInvoker(() => this.UpdateDeviceStatus(checkDone, showSummary)));
                return;
            }
            // One line per device: serial, description and the name of the Result value.
            // DetectedTypes must not be null here.
            this.adapterNameLabel.Text = string.Join(Environment.NewLine, Mainform.DetectedTypes.Select(d => d.SerialNumber + "  " + d.Description + "  " + d.Result));
            if (checkDone)
            {
                // No devices gives false, and so does any device that is not Verified, including
                // one still Ongoing.
                Mainform.adaptersVerified = Mainform.DetectedTypes.Length > 0 && Mainform.DetectedTypes.All(d => d.Result == AppConstants.DeviceEntry.Verified);
            }
            if (showSummary)
            {
                this.UpdateSummary();
            }
        }

        /// <summary>The network, the detected devices and what each one holds now.</summary>
        private void UpdateSummary()
        {
            StringBuilder text = new StringBuilder();
            // The placeholder is shown as an empty first line.
            text.AppendLine(this.networkCombo.Text == Mainform.placeholderText ? string.Empty : this.networkCombo.Text);
            foreach (DeviceInfo device in Mainform.DetectedTypes ?? new DeviceInfo[0])
            {
                // The SSID comes from the stored memory image, which ScanDevices refreshes after
                // writing.
                text.AppendLine(string.Join("  ", device.SerialNumber, device.Description, device.Result, ReadText(device.Memory, device.WIFI_SSID)));
            }
            this.finalBox.Text = text.ToString();
        }

        /// <summary>Offers the placeholder, the devices' own networks (Profiles) and the saved ones.</summary>
        private void PrepareNetworkList()
        {
            Mainform.placeholderText = Mainform.LocalResources.GetString("IDS_SELECT_NETWORK");
            // Saved profiles are read from disk again each time the apply page opens.
            Mainform.SavedProfiles = LoadSavedProfiles();
            Mainform.Profiles.Clear();
            foreach (DeviceInfo device in Mainform.DetectedTypes ?? new DeviceInfo[0])
            {
                string ssid = ReadText(device.Memory, device.WIFI_SSID);
                // Devices with no stored SSID are skipped, and an SSID shared by several devices
                // is added once, with the passphrase of the first of them.
                if (ssid.Length > 0 && !Mainform.Profiles.Any(p => p.networkName == ssid))
                {
                    Mainform.Profiles.Add(new ProtectedSettings { networkName = ssid, passphrase = ReadText(device.Memory, device.WIFI_PASSPHRASE) });
                }
            }
            this.networkCombo.Items.Clear();
            this.networkCombo.Items.Add(Mainform.placeholderText);
            this.networkCombo.Items.AddRange(Mainform.Profiles.Select(p => p.networkName).ToArray());
            // Order in the combo: placeholder, device networks, then saved networks not already
            // listed.
            this.networkCombo.Items.AddRange(Mainform.SavedProfiles.Select(p => p.networkName).Where(name => !this.networkCombo.Items.Contains(name)).ToArray());
            // Starting on the placeholder means ValidateSettings returns 1 until a network is
            // chosen or typed.
            this.networkCombo.SelectedIndex = 0;
            Mainform.isTeamListReady = true;
        }

        /// <summary>Adds the networks that the devices' scans find to the network combo.</summary>
        private static void RefreshNetworkList()
        {
            List<string> found = new List<string>();
            foreach (DraveFenHandle handle in Mainform.Handles ?? new DraveFenHandle[0])
            {
                // An IOException from one device skips only that device's scan, so the others are
                // still read.
                try
                {
                    found.AddRange(handle.ScanNetworks());
                }
                catch (IOException)
                {
                }
            }
            // The scans run on the calling thread; only the additions to the combo go to the UI
            // thread.
            Mainform.instance.Invoke(new MethodInvoker(delegate
            {
                // Distinct and the Contains check together make a network seen by several devices,
                // or already listed, appear once.
                foreach (string name in found.Distinct())
                {
                    if (!Mainform.instance.networkCombo.Items.Contains(name))
                    {
                        Mainform.instance.networkCombo.Items.Add(name);
                    }
                }
            }));
        }

        /// <summary>0 for valid settings, 1 without a network name, 2 for a box with a bad value.</summary>
        private byte ValidateSettings()
        {
            if (this.networkCombo.Text.Length == 0 || this.networkCombo.Text == Mainform.placeholderText)
            {
                return 1;
            }
            // The passphrase is checked in every case; the other boxes only in the branch below.
            bool valid = this.ValidateAsciiText(this.passphraseBox);
            if (this.enableTxPowerCheckBox.Checked && !this.advancedOptionsCheckBox.Checked)
            {
                valid &= this.ValidateHexText(this.keyBox);
                foreach (RadTextBoxControl box in new[] { this.portBox, this.proxyPortBox })
                {
                    // An empty port box is accepted; otherwise it goes to ValidateNumericBox with
                    // 65535.
                    valid &= box.Text.Length == 0 || this.ValidateNumericBox(box, 65535);
                }
                valid &= this.timeoutBox.Text.Length == 0 || this.ValidateNumericBox(this.timeoutBox, 3600, true);
                foreach (RadTextBoxControl box in new[] { this.ssidBox, this.passwordBox, this.hostBox, this.userBox, this.domainBox, this.realmBox, this.identityBox, this.certificateBox, this.anonymousBox, this.confirmBox, this.altSsidBox, this.proxyBox })
                {
                    // &= evaluates every box even after one has failed, so no validator call is
                    // skipped.
                    valid &= this.ValidateAsciiText(box);
                }
            }
            return valid ? (byte)0 : (byte)2;
        }

        private void PreparePasswordPage()
        {
            DraveFenHandle first = Mainform.Handles.FirstOrDefault(handle => handle != null);
            // Handles must not be null. With no non-null handle, or one whose password is null or
            // empty, the default password is used.
            Mainform.devicePassword = string.IsNullOrEmpty(first?.Password) ? AppConstants.DefaultPassword : first.Password;
            this.pskHintLabel.Text = Mainform.deviceSsid;
            this.passwordLabel.Text = Mainform.devicePassword;
            this.autoRadio.Checked = true;
            this.manualEntryRadio.CheckState = CheckState.Indeterminate;
            // The handler is called directly so the page matches the radio states just set.
            this.OnManualEntryChanged(this.manualEntryRadio, null);
        }

        /// <summary>Keeps what the page holds; wepLabel tells when only interfaces are connected.</summary>
        private void UpdatePasswordPage(bool hasConcreteTypes)
        {
            Mainform.deviceSsid = this.ssidTextBox.Text;
            Mainform.devicePassword = this.passwordTextBox.Text;
            this.wepLabel.Visible = !hasConcreteTypes;
        }

        /// <summary>Kind 1 drops every white space; any other kind trims the ends.</summary>
        private string NormalizeText(int kind, string text)
        {
            // For " a b ", kind 1 gives "ab" and any other kind gives "a b".
            return kind == 1 ? new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray()) : text.Trim();
        }

        /// <summary>Writes the new device password to every connected device.</summary>
        private void ApplyNewPassword()
        {
            // With the box unchecked nothing is written and only the cursor is reset.
            if (!this.autoConnectCheck.Checked)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            int written = 0;
            foreach (DraveFenHandle handle in Mainform.Handles.Where(handle => handle != null))
            {
                try
                {
                    handle.SetPassword(this.newPasswordBox.Text);
                    written++;
                }
                catch (IOException ex)
                {
                    // A failure on one device leaves its message in tipLabel and the loop goes on
                    // to the next device.
                    this.tipLabel.Text = ex.Message;
                }
            }
            // tipLabel is cleared only when every non-null handle accepted the password; otherwise
            // the last error message stays.
            if (written == Mainform.Handles.Count(handle => handle != null))
            {
                this.tipLabel.Text = string.Empty;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The worker: writes the chosen settings into each device, asking first for the password
        /// of a protected device that no accepted entry covers, then hands over to the timer.
        /// </summary>
        internal void ScanDevices()
        {
            // An empty ssid means no network is written, and power -1 leaves TX power unchanged.
            string ssid = string.Empty;
            string passphrase = string.Empty;
            int power = -1;
            // Invoke is synchronous, so these locals are set by the time the loop below reads
            // them.
            this.Invoke(new MethodInvoker(delegate
            {
                this.SetMessageText();
                this.ApplyLogoVisibility();
                this.BringLogoToFront();
                this.SetStatusText();
                this.ClearTitleText();
                // Ethernet mode takes the network from the password page; other modes take the
                // combo text unless it is still the placeholder.
                if (Mainform.selectedConnection == AppConstants.ConnectionMode.Ethernet)
                {
                    ssid = this.ssidTextBox.Text;
                    passphrase = this.passwordTextBox.Text;
                }
                else if (this.networkCombo.Text != Mainform.placeholderText)
                {
                    ssid = this.networkCombo.Text;
                    passphrase = this.passphraseBox.Text;
                }
                if (this.enableTxPowerCheckBox.Checked && this.txPowerCombo.SelectedIndex >= 0)
                {
                    // The list index picks the written level: index 1 writes 40. SelectedIndex has
                    // to be below the table's length of four.
                    power = TxPowerLevels[this.txPowerCombo.SelectedIndex];
                }
            }));
            // Handles and DetectedTypes come from the same RefreshDevices pass, so i refers to the
            // same device in both.
            for (int i = 0; i < Mainform.Handles.Length; i++)
            {
                DraveFenHandle handle = Mainform.Handles[i];
                DeviceInfo device = Mainform.DetectedTypes[i];
                if (handle == null)
                {
                    continue;
                }
                device.Result = AppConstants.DeviceEntry.Ongoing;
                try
                {
                    string password = handle.Password;
                    // A device with a password that LogEntries does not contain needs the dialog,
                    // which runs on the UI thread while this thread waits.
                    if (password.Length > 0 && !Mainform.LogEntries.Contains(password))
                    {
                        DialogResult answer = (DialogResult)this.Invoke(new Func<DialogResult>(delegate
                        {
                            using (Password prompt = new Password(password, device.Description, device.SerialNumber))
                            {
                                return prompt.ShowDialog(this);
                            }
                        }));
                        if (answer != DialogResult.OK)
                        {
                            // A declined dialog leaves the device untouched: it is marked
                            // Undetermined, its serial is recorded as a warning and the loop moves
                            // on.
                            device.Result = AppConstants.DeviceEntry.Undetermined;
                            Mainform.WarningMessages.Add(device.SerialNumber);
                            continue;
                        }
                    }
                    if (ssid.Length > 0)
                    {
                        // WriteText pads to the full field length with zeros, so a shorter name
                        // also clears the rest of the old one.
                        handle.WriteMemory(device.WIFI_SSID[0], WriteText(ssid, device.WIFI_SSID));
                        handle.WriteMemory(device.WIFI_PASSPHRASE[0], WriteText(passphrase, device.WIFI_PASSPHRASE));
                    }
                    if (power >= 0)
                    {
                        handle.WriteMemory(device.WIFI_TX_POWER[0], new[] { power });
                    }
                    // The memory is read back so that the summary and the network list show what
                    // the device now holds; State 1 makes RefreshResults report the settings as
                    // written.
                    device.Memory = handle.ReadMemory();
                    device.State = 1;
                    device.Result = AppConstants.DeviceEntry.Completed;
                }
                catch (IOException ex)
                {
                    // Only IOException is caught here; any other exception leaves the loop and the
                    // method.
                    device.Result = AppConstants.DeviceEntry.Failed;
                    Mainform.WarningMessages.Add(ex.Message);
                }
            }
            // A network is saved only if one was written and at least one device completed.
            if (ssid.Length > 0 && Mainform.DetectedTypes.Any(d => d.Result == AppConstants.DeviceEntry.Completed))
            {
                SaveProfile(ssid, passphrase);
            }
            this.Invoke(new MethodInvoker(delegate
            {
                this.RefreshLogoVisibility();
                this.SetTitleText();
            }));
            // Both flags are set only after every device has been handled.
            Mainform.isRunningProbe = true;
            Mainform.autoStart = true;
        }

        /// <summary>
        /// Ends a configuration run: the summary and the final page; with showResults and any
        /// warning, the timer's help branch then explains the failures.
        /// </summary>
        private static void FinishScan(bool showResults)
        {
            Mainform.hasFailures = Mainform.WarningMessages.Count > 0;
            // For example, with one device Completed and one Failed and showResults true,
            // enableHelp is true; with both Failed it is false.
            Mainform.enableHelp = showResults && Mainform.hasFailures && Mainform.DetectedTypes.Any(d => d.Result == AppConstants.DeviceEntry.Completed);
            // Through Invoke, so the call may come from any thread; it blocks until the page has
            // changed.
            Mainform.instance.Invoke(new MethodInvoker(delegate
            {
                Mainform.instance.UpdateSummary();
                Mainform.instance.GoToFinalPage();
            }));
        }

        /// <summary>Two entries a device: its result, then whether its settings were written.</summary>
        private static void RefreshResults()
        {
            AppConstants.DeviceEntry[] entries = new AppConstants.DeviceEntry[Mainform.DetectedTypes.Length * 2];
            for (int i = 0; i < Mainform.DetectedTypes.Length; i++)
            {
                // A Verified device with State 1 gives entries[0] = Verified and entries[1] =
                // Completed.
                entries[2 * i] = Mainform.DetectedTypes[i].Result;
                entries[2 * i + 1] = Mainform.DetectedTypes[i].State != 0 ? AppConstants.DeviceEntry.Completed : AppConstants.DeviceEntry.Undetermined;
            }
            // The whole array is replaced at once, so readers never see it half filled.
            Mainform.deviceEntries = entries;
        }

        /// <summary>Shows device number row's state as an image and a text in status row row.</summary>
        private static void SetStatusRow(int row, AppConstants.DeviceEntry entry)
        {
            Mainform form = Mainform.instance;
            // row indexes the five icon and label pairs and also DetectedTypes, so it must be 0 to
            // 4 and below the device count.
            form.Invoke(new MethodInvoker(delegate
            {
                PictureBox[] icons = { form.signalIcon1, form.signalIcon2, form.signalIcon3, form.signalIcon4, form.signalIcon5 };
                Label[] labels = { form.signalLabel1, form.signalLabel2, form.signalLabel3, form.signalLabel4, form.signalLabel5 };
                switch (entry)
                {
                    case AppConstants.DeviceEntry.Ongoing:
                        icons[row].Image = AppResources.Loading;
                        break;
                    case AppConstants.DeviceEntry.Completed:
                    case AppConstants.DeviceEntry.Verified:
                        icons[row].Image = AppResources.GreenTick;
                        break;
                    case AppConstants.DeviceEntry.Failed:
                        icons[row].Image = AppResources.RedCross;
                        break;
                    // Undetermined, Unregistered and Blocked all show the warning image.
                    default:
                        icons[row].Image = AppResources.Warning;
                        break;
                }
                icons[row].Tag = entry;
                labels[row].Text = Mainform.DetectedTypes[row].SerialNumber + "  " + entry;
            }));
        }

        private static int[] WriteText(string text, int[] field)
        {
            // One int per UTF-16 code unit, zero-padded to the field length: "ab" in WIFI_SSID
            // gives 97, 98 and then 30 zeros; longer text is cut at 32.
            int[] values = new int[field[1]];
            for (int i = 0; i < text.Length && i < values.Length; i++)
            {
                values[i] = text[i];
            }
            return values;
        }

        private static string ReadText(int[] memory, int[] field)
        {
            StringBuilder text = new StringBuilder();
            // Reading stops at the first zero, at the end of the field or at the end of memory;
            // for 97, 98, 0 it returns "ab".
            for (int i = field[0]; i < field[0] + field[1] && i < memory.Length && memory[i] != 0; i++)
            {
                text.Append((char)memory[i]);
            }
            return text.ToString();
        }

        private static string ProfileFile
        {
            get
            {
                if (Mainform.ProfileFolder == null)
                {
                    // The folder is set on first use, under the user's roaming application data
                    // folder.
                    Mainform.ProfileFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DraveFen", "WifiWizard");
                }
                return Path.Combine(Mainform.ProfileFolder, "profiles.dat");
            }
        }

        /// <summary>
        /// Saved networks, one a line: name, salt and the passphrase encrypted with AES under a key
        /// derived from ProtectedSettings' key bytes and iterations.
        /// </summary>
        private static List<ProtectedSettings> LoadSavedProfiles()
        {
            List<ProtectedSettings> profiles = new List<ProtectedSettings>();
            if (File.Exists(ProfileFile))
            {
                foreach (string line in File.ReadAllLines(ProfileFile))
                {
                    // Each line holds three fields: base64 name, base64 salt and base64
                    // ciphertext. A line with fewer fields or bad base64 throws, and the exception
                    // leaves this method.
                    string[] parts = line.Split('\t');
                    ProtectedSettings profile = new ProtectedSettings { networkName = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0])) };
                    byte[] secret = Crypt(profile, Convert.FromBase64String(parts[1]), Convert.FromBase64String(parts[2]), false);
                    profile.passphrase = Encoding.UTF8.GetString(secret);
                    profiles.Add(profile);
                }
            }
            return profiles;
        }

        private static void SaveProfile(string name, string passphrase)
        {
            // Reading ProfileFile here also sets ProfileFolder, which CreateDirectory below needs.
            List<string> lines = File.Exists(ProfileFile) ? File.ReadAllLines(ProfileFile).ToList() : new List<string>();
            string key = Convert.ToBase64String(Encoding.UTF8.GetBytes(name));
            // Any earlier entry for the same name is removed, so each name is stored at most once;
            // the base64 key is compared ordinally.
            lines.RemoveAll(line => line.StartsWith(key + "\t", StringComparison.Ordinal));
            ProtectedSettings profile = new ProtectedSettings { networkName = name, passphrase = passphrase };
            // With useSalt a fresh 16-byte random salt is used; otherwise ivBytes serves as the
            // salt. In both cases the salt is written to the line so that loading can derive the
            // same key.
            byte[] salt = profile.useSalt ? new byte[16] : profile.ivBytes;
            if (profile.useSalt)
            {
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(salt);
                }
            }
            byte[] secret = Crypt(profile, salt, Encoding.UTF8.GetBytes(passphrase), true);
            lines.Add(key + "\t" + Convert.ToBase64String(salt) + "\t" + Convert.ToBase64String(secret));
            Directory.CreateDirectory(Mainform.ProfileFolder);
            File.WriteAllLines(ProfileFile, lines);
        }

        private static byte[] Crypt(ProtectedSettings profile, byte[] salt, byte[] data, bool encrypt)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(profile.keyBytes, salt, profile.iterations))
            using (Aes aes = Aes.Create())
            {
                // 32 derived bytes give a 256-bit AES key. The IV is the first 16 bytes of ivBytes
                // for every entry, so decryption works only with the same ProtectedSettings
                // values.
                aes.Key = derive.GetBytes(32);
                aes.IV = profile.ivBytes.Take(16).ToArray();
                using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                {
                    // Aes.Create defaults to CBC with PKCS7 padding, so the whole input is
                    // processed in this one call.
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
