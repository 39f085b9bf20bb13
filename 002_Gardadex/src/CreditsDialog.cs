/*
 * A fixed-size about box that shows the credits in a centered label and closes with
 * DialogResult.OK when OK is clicked or Enter is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gardadex
{
    public class CreditsDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label credits_label;
        private Button ok_button;

        public CreditsDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.credits_label = new Label();
            this.ok_button = new Button();
            this.SuspendLayout();
            // 
            // credits_label
            // 
            this.credits_label.Location = new Point(12, 12);
            this.credits_label.Name = "credits_label";
            this.credits_label.Size = new Size(296, 90);
            this.credits_label.TabIndex = 0;
            this.credits_label.Text = "FeedBeast™\n\nBrightfield Labs";
            this.credits_label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ok_button
            // 
            this.ok_button.DialogResult = DialogResult.OK;
            this.ok_button.Location = new Point(122, 110);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new Size(75, 23);
            this.ok_button.TabIndex = 1;
            this.ok_button.Text = "OK";
            // 
            // CreditsDialog
            // 
            this.AcceptButton = this.ok_button;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 145);
            this.Controls.Add(this.ok_button);
            this.Controls.Add(this.credits_label);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreditsDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About FeedBeast™";
            this.ResumeLayout(false);
        }
    }
}
