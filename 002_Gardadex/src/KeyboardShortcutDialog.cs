/*
 * Builds a fixed-size, screen-centered dialog that lists keyboard shortcuts as tab-separated key
 * and action lines. Its OK button returns DialogResult.OK and is the accept button, so Enter also
 * closes it when shown modally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gardadex
{
    public class KeyboardShortcutDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label shortcuts_label;
        private Button ok_button;

        public KeyboardShortcutDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is only ever null in this class, so this branch is skipped and only the
            // base Form disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.shortcuts_label = new Label();
            this.ok_button = new Button();
            this.SuspendLayout();
            // 
            // shortcuts_label
            // 
            this.shortcuts_label.Location = new Point(12, 12);
            this.shortcuts_label.Name = "shortcuts_label";
            this.shortcuts_label.Size = new Size(296, 200);
            this.shortcuts_label.TabIndex = 0;
            this.shortcuts_label.Text = "F3\tSearch the article list\nF9\tStandard view\nF10\tAlternate view\nF11\tFull browser\nF12\tFull list\nCtrl+T\tNew tab\nCtrl+W\tClose tab\nCtrl+Tab\tGo to the tabs\nCtrl+F\tFind\nDel\tDelete\nF1\tHelp";
            // 
            // ok_button
            // 
            this.ok_button.DialogResult = DialogResult.OK;
            this.ok_button.Location = new Point(122, 220);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new Size(75, 23);
            this.ok_button.TabIndex = 1;
            this.ok_button.Text = "OK";
            // 
            // KeyboardShortcutDialog
            // 
            this.AcceptButton = this.ok_button;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 255);
            this.Controls.Add(this.ok_button);
            this.Controls.Add(this.shortcuts_label);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KeyboardShortcutDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Keyboard Shortcuts";
            this.ResumeLayout(false);
        }
    }
}
