using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using static DraveFen.WifiWizard.Tests.Harness;

namespace DraveFen.WifiWizard.Tests
{
    public class SignInTests
    {
        private static Mainform SignIn(string email, string password, params string[] args)
        {
            StartService();
            Devices(Device("DF-1"));
            Mainform form = Open(args);
            ChooseMode(form, "wifiRadio");
            Assert.Equal("signInPage", PageName(form));
            Get<RadTextBoxControl>(form, "emailBox").Text = email;
            Get<RadTextBoxControl>(form, "signInPasswordBox").Text = password;
            Get<Label>(form, "signInMessageLabel").Text = "pending";
            Next(form);
            Pump(() => form.Cursor == Cursors.Default && Get<Label>(form, "signInMessageLabel").Text != "pending");
            return form;
        }

        [Theory]
        [InlineData("abc", "secret1", "S13274")]
        [InlineData("solo@example.com", "ab", "S13299")]
        [InlineData("solo@example.com", "wrong1", "S13051")]
        [InlineData("nobody@example.com", "secret1", "S13447")]
        public void RefusedSignInShowsItsMessageAndStays(string email, string password, string message)
        {
            Mainform form = SignIn(email, password);
            Assert.Equal(message, Get<Label>(form, "signInMessageLabel").Text);
            Assert.Equal("signInPage", PageName(form));
            Assert.Null(ApiClient.ActiveProfile);
            Close(form);
        }

        [Fact]
        public void UnreachableServiceShowsItsMessage()
        {
            Mainform form = SignIn("solo@example.com", "secret1", "S11771");
            Assert.Equal("S13080", Get<Label>(form, "signInMessageLabel").Text);
            Assert.Equal("signInPage", PageName(form));
            Close(form);
        }

        [Fact]
        public void OneTeamGoesToTheDevices()
        {
            Mainform form = SignIn("solo@example.com", "secret1");
            Assert.Equal("adapterPage", PageName(form));
            Assert.Equal("Workshop", ApiClient.SelectedTeam.Name);
            Close(form);
        }

        [Fact]
        public void SeveralTeamsArePickedOnTheTeamPage()
        {
            Mainform form = SignIn("multi@example.com", "secret3");
            Assert.Equal("teamPage", PageName(form));
            ComboBox teams = Get<ComboBox>(form, "teamCombo");
            Assert.Equal(new[] { "North", "South", "West" }, teams.Items.Cast<string>());
            Assert.Equal("South", ApiClient.SelectedTeam.Name);
            teams.SelectedIndex = 2;
            Assert.Equal(23, ApiClient.SelectedTeam.ID);
            Next(form);
            Assert.Equal("adapterPage", PageName(form));
            Close(form);

            form = SignIn("multi@example.com", "secret3", "S11915North");
            Assert.Equal("North", ApiClient.SelectedTeam.Name);
            Close(form);
        }

        [Fact]
        public void SerialLookupReturnsTheServiceCode()
        {
            StartService();
            ApiClient.Mode = "S11564";
            Assert.Equal(2, ApiClient.LookupSerialAsync("DF-7").Result);
            Assert.Equal(0, ApiClient.LookupSerialAsync("DF-404").Result);
        }
    }
}
