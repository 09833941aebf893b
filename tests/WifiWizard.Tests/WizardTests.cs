using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;
using static DraveFen.WifiWizard.Tests.Harness;

namespace DraveFen.WifiWizard.Tests
{
    public class WizardTests
    {
        [Fact]
        public void StartSwitchesSetModesAndPrefillSignIn()
        {
            Mainform form = Open("S11660", "S11677", "S11869", "S11878", "S11891me@example.com", "S11904pw1234", "S11915South", "x");
            Assert.Equal("welcomePage", PageName(form));
            Assert.Equal(LaunchMode.Diagnostic, Mainform.RunMode);
            Assert.Equal("S11686", ApiClient.Mode);
            Assert.True(ApiClient.DebugEnabled);
            Assert.True(Get<RadRadioButton>(form, "advancedRadio").Visible);
            Assert.Equal("me@example.com", Get<RadTextBoxControl>(form, "emailBox").Text);
            Assert.Equal("pw1234", Get<RadTextBoxControl>(form, "signInPasswordBox").Text);
            Assert.Equal("South", Get<string>(form, "teamOverride"));
            Assert.Equal("S01470", Wizard(form).NextButton.Text);
            Assert.Equal("S01485", Wizard(form).CancelButton.Text);
            Assert.EndsWith("S01564", Get<Label>(form, "versionInfoLabel").Text);
            PageHeader header = (PageHeader)Wizard(form).PageHeaderElement.Children[0].HostedControl;
            Assert.NotNull(header.Controls.OfType<PictureBox>().Single().Image);
            Close(form);

            form = Open();
            Assert.Equal(LaunchMode.Normal, Mainform.RunMode);
            Assert.Equal("S11564", ApiClient.Mode);
            Assert.False(Get<RadRadioButton>(form, "advancedRadio").Visible);
            Close(form);
        }

        [Fact]
        public void HelpF1AndLinksOpenTheirAddresses()
        {
            File.Delete(Opened);
            Mainform form = Open();
            Wizard(form).HelpButton.PerformClick();
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { new KeyEventArgs(Keys.F1) });
            foreach (string link in new[] { "aboutLink", "docsLink", "helpLink", "supportLink" })
            {
                LinkLabel label = Get<LinkLabel>(form, link);
                typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
            }
            Pump(() => File.Exists(Opened) && File.ReadAllLines(Opened).Length == 6);
            Assert.Equal(new[] { AppConstants.ProductUrl, AppConstants.DownloadUrl, AppConstants.DownloadUrl, AppConstants.ManualUrl, AppConstants.HelpUrl, AppConstants.HelpUrl },
                File.ReadAllLines(Opened).OrderBy(line => line));
            Close(form);
        }

        [Fact]
        public void CancelAndExitCloseAndClosingDisposesTheTimer()
        {
            Mainform form = Open();
            bool closed = false;
            form.FormClosed += (s, e) => closed = true;
            Wizard(form).CancelButton.PerformClick();
            Assert.True(closed);
            Assert.Null(Mainform.ActionsTimer);
            form.Dispose();

            form = Open();
            closed = false;
            form.FormClosed += (s, e) => closed = true;
            Wizard(form).SelectedPage = Get<WizardPage>(form, "finishPage");
            Next(form);
            Assert.True(closed);
            form.Dispose();
        }
    }
}
