/*
 * Collects the invoice number: shows the saved one, returns to Welcome on Back and, on Next,
 * stores the trimmed entry and moves to the unlock request page.
 */
namespace Gardadex.Registration.Panes
{
    using Gardadex.Properties;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Takes the invoice number that the unlock request and the key generation are made for.
    /// </summary>
    public class UnlockPane : RegistrationPane
    {
        private Label label1;
        private TextBox invoice_textBox;

        public UnlockPane()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.invoice_textBox = new TextBox();
            base.SuspendLayout();
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(476, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter the invoice number of your purchase:";
            this.invoice_textBox.Location = new Point(3, 44);
            this.invoice_textBox.Name = "invoice_textBox";
            this.invoice_textBox.Size = new Size(300, 20);
            this.invoice_textBox.TabIndex = 1;
            base.Controls.Add(this.invoice_textBox);
            base.Controls.Add(this.label1);
            base.Id = "Unlock";
            base.Name = "UnlockPane";
            base.Title = "Unlock";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        internal override void OnShown()
        {
            base.OnShown();
            this.invoice_textBox.Text = Settings.Default.InvoiceId;
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            base.Dialog.ShowPane("Welcome");
        }

        internal override void OnNextButtonClicked()
        {
            base.OnNextButtonClicked();
            // A blank or whitespace-only entry keeps the user on this page; an entry of "  1234 "
            // is saved as "1234".
            if (this.invoice_textBox.Text.Trim().Length > 0)
            {
                Settings.Default.InvoiceId = this.invoice_textBox.Text.Trim();
                base.Dialog.ShowPane("RequestUnlock");
            }
        }
    }
}
