/*
 * Final registration page with no Back or Cancel; its Close button closes the whole dialog.
 */
namespace Gardadex.Registration.Panes
{
    using System.Windows.Forms;

    /// <summary>
    /// Shown once a key has been installed and verified.
    /// </summary>
    public class SuccessPane : RegistrationPane
    {
        private Label label1;

        public SuccessPane()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            base.SuspendLayout();
            this.label1.Dock = DockStyle.Fill;
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            base.Controls.Add(this.label1);
            base.BackButtonEnabled = false;
            base.CancelButtonEnabled = false;
            base.Id = "Success";
            base.Name = "SuccessPane";
            base.NextButtonText = "Close";
            base.Title = "Thank you";
            base.ResumeLayout(false);
        }

        internal override void OnShown()
        {
            base.OnShown();
            // Set on each showing rather than at construction, so it names the registrant at that
            // moment.
            this.label1.Text = "This copy of FeedBeast™ is now licensed to " + LicenseKey.Registrant + ".";
        }

        internal override void OnNextButtonClicked()
        {
            base.OnNextButtonClicked();
            base.Dialog.Close();
        }
    }
}
