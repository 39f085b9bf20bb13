namespace Gardadex
{
    partial class OptionsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panes_listBox = new System.Windows.Forms.ListBox();
            this.title_pictureBox = new System.Windows.Forms.PictureBox();
            this.title_label = new System.Windows.Forms.Label();
            this.pane_panel = new System.Windows.Forms.Panel();
            this.generalOptionsPane = new Gardadex.GeneralOptionsPane();
            this.liveOptionsPane = new Gardadex.LiveOptionsPane();
            this.emailOptionsPane = new Gardadex.EmailOptionsPane();
            this.cleanupOptionsPane = new Gardadex.CleanupOptionsPane();
            this.voiceOptionsPane = new Gardadex.VoiceOptionsPane();
            this.googleOptionsPane = new Gardadex.GoogleOptionsPane();
            this.ok_button = new System.Windows.Forms.Button();
            this.cancel_button = new System.Windows.Forms.Button();
            this.defaults_button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.title_pictureBox)).BeginInit();
            this.pane_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panes_listBox
            // 
            this.panes_listBox.IntegralHeight = false;
            this.panes_listBox.ItemHeight = 13;
            this.panes_listBox.Location = new System.Drawing.Point(12, 12);
            this.panes_listBox.Name = "panes_listBox";
            this.panes_listBox.Size = new System.Drawing.Size(150, 428);
            this.panes_listBox.TabIndex = 0;
            this.panes_listBox.SelectedIndexChanged += new System.EventHandler(this.panes_listBox_SelectedIndexChanged);
            // 
            // title_pictureBox
            // 
            this.title_pictureBox.Location = new System.Drawing.Point(174, 12);
            this.title_pictureBox.Name = "title_pictureBox";
            this.title_pictureBox.Size = new System.Drawing.Size(48, 48);
            this.title_pictureBox.TabIndex = 1;
            this.title_pictureBox.TabStop = false;
            // 
            // title_label
            // 
            this.title_label.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.title_label.Location = new System.Drawing.Point(228, 12);
            this.title_label.Name = "title_label";
            this.title_label.Size = new System.Drawing.Size(435, 48);
            this.title_label.TabIndex = 2;
            this.title_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pane_panel
            // 
            this.pane_panel.Controls.Add(this.generalOptionsPane);
            this.pane_panel.Controls.Add(this.liveOptionsPane);
            this.pane_panel.Controls.Add(this.emailOptionsPane);
            this.pane_panel.Controls.Add(this.cleanupOptionsPane);
            this.pane_panel.Controls.Add(this.voiceOptionsPane);
            this.pane_panel.Controls.Add(this.googleOptionsPane);
            this.pane_panel.Location = new System.Drawing.Point(172, 66);
            this.pane_panel.Name = "pane_panel";
            this.pane_panel.Size = new System.Drawing.Size(491, 374);
            this.pane_panel.TabIndex = 3;
            // 
            // generalOptionsPane
            // 
            this.generalOptionsPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalOptionsPane.Name = "generalOptionsPane";
            this.generalOptionsPane.Visible = false;
            // 
            // liveOptionsPane
            // 
            this.liveOptionsPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.liveOptionsPane.Name = "liveOptionsPane";
            this.liveOptionsPane.Visible = false;
            // 
            // emailOptionsPane
            // 
            this.emailOptionsPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailOptionsPane.Name = "emailOptionsPane";
            this.emailOptionsPane.Visible = false;
            // 
            // cleanupOptionsPane
            // 
            this.cleanupOptionsPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cleanupOptionsPane.Name = "cleanupOptionsPane";
            this.cleanupOptionsPane.Visible = false;
            // 
            // voiceOptionsPane
            // 
            this.voiceOptionsPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.voiceOptionsPane.Name = "voiceOptionsPane";
            this.voiceOptionsPane.Visible = false;
            // 
            // googleOptionsPane
            // 
            this.googleOptionsPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.googleOptionsPane.Name = "googleOptionsPane";
            this.googleOptionsPane.Visible = false;
            // 
            // ok_button
            // 
            this.ok_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok_button.Location = new System.Drawing.Point(426, 450);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(75, 23);
            this.ok_button.TabIndex = 4;
            this.ok_button.Text = "OK";
            this.ok_button.UseVisualStyleBackColor = true;
            this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
            // 
            // cancel_button
            // 
            this.cancel_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel_button.Location = new System.Drawing.Point(507, 450);
            this.cancel_button.Name = "cancel_button";
            this.cancel_button.Size = new System.Drawing.Size(75, 23);
            this.cancel_button.TabIndex = 5;
            this.cancel_button.Text = "Cancel";
            this.cancel_button.UseVisualStyleBackColor = true;
            this.cancel_button.Click += new System.EventHandler(this.cancel_button_Click);
            // 
            // defaults_button
            // 
            this.defaults_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.defaults_button.Location = new System.Drawing.Point(588, 450);
            this.defaults_button.Name = "defaults_button";
            this.defaults_button.Size = new System.Drawing.Size(75, 23);
            this.defaults_button.TabIndex = 6;
            this.defaults_button.Text = "Defaults";
            this.defaults_button.UseVisualStyleBackColor = true;
            this.defaults_button.Click += new System.EventHandler(this.defaults_button_Click);
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.ok_button;
            this.CancelButton = this.cancel_button;
            this.ClientSize = new System.Drawing.Size(675, 485);
            this.Controls.Add(this.panes_listBox);
            this.Controls.Add(this.title_pictureBox);
            this.Controls.Add(this.title_label);
            this.Controls.Add(this.pane_panel);
            this.Controls.Add(this.ok_button);
            this.Controls.Add(this.cancel_button);
            this.Controls.Add(this.defaults_button);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.title_pictureBox)).EndInit();
            this.pane_panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox panes_listBox;
        private System.Windows.Forms.PictureBox title_pictureBox;
        private System.Windows.Forms.Label title_label;
        private System.Windows.Forms.Panel pane_panel;
        private GeneralOptionsPane generalOptionsPane;
        private LiveOptionsPane liveOptionsPane;
        private EmailOptionsPane emailOptionsPane;
        private CleanupOptionsPane cleanupOptionsPane;
        private VoiceOptionsPane voiceOptionsPane;
        private GoogleOptionsPane googleOptionsPane;
        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.Button cancel_button;
        private System.Windows.Forms.Button defaults_button;
    }
}
