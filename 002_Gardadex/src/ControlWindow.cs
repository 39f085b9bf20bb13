/*
 * An empty 300 by 200 form titled Control, with no controls of its own; anything it shows has to
 * be added by whoever uses it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gardadex
{
    public class ControlWindow : Form
    {
        private System.ComponentModel.IContainer components = null;

        public ControlWindow()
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
            this.SuspendLayout();
            // 
            // ControlWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 200);
            this.Name = "ControlWindow";
            this.Text = "Control";
            this.ResumeLayout(false);
        }
    }
}
