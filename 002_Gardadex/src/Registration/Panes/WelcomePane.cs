/*
 * Opening page whose Next button opens the payment page in a browser instead of moving to another
 * pane.
 */
namespace Gardadex.Registration.Panes
{
    using Gardadex;
    using Gardadex.Properties;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// First page: buy a licence through the payment page, or go on to unlock with an invoice.
    /// </summary>
    public class WelcomePane : RegistrationPane
    {
        private Label label1;

        public WelcomePane()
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
            this.label1.Text = "This copy of FeedBeast™ is not licensed.\n\nClick Purchase to buy a license on the payment page. If you already have an invoice number, click Unlock to unlock this copy.";
            base.Controls.Add(this.label1);
            base.BackButtonEnabled = false;
            base.Id = "Welcome";
            base.Name = "WelcomePane";
            base.NextButtonText = "Purchase...";
            base.ShowUnlockButton = true;
            base.Title = "Purchase FeedBeast™";
            base.ResumeLayout(false);
        }

        internal override void OnNextButtonClicked()
        {
            base.OnNextButtonClicked();
            string url = Settings.Default.PaymentUrl;
            // A null or empty saved address falls back to the setting's declared default value.
            if (string.IsNullOrEmpty(url))
            {
                url = (string)Settings.Default.Properties["PaymentUrl"].DefaultValue;
            }
            GardadexApp.OpenUrl(url);
        }
    }
}
