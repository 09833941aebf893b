// Stand-in for Telerik's RadWizard: a header, the selected page's content area and a button bar.
// Next and Back raise Next/Previous with WizardCancelEventArgs first; unless a handler sets
// Cancel, the wizard then moves one page on or back from the page selected at that moment.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class WizardCancelEventArgs : CancelEventArgs { }

    public delegate void WizardCancelEventHandler(object sender, WizardCancelEventArgs e);

    public class WizardPage
    {
        public WizardPage() { ContentArea = new Panel { Dock = DockStyle.Fill, AutoScroll = true }; }
        public Panel ContentArea { get; }
    }

    public class WizardWelcomePage : WizardPage { }

    public class WizardCompletionPage : WizardPage { }

    /// <summary>A wizard command button: caption, visibility and Click.</summary>
    public class RadButtonElement
    {
        internal readonly Button Button = new Button { Width = 90, Height = 28 };
        private ElementVisibility visibility;

        public event EventHandler Click;

        public RadButtonElement() { Button.Click += (s, e) => Click?.Invoke(this, e); }

        public string Text { get { return Button.Text; } set { Button.Text = value; } }

        public ElementVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; Button.Visible = value == ElementVisibility.Visible; }
        }

        public void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class RadElementCollection
    {
        private readonly Control owner;
        private readonly List<RadHostItem> items = new List<RadHostItem>();

        internal RadElementCollection(Control owner) { this.owner = owner; }

        public RadHostItem this[int index] { get { return items[index]; } }

        public int Add(RadHostItem item)
        {
            items.Add(item);
            owner.Controls.Add(item.HostedControl);
            return items.Count - 1;
        }

        public void Clear()
        {
            items.Clear();
            owner.Controls.Clear();
        }
    }

    public class WizardPageHeaderElement
    {
        private readonly Panel panel;

        internal WizardPageHeaderElement(Panel panel) { this.panel = panel; Children = new RadElementCollection(panel); }

        public RadElementCollection Children { get; }

        public Size Size { get { return panel.Size; } }
    }

    public class RadWizard : UserControl
    {
        private readonly Panel headerPanel = new Panel { Dock = DockStyle.Top, Height = 60, BackColor = Color.White };
        private readonly Panel contentPanel = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
        private WizardPage selectedPage;

        public event WizardCancelEventHandler Next;
        public event WizardCancelEventHandler Previous;
        public event EventHandler Cancel;
        public event EventHandler Finish;
        public event EventHandler SelectedPageChanged;

        public RadWizard()
        {
            Pages = new List<WizardPage>();
            PageHeaderElement = new WizardPageHeaderElement(headerPanel);
            BackButton = new RadButtonElement { Text = "< Back" };
            NextButton = new RadButtonElement { Text = "Next >" };
            CancelButton = new RadButtonElement { Text = "Cancel" };
            HelpButton = new RadButtonElement { Text = "Help" };
            buttonPanel.Controls.AddRange(new Control[] { CancelButton.Button, NextButton.Button, BackButton.Button, HelpButton.Button });
            Controls.Add(contentPanel);
            Controls.Add(buttonPanel);
            Controls.Add(headerPanel);
            NextButton.Click += (s, e) => OnNextClick();
            BackButton.Click += (s, e) => OnBackClick();
            CancelButton.Click += (s, e) => Cancel?.Invoke(this, EventArgs.Empty);
        }

        public List<WizardPage> Pages { get; }

        public WizardPageHeaderElement PageHeaderElement { get; }

        public RadButtonElement BackButton { get; }

        public RadButtonElement NextButton { get; }

        public RadButtonElement CancelButton { get; }

        public RadButtonElement HelpButton { get; }

        public WizardPage SelectedPage
        {
            get { return selectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set
            {
                if (InvokeRequired) { Invoke(new MethodInvoker(() => SelectedPage = value)); return; }
                selectedPage = value;
                contentPanel.Controls.Clear();
                if (value != null) contentPanel.Controls.Add(value.ContentArea);
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (selectedPage == null && Pages.Count > 0) SelectedPage = Pages[0];
        }

        private void OnNextClick()
        {
            if (SelectedPage is WizardCompletionPage)
            {
                Finish?.Invoke(this, EventArgs.Empty);
                return;
            }
            WizardCancelEventArgs e = new WizardCancelEventArgs();
            Next?.Invoke(this, e);
            int index = Pages.IndexOf(SelectedPage);
            if (!e.Cancel && index + 1 < Pages.Count) SelectedPage = Pages[index + 1];
        }

        private void OnBackClick()
        {
            WizardCancelEventArgs e = new WizardCancelEventArgs();
            Previous?.Invoke(this, e);
            int index = Pages.IndexOf(SelectedPage);
            if (!e.Cancel && index > 0) SelectedPage = Pages[index - 1];
        }
    }
}
