/*
 * Shows every application setting in a property grid for direct editing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gardadex
{
    public class AdvancedOptions : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PropertyGrid settings_propertyGrid;

        public AdvancedOptions()
        {
            InitializeComponent();
            // The grid is bound to the shared settings object itself, so each edit changes the
            // live setting at once, with no OK or Cancel step.
            settings_propertyGrid.SelectedObject = Properties.Settings.Default;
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
            this.settings_propertyGrid = new PropertyGrid();
            this.SuspendLayout();
            // 
            // settings_propertyGrid
            // 
            this.settings_propertyGrid.Dock = DockStyle.Fill;
            this.settings_propertyGrid.Location = new Point(0, 0);
            this.settings_propertyGrid.Name = "settings_propertyGrid";
            this.settings_propertyGrid.Size = new Size(400, 500);
            this.settings_propertyGrid.TabIndex = 0;
            // 
            // AdvancedOptions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 500);
            this.Controls.Add(this.settings_propertyGrid);
            this.Name = "AdvancedOptions";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Advanced Options";
            this.ResumeLayout(false);
        }
    }
}
