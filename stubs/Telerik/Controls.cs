// Stand-in for Telerik UI for WinForms: plain WinForms controls under the names and members that
// WifiWizard uses. No Telerik code; themes are accepted and ignored.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible = 0, Hidden = 1, Collapsed = 2 }

    public static class ThemeResolutionService
    {
        public static string ApplicationThemeName { get; set; }
    }

    /// <summary>Hosts a WinForms control inside an element collection (the wizard header).</summary>
    public class RadHostItem
    {
        public RadHostItem(Control hostedControl) { HostedControl = hostedControl; }
        public Control HostedControl { get; }
    }
}

namespace Telerik.WinControls.Themes
{
    public class Office2013LightTheme : Component { }
}

namespace Telerik.WinControls.Layouts
{
    /// <summary>Places controls one under another, left-aligned, from a top offset.</summary>
    public static class StackLayout
    {
        public static void Stack(Control parent, int top, params Control[] controls)
        {
            foreach (Control control in controls)
            {
                control.Location = new System.Drawing.Point(20, top);
                parent.Controls.Add(control);
                top += control.Height + 6;
            }
        }
    }
}

namespace Telerik.WinControls.UI
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(CheckState state) { ToggleState = state; }
        public CheckState ToggleState { get; }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class RadTextBoxControl : TextBox { }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadScrollablePanel : Panel
    {
        public RadScrollablePanel() { AutoScroll = true; }
    }

    public class RadCheckBox : CheckBox
    {
        public event StateChangedEventHandler ToggleStateChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(CheckState));
        }
    }

    /// <summary>A radio button whose CheckState can also be Indeterminate.</summary>
    public class RadRadioButton : RadioButton
    {
        private CheckState checkState;

        public event StateChangedEventHandler ToggleStateChanged;

        public CheckState CheckState
        {
            get { return checkState; }
            set
            {
                if (checkState == value) return;
                checkState = value;
                Checked = value == CheckState.Checked;
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(value));
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (Checked || checkState == CheckState.Checked) CheckState = Checked ? CheckState.Checked : CheckState.Unchecked;
        }
    }
}
