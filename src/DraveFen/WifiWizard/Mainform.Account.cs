/*
 * Runs the wizard's sign-in step and a set of small helpers that set labels, logo visibility and
 * page changes on Mainform. login_checkLoginPage checks the typed email and password lengths
 * against configured limits, calls ApiClient.LoginAsync, picks a team from the returned profile
 * and moves the wizard to adapterPage or teamPage. On failure it writes a message chosen from
 * ApiClient.LoginResult. It shares state with ApiClient through the static ActiveProfile,
 * SelectedTeam, LastLoginUtc and LoginResult members. LookupSerial turns a serial-number lookup
 * result into a DeviceEntry on DetectedTypes and then refreshes the device status.
 */
namespace DraveFen.WifiWizard
{
    using Helpers;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Telerik.WinControls;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System.Text;
    using System.Net.Http;
    using Newtonsoft.Json.Linq;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using System.Resources;

    public partial class Mainform : Form
    {
        private async Task login_checkLoginPage()
        {
            signInMessageLabel.Text = "";
            // cond starts from a configured flag and is replaced by the LoginAsync result only
            // when both length checks pass.
            var cond = ConfigReader.GetInt(14740) != 0;
            // Clearing the profile and team first means a skipped or failed attempt cannot leave
            // values from an earlier login behind.
            ApiClient.ActiveProfile = null;
            ApiClient.SelectedTeam = null;

            if (emailBox.Text.Length > ConfigReader.GetInt(14744) && signInPasswordBox.Text.Length > ConfigReader.GetInt(14748))
            {
                if (!isReportPending)
                {
                    // The buttons are changed only when no report is pending, and before the
                    // awaited call; the lines at the end of the method set them again on every
                    // path.
                    wizard.BackButton.Visibility = (ElementVisibility)ConfigReader.GetInt(14752);
                    wizard.NextButton.Visibility = (ElementVisibility)ConfigReader.GetInt(14756);

                }

                cond = await ApiClient.LoginAsync(new ApiClient.LoginRequest { Email = emailBox.Text, Password = signInPasswordBox.Text, RememberMe = ConfigReader.GetInt(14760) != 0 });

                // A missing profile or team list replaces the LoginAsync result with a configured
                // value.
                if (ApiClient.ActiveProfile == null || ApiClient.ActiveProfile.Teams == null)
                {
                    cond = ConfigReader.GetInt(14772) != 0;
                }

                if (cond)
                {
                    ApiClient.LastLoginUtc = DateTime.UtcNow;
                    // SelectedTeam ends at the first matching team, or at the last team if none
                    // matches. If teamOverride is longer than the configured length, only a name
                    // match stops the loop; otherwise a team with the configured UserAccountTypeID
                    // does. For example, with teams A, B and C and override "B" the result is B,
                    // and with override "Z" it is C.
                    foreach (var item in ApiClient.ActiveProfile.Teams)
                    {
                        ApiClient.SelectedTeam = item;
                        if (teamOverride.Length > ConfigReader.GetInt(14776))
                        {
                            if (item.Name == teamOverride)
                            {
                                break;
                            }
                        }

                        else if (item.UserAccountTypeID == ConfigReader.GetInt(14780))
                        {
                            break;
                        }

                    }
                    Cursor = Cursors.Default;
                    // Team count alone picks the next page: a count equal to the configured value
                    // goes to adapterPage, any other count to teamPage.
                    hasOneTeam = ApiClient.ActiveProfile.Teams.Count == ConfigReader.GetInt(14788);
                    if (hasOneTeam)
                    {
                        wizard.SelectedPage = adapterPage;
                    }
                    else
                    {
                        wizard.SelectedPage = teamPage;
                    }
                }
                else
                {
                    // Two failure codes are compared with configured integers and NoResponse with
                    // the enum value. Any other result uses a generic message whose placeholder is
                    // replaced by LoginResult formatted with a string from the table.
                    if ((int)ApiClient.LoginResult == ConfigReader.GetInt(14792))
                    {
                        signInMessageLabel.Text = LocalResources.GetString(StringTable.Get(13051));
                    }
                    else if (ApiClient.LoginResult == ApiClient.LoginStatus.NoResponse)
                    {
                        signInMessageLabel.Text = LocalResources.GetString(StringTable.Get(13080));
                    }
                    else if ((int)ApiClient.LoginResult == ConfigReader.GetInt(14796))
                    {
                        signInMessageLabel.Text = LocalResources.GetString(StringTable.Get(13447));
                    }
                    else
                    {
                        signInMessageLabel.Text = LocalResources.GetString(StringTable.Get(13018)).Replace(StringTable.Get(14697), ApiClient.LoginResult.ToString(StringTable.Get(14702)));
                    }
                }
            }
            else if (emailBox.Text.Length < ConfigReader.GetInt(14800))
            {
                // Reached only when a length check failed: an email shorter than the configured
                // minimum gets this message, and any other case gets the one below.
                signInMessageLabel.Text = LocalResources.GetString(StringTable.Get(13274));
            }
            else
            {
                signInMessageLabel.Text = LocalResources.GetString(StringTable.Get(13299));
            }
            // Runs after every branch, so the buttons and cursor are reset whether login
            // succeeded, failed or was never tried.
            wizard.BackButton.Visibility = (ElementVisibility)ConfigReader.GetInt(14804);
            wizard.NextButton.Visibility = (ElementVisibility)ConfigReader.GetInt(14808);
            Cursor = Cursors.Default;
        }

        private void ClearMessageText()
        {
            messageLabel.Text = "";
        }

        private void AdvanceFromInitialPage()
        {
            // Moves only from adapterPage to applyPage; on any other page it does nothing.
            if (instance.wizard.SelectedPage == adapterPage)
            {
                instance.wizard.SelectedPage = applyPage;
            }
        }

        private void SetTitleText()
        {
            progressLabel.Text = LocalResources.GetString(StringTable.Get(11492));
        }

        private void SetMessageText()
        {
            // The localized text contains a placeholder that is replaced by AppTitle.
            messageLabel.Text = LocalResources.GetString(StringTable.Get(2816)).Replace(StringTable.Get(1989), AppTitle);
        }

        private void ApplyLogoVisibility()
        {
            // Each logo helper reads its own configuration key, so they can give different
            // visibility.
            logoBox.Visible = ConfigReader.GetInt(13196) != 0;
        }

        private void BringLogoToFront()
        {
            logoBox.BringToFront();
        }

        private void SetStatusText()
        {
            statusLabel.Text = LocalResources.GetString(StringTable.Get(11531));
        }

        private void ClearTitleText()
        {
            progressLabel.Text = "";
        }

        private void RefreshLogoVisibility()
        {
            logoBox.Visible = ConfigReader.GetInt(13200) != 0;
        }

        private void AdvanceFromInitialPageAlt()
        {
            // Behaves the same as AdvanceFromInitialPage.
            if (instance.wizard.SelectedPage == adapterPage)
            {
                instance.wizard.SelectedPage = applyPage;
            }
        }

        private void ResetMessageText()
        {
            messageLabel.Text = LocalResources.GetString(StringTable.Get(2816)).Replace(StringTable.Get(1989), AppTitle);
        }

        private void ToggleLogoVisibility()
        {
            logoBox.Visible = ConfigReader.GetInt(13204) != 0;
        }

        private void GoToFinalPage()
        {
            wizard.SelectedPage = finalPage;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and the entry is updated only after
        /// the lookup returns. DetectedTypes[serialIndex] is read again after the await, so the
        /// index must still be valid then.
        /// </summary>
        private async void LookupSerial(int serialIndex)
        {
            var result = await ApiClient.LookupSerialAsync(DetectedTypes[serialIndex].SerialNumber);
            // Any result above the threshold gets one entry, a few exact values and zero each get
            // their own, and every other value gets the last entry.
            if (result > ConfigReader.GetInt(14692))
            {
                DetectedTypes[serialIndex].Result = (AppConstants.DeviceEntry)ConfigReader.GetInt(14696);
            }
            else if (result == ConfigReader.GetInt(14700))
            {
                DetectedTypes[serialIndex].Result = (AppConstants.DeviceEntry)ConfigReader.GetInt(14704);
            }
            else if (result == ConfigReader.GetInt(14708))
            {
                DetectedTypes[serialIndex].Result = (AppConstants.DeviceEntry)ConfigReader.GetInt(14712);
            }
            else if (result == ConfigReader.GetInt(14716))
            {
                DetectedTypes[serialIndex].Result = (AppConstants.DeviceEntry)ConfigReader.GetInt(14720);
            }
            else if (result == 0)
            {
                DetectedTypes[serialIndex].Result = (AppConstants.DeviceEntry)ConfigReader.GetInt(14724);
            }
            else
            {
                DetectedTypes[serialIndex].Result = (AppConstants.DeviceEntry)ConfigReader.GetInt(14728);
            }
            // Refreshes the device display once the entry has been set.
            UpdateDeviceStatus(true, false);
        }
    }
}
