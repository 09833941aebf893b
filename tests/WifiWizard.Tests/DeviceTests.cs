using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using static DraveFen.WifiWizard.Tests.Harness;

namespace DraveFen.WifiWizard.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ModesFollowTheirPathsOnNextAndBack()
        {
            Devices(Device("DF-1"), Device("DF-2", isInterface: true));
            Mainform form = OpenOnDevices("ethernetRadio");
            Next(form);
            Assert.Equal("passwordPage", PageName(form));
            Back(form);
            Assert.Equal("adapterPage", PageName(form));
            Back(form);
            Assert.Equal("modeSelectionPage", PageName(form));
            Close(form);

            Devices(Device("DF-2", isInterface: true));
            form = OpenOnDevices("advancedRadio");
            Next(form);
            Assert.Equal("applyPage", PageName(form));
            Get<ComboBox>(form, "networkCombo").Text = "Office";
            Get<RadTextBoxControl>(form, "passphraseBox").Text = "office-pass";
            foreach (string page in new[] { "verifyPage", "interfacePage", "networkPage" })
            {
                Next(form);
                Assert.Equal(page, PageName(form));
            }
            Back(form);
            Assert.Equal("interfacePage", PageName(form));
            Close(form);

            form = Open();
            ChooseMode(form, "wifiRadio");
            Assert.Equal("signInPage", PageName(form));
            Back(form);
            Assert.Equal("adapterPage", PageName(form));
            Back(form);
            Assert.Equal("signInPage", PageName(form));
            Close(form);
        }

        [Fact]
        public void DetectedDevicesAreCheckedAndShown()
        {
            Devices(Device("DF-1"), Device("DF-2", isInterface: true));
            Mainform form = OpenOnDevices("ethernetRadio");
            string shown = Get<Label>(form, "adapterNameLabel").Text;
            Assert.Contains("DF-1", shown);
            Assert.Contains("DF-2", shown);
            Assert.Equal(2, shown.Split('\n').Count(line => line.Contains("Verified")));
            Assert.Equal(new[] { "Unit DF-1", "Unit DF-2" }, (string[])Static("interfaceNames"));
            Assert.True(((DeviceInfo[])Static("DetectedTypes"))[1].IsInterface);
            Assert.False(Get<Label>(form, "noDeviceLabel").Visible);
            Next(form);
            Assert.Equal("passwordPage", PageName(form));

            Devices(Device("DF-2", isInterface: true));
            Next(form);
            Assert.Equal("adapterPage", PageName(form));
            Pump(() => (bool)Static("adaptersVerified"));
            Assert.DoesNotContain("DF-1", Get<Label>(form, "adapterNameLabel").Text);
            Assert.Single((DeviceInfo[])Static("DetectedTypes"));
            Close(form);
        }

        [Fact]
        public void NextWaitsForFoundAndVerifiedDevices()
        {
            Devices();
            Mainform form = OpenOnDevices("ethernetRadio");
            Assert.True(Get<Label>(form, "noDeviceLabel").Visible);
            Next(form);
            Assert.Equal("adapterPage", PageName(form));
            Close(form);

            Devices(Device("DF-1"), Device("DF-404"));
            form = OpenOnDevices("ethernetRadio");
            Assert.Contains("DF-404  Unit DF-404  Unregistered", Get<Label>(form, "adapterNameLabel").Text);
            Next(form);
            Assert.Equal("adapterPage", PageName(form));
            Close(form);
        }

        [Fact]
        public void PasswordPageSwitchesEntryAndNormalizes()
        {
            Devices(Device("DF-2", isInterface: true));
            Mainform form = OpenOnDevices("ethernetRadio");
            Next(form);
            Next(form);
            Assert.Equal("scanPage", PageName(form));
            Close(form);

            Devices(Device("DF-2", isInterface: true, password: "4321"));
            form = OpenOnDevices("ethernetRadio");
            Next(form);
            Assert.Equal("passwordPage", PageName(form));
            RadTextBoxControl box = Get<RadTextBoxControl>(form, "passwordTextBox");
            Assert.False(box.Visible);
            Assert.Equal("4321", box.Text);
            Get<RadRadioButton>(form, "manualEntryRadio").Checked = true;
            Assert.True(box.Visible);
            Assert.Equal("4321", box.Text);
            Assert.True(Get<RadTextBoxControl>(form, "ssidTextBox").Visible);
            box.Text = " 12 34 ";
            typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { System.EventArgs.Empty });
            Assert.Equal("1234", box.Text);

            box.Text = "12a";
            Next(form);
            Assert.Equal("passwordPage", PageName(form));
            Assert.Equal("S00618", box.Text);
            box.Text = "1234";
            Next(form);
            Assert.Equal("scanPage", PageName(form));
            Assert.True(Get<Label>(form, "wepLabel").Visible);
            Assert.NotEmpty(Get<Label>(form, "wepLabel").Text);
            Close(form);
        }

        [Fact]
        public void NewDevicePasswordIsCheckedAndWritten()
        {
            Devices(Device("DF-2", isInterface: true), Device("DF-3", isInterface: true));
            Mainform form = OpenOnDevices("advancedRadio");
            Next(form);
            Get<ComboBox>(form, "networkCombo").Text = "Office";
            Next(form);
            Next(form);
            Next(form);
            Assert.Equal("networkPage", PageName(form));
            RadTextBoxControl first = Get<RadTextBoxControl>(form, "newPasswordBox");
            RadTextBoxControl second = Get<RadTextBoxControl>(form, "confirmPasswordBox");
            first.Text = "new-pass";
            second.Text = "new-pasz";
            Next(form);
            Assert.Equal("networkPage", PageName(form));
            Assert.True(Get<Label>(form, "mismatchLabel").Visible);
            Assert.NotEmpty(Get<Label>(form, "mismatchLabel").Text);
            first.Text = second.Text = "nouvé";
            Next(form);
            Assert.Equal("networkPage", PageName(form));
            Assert.True(Get<Label>(form, "mismatchWarningLabel").Visible);
            Assert.NotEmpty(Get<Label>(form, "mismatchWarningLabel").Text);
            first.Text = second.Text = "new-pass";
            System.Collections.Generic.List<bool> refused = AnswerPasswords("new-pass");
            Next(form);
            Assert.Equal("connectPage", PageName(form));
            Pump(() => refused.Count == 1);
            Close(form);
            Assert.Equal(2, DevicesText().Split(new[] { "\"Password\": \"new-pass\"" }, System.StringSplitOptions.None).Length - 1);
        }
    }
}
