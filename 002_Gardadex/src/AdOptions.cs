/*
 * Toggles the AdMode setting with one check box: ShowDialog loads the stored value, shows the
 * dialog modally, and writes the box back only when the dialog ends with OK.
 */
using System.Windows.Forms;

namespace Gardadex
{
    /// <summary>
    /// Turns the ads in new browser tabs on or off.
    /// </summary>
    public class AdOptions : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox adMode_checkBox;
        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.Button cancel_button;

        public AdOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Declared new rather than override, so a call through a Form reference skips this load
        /// and save. Cancel, Escape or the close box leave the setting unchanged.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            adMode_checkBox.Checked = Properties.Settings.Default.AdMode;
            if (base.ShowDialog() == DialogResult.OK)
            {
                Properties.Settings.Default.AdMode = adMode_checkBox.Checked;
            }
            return DialogResult;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.adMode_checkBox = new System.Windows.Forms.CheckBox();
            this.ok_button = new System.Windows.Forms.Button();
            this.cancel_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // adMode_checkBox
            // 
            this.adMode_checkBox.AutoSize = true;
            this.adMode_checkBox.Location = new System.Drawing.Point(12, 12);
            this.adMode_checkBox.Name = "adMode_checkBox";
            this.adMode_checkBox.Size = new System.Drawing.Size(180, 17);
            this.adMode_checkBox.TabIndex = 0;
            this.adMode_checkBox.Text = "Show ads in new browser tabs";
            this.adMode_checkBox.UseVisualStyleBackColor = true;
            // 
            // ok_button
            // 
            this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_button.Location = new System.Drawing.Point(96, 40);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(75, 23);
            this.ok_button.TabIndex = 1;
            this.ok_button.Text = "OK";
            this.ok_button.UseVisualStyleBackColor = true;
            // 
            // cancel_button
            // 
            this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_button.Location = new System.Drawing.Point(177, 40);
            this.cancel_button.Name = "cancel_button";
            this.cancel_button.Size = new System.Drawing.Size(75, 23);
            this.cancel_button.TabIndex = 2;
            this.cancel_button.Text = "Cancel";
            this.cancel_button.UseVisualStyleBackColor = true;
            // 
            // AdOptions
            // 
            this.AcceptButton = this.ok_button;
            this.CancelButton = this.cancel_button;
            this.ClientSize = new System.Drawing.Size(264, 75);
            this.Controls.Add(this.adMode_checkBox);
            this.Controls.Add(this.ok_button);
            this.Controls.Add(this.cancel_button);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ad Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
