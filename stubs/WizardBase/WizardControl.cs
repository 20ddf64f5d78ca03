// Stand-in for the WizardBase wizard control, on Windows Forms: a list of steps (start, intermediate,
// finish) shown one at a time above a bar of Help, Back, Next/Finish and Cancel buttons. Next raises
// NextButtonClick and, unless cancelled, moves one step on from the step then current; Back likewise with
// BackButtonClick; on the last step the Next button reads FinishButtonText and raises FinishButtonClick.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WizardBase
{
    public delegate void WizardClickEventHandler(WizardControl sender, WizardClickEventArgs args);
    public delegate void WizardNextButtonClickEventHandler(WizardControl sender, WizardNextButtonClickEventArgs args);

    public class WizardClickEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class WizardNextButtonClickEventArgs : WizardClickEventArgs { }

    /// <summary>One page of the wizard: a panel with a title and subtitle drawn in its header.</summary>
    public class WizardStep : Panel
    {
        private string title, subtitle;
        private Font titleFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold), subtitleFont = new Font("Microsoft Sans Serif", 8.25F);
        private Image bindingImage;

        public WizardStep() { DoubleBuffered = true; BackColor = SystemColors.Window; }

        public string Title { get => title; set { title = value; Invalidate(); } }
        public string Subtitle { get => subtitle; set { subtitle = value; Invalidate(); } }
        public Font TitleFont { get => titleFont; set { titleFont = value; Invalidate(); } }
        public Font SubtitleFont { get => subtitleFont; set { subtitleFont = value; Invalidate(); } }
        public Image BindingImage { get => bindingImage; set { bindingImage = value; Invalidate(); } }

        protected virtual Rectangle HeaderBounds => new Rectangle(0, 0, Width, 64);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = HeaderBounds;
            if (BindingImage != null) e.Graphics.DrawImage(BindingImage, header);
            var text = new Rectangle(header.X + 12, header.Y + 8, header.Width - 24, header.Height - 12);
            TextRenderer.DrawText(e.Graphics, Title, TitleFont, text, ForeColor, TextFormatFlags.WordBreak);
            text.Y += TitleFont.Height + 6;
            text.X += 12;
            text.Width -= 12;
            TextRenderer.DrawText(e.Graphics, Subtitle, SubtitleFont, text, ForeColor, TextFormatFlags.WordBreak);
        }
    }

    public class StartStep : WizardStep
    {
        protected override Rectangle HeaderBounds => new Rectangle(Width / 4, 0, Width - Width / 4, 96);
    }

    public class IntermediateStep : WizardStep { }

    public class FinishStep : WizardStep
    {
        protected override Rectangle HeaderBounds => new Rectangle(Width / 4, 0, Width - Width / 4, 96);
    }

    public class WizardStepCollection : Collection<WizardStep>
    {
        private readonly WizardControl owner;
        internal WizardStepCollection(WizardControl owner) { this.owner = owner; }

        public void AddRange(WizardStep[] steps) { foreach (var s in steps) Add(s); }

        protected override void InsertItem(int index, WizardStep item)
        {
            base.InsertItem(index, item);
            owner.StepAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.StepRemoved(this[index]);
            base.RemoveItem(index);
        }
    }

    public class WizardControl : UserControl
    {
        private readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 44 };
        private readonly FlowLayoutPanel rightButtons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 9, 6, 0) };
        private readonly Panel stepArea = new Panel { Dock = DockStyle.Fill };
        private readonly Button help = new Button { Text = "Help" }, back = new Button { Text = "< Back" },
            next = new Button { Text = "Next >" }, cancel = new Button { Text = "Cancel" };
        private int currentStepIndex = -1;
        private bool backEnabled = true, nextEnabled = true;
        private string nextText = "Next >", finishText = "Finish";

        public WizardControl()
        {
            WizardSteps = new WizardStepCollection(this);
            Dock = DockStyle.Fill;
            var line = new Label { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D };
            foreach (Button b in new[] { help, back, next, cancel }) b.Size = new Size(75, 23);
            rightButtons.Controls.AddRange(new Control[] { cancel, next, back });
            help.Location = new Point(12, 12);
            buttonBar.Controls.Add(rightButtons);
            buttonBar.Controls.Add(help);
            buttonBar.Controls.Add(line);
            Controls.Add(stepArea);
            Controls.Add(buttonBar);
            cancel.Click += (s, e) => CancelButtonClick?.Invoke(this, EventArgs.Empty);
            back.Click += (s, e) => Back();
            next.Click += (s, e) => Next();
        }

        public WizardStepCollection WizardSteps { get; }

        public event EventHandler CurrentStepIndexChanged;
        public event WizardNextButtonClickEventHandler NextButtonClick;
        public event WizardClickEventHandler BackButtonClick;
        public event EventHandler FinishButtonClick;
        public event EventHandler CancelButtonClick;

        public bool BackButtonVisible { get => back.Visible; set => back.Visible = value; }
        public bool NextButtonVisible { get => next.Visible; set => next.Visible = value; }
        public bool CancelButtonVisible { get => cancel.Visible; set => cancel.Visible = value; }
        public bool HelpButtonVisible { get => help.Visible; set => help.Visible = value; }
        public bool BackButtonEnabled { get => backEnabled; set { backEnabled = value; UpdateButtons(); } }
        public bool NextButtonEnabled { get => nextEnabled; set { nextEnabled = value; UpdateButtons(); } }
        public string NextButtonText { get => nextText; set { nextText = value; UpdateButtons(); } }
        public string FinishButtonText { get => finishText; set { finishText = value; UpdateButtons(); } }

        private bool OnLastStep => currentStepIndex == WizardSteps.Count - 1;

        /// <summary>The shown step; setting it shows that step (the others are hidden) and raises CurrentStepIndexChanged.</summary>
        public int CurrentStepIndex
        {
            get => currentStepIndex;
            set
            {
                if (value < 0 || value >= WizardSteps.Count || value == currentStepIndex) return;
                currentStepIndex = value;
                for (int i = 0; i < WizardSteps.Count; i++) WizardSteps[i].Visible = i == value;
                WizardSteps[value].BringToFront();
                UpdateButtons();
                CurrentStepIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void StepAdded(WizardStep step)
        {
            step.Dock = DockStyle.Fill;
            step.Visible = false;
            stepArea.Controls.Add(step);
            if (currentStepIndex < 0) CurrentStepIndex = 0;
            else { WizardSteps[currentStepIndex].Visible = true; UpdateButtons(); }
        }

        internal void StepRemoved(WizardStep step)
        {
            stepArea.Controls.Remove(step);
            if (WizardSteps.Count == 1) currentStepIndex = -1;
            else if (currentStepIndex >= WizardSteps.Count - 1) currentStepIndex = WizardSteps.Count - 2;
        }

        private void UpdateButtons()
        {
            back.Enabled = backEnabled && currentStepIndex > 0;
            next.Enabled = nextEnabled;
            next.Text = OnLastStep ? finishText : nextText;
        }

        private void Next()
        {
            if (OnLastStep) { FinishButtonClick?.Invoke(this, EventArgs.Empty); return; }
            var args = new WizardNextButtonClickEventArgs();
            NextButtonClick?.Invoke(this, args);
            if (!args.Cancel) CurrentStepIndex = currentStepIndex + 1;
        }

        private void Back()
        {
            var args = new WizardClickEventArgs();
            BackButtonClick?.Invoke(this, args);
            if (!args.Cancel) CurrentStepIndex = currentStepIndex - 1;
        }
    }
}
