namespace Gardadex
{
    partial class BrowserPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private csExWB.cEXWB cEXWB1;
        private Gardadex.UserControls.AdPane adPane;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cEXWB1 = new csExWB.cEXWB();
            this.adPane = new Gardadex.UserControls.AdPane(this);
            this.SuspendLayout();
            // 
            // cEXWB1
            // 
            this.cEXWB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cEXWB1.Location = new System.Drawing.Point(0, 0);
            this.cEXWB1.Name = "cEXWB1";
            this.cEXWB1.Size = new System.Drawing.Size(728, 440);
            this.cEXWB1.TabIndex = 0;
            this.cEXWB1.BeforeNavigate2 += new csExWB.BeforeNavigate2EventHandler(this.cEXWB1_BeforeNavigate2);
            this.cEXWB1.DocumentComplete += new csExWB.DocumentCompleteEventHandler(this.cEXWB1_DocumentComplete);
            this.cEXWB1.NewWindow3 += new csExWB.NewWindow3EventHandler(this.cEXWB1_NewWindow3);
            // 
            // adPane
            // 
            this.adPane.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.adPane.Location = new System.Drawing.Point(0, 440);
            this.adPane.Name = "adPane";
            this.adPane.Size = new System.Drawing.Size(728, 60);
            this.adPane.TabIndex = 1;
            // 
            // BrowserPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 500);
            this.Controls.Add(this.cEXWB1);
            this.Controls.Add(this.adPane);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BrowserPane";
            this.Text = "about:blank";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BrowserPane_FormClosed);
            this.VisibleChanged += new System.EventHandler(this.BrowserPane_VisibleChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
