/*
 * Drives the unlock-request step of the registration dialog. Pressing Next sends the invoice id,
 * the machine's MAC address and the typed note through the dialog's Live service asynchronously,
 * and a spinner runs until the completion event arrives. A token object pairs each reply with the
 * request that caused it. After a successful reply, a finished flag turns the Next button into
 * Close. Back returns to the Welcome pane.
 */
namespace Gardadex.Registration.Panes
{
    using Gardadex;
    using Gardadex.com.feedbeast.www;
    using Gardadex.Properties;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class RequestUnlockPane : RegistrationPane
    {
        private IContainer components;
        /// <summary>
        /// Set only on a successful reply. Once it is set, Next closes the dialog instead of
        /// submitting again.
        /// </summary>
        private bool finished;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Identifies the request in flight, and null means none is pending. The completion handler
        /// compares it by reference, so replies carrying any other state object are ignored.
        /// </summary>
        private object requestUnlockState;
        private Spinner spinner1;
        private TextBox textBox1;
        private Label waiting_label;

        /// <summary>
        /// Shows a failure in the status box. Stop must run before the warning icon is set, because
        /// Stop clears the spinner's image.
        /// </summary>
        private void ErrorMessage(string message)
        {
            this.waiting_label.Text = message;
            this.spinner1.Stop();
            this.spinner1.Image = Resources.dialog_warning;
            base.Dialog.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RequestUnlockPane));
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.waiting_label = new Label();
            this.spinner1 = new Spinner();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1dc, 0x27);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Location = new Point(3, 0x44);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(470, 210);
            this.textBox1.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0, 0x34);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x11c, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Additional information and/or instructions for license holder:";
            this.groupBox1.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom;
            this.groupBox1.Controls.Add(this.waiting_label);
            this.groupBox1.Controls.Add(this.spinner1);
            this.groupBox1.Location = new Point(3, 220);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(470, 0x3a);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            this.waiting_label.Location = new Point(0x16, 11);
            this.waiting_label.Name = "waiting_label";
            this.waiting_label.Size = new Size(0x1ba, 0x27);
            this.waiting_label.TabIndex = 1;
            this.spinner1.Image = null;
            this.spinner1.Interval = 40;
            this.spinner1.Location = new Point(5, 10);
            this.spinner1.Name = "spinner1";
            this.spinner1.Size = new Size(0x10, 0x10);
            this.spinner1.TabIndex = 0;
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.label1);
            base.Id = "RequestUnlock";
            base.Name = "RequestUnlockPane";
            base.NextButtonText = "Submit";
            base.Size = new Size(0x1dc, 0x116);
            base.Title = "Request unlock";
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void Live_RequestUnlockCompleted(object sender, RequestUnlockCompletedEventArgs e)
        {
            // Cancelled replies, and replies belonging to a different request, are dropped without
            // touching the UI.
            if (!e.Cancelled && (e.UserState == this.requestUnlockState))
            {
                // Cleared first so that pressing Next again after an error sends a fresh request.
                this.requestUnlockState = null;
                switch (e.Result)
                {
                    case RequestUnlockResult.Success:
                        this.finished = true;
                        this.waiting_label.Text = "Your unlock request has been successfully submitted. Your copy of FeedBeast™ will be unlocked upon receiving confirmation of your request. You may close this window when you are finished.";
                        this.spinner1.Stop();
                        this.spinner1.Image = Resources.tick;
                        base.Dialog.NextButton.Text = "Close";
                        base.Dialog.Focus();
                        break;

                    case RequestUnlockResult.InternalError:
                        this.ErrorMessage("Sorry, an internal error has occurred while attempting to submit your unlock request. If the problem persists, please contact service@vendor.example.");
                        break;

                    case RequestUnlockResult.LicenseNotFound:
                        this.ErrorMessage("Whoops, now I can't seem to find the right license. Please contact service@vendor.example if this problem persists.");
                        break;
                }
            }
        }

        public RequestUnlockPane()
        {
            this.InitializeComponent();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            base.Dialog.ShowPane("Welcome");
        }

        internal override void OnInit()
        {
            base.OnInit();
            // The result comes back only through this event, so the handler must be attached in
            // OnInit before any Next click can show an outcome.
            base.Dialog.Live.RequestUnlockCompleted += new RequestUnlockCompletedEventHandler(this.Live_RequestUnlockCompleted);
        }

        internal override void OnNextButtonClicked()
        {
            base.OnNextButtonClicked();
            if (this.finished)
            {
                base.Dialog.Close();
            }
            else
            {
                Settings.Default.UnlockPending = true;
                // While a request is still pending, another click skips the send and only resets
                // the status text and the spinner.
                if (this.requestUnlockState == null)
                {
                    this.requestUnlockState = new object();
                    base.Dialog.Live.RequestUnlockAsync(Settings.Default.InvoiceId, LicenseKey.MacAddress, this.textBox1.Text, this.requestUnlockState);
                }
                this.waiting_label.Text = "Submitting unlock request...";
                this.spinner1.Start();
                // Shrinks the note box from 210 to 146 px. Since the box starts at y 68, it now
                // ends at 214 and no longer overlaps the status group, which appears at y 220.
                this.textBox1.Height = 0x92;
                this.groupBox1.Visible = true;
            }
        }

        internal override void OnShown()
        {
            base.OnShown();
        }
    }
}
