using System;
using System.Windows.Forms;

namespace Gardadex
{
	/// <summary>
	/// Settings pane for importing the feeds of the Google account.
	/// </summary>
	public class GoogleOptionsPane : OptionsPane
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox synchronize_checkBox;
		private System.Windows.Forms.Button synchronizeNow_button;

		public GoogleOptionsPane()
		{
			InitializeComponent();
		}

		public override void Init()
		{
			base.Init();
			synchronize_checkBox.Checked = Properties.Settings.Default.Google_SynchronizeFeeds;
		}

		public override void Save()
		{
			base.Save();
			Properties.Settings.Default.Google_SynchronizeFeeds = synchronize_checkBox.Checked;
		}

		private void synchronizeNow_button_Click(object sender, EventArgs e)
		{
			GardadexApp.SynchronizeGoogleFeeds();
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
			this.synchronize_checkBox = new System.Windows.Forms.CheckBox();
			this.synchronizeNow_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// synchronize_checkBox
			// 
			this.synchronize_checkBox.AutoSize = true;
			this.synchronize_checkBox.Location = new System.Drawing.Point(10, 10);
			this.synchronize_checkBox.Name = "synchronize_checkBox";
			this.synchronize_checkBox.Size = new System.Drawing.Size(300, 17);
			this.synchronize_checkBox.TabIndex = 0;
			this.synchronize_checkBox.Text = "Import my Google feed subscriptions when feeds update";
			this.synchronize_checkBox.UseVisualStyleBackColor = true;
			// 
			// synchronizeNow_button
			// 
			this.synchronizeNow_button.Location = new System.Drawing.Point(10, 36);
			this.synchronizeNow_button.Name = "synchronizeNow_button";
			this.synchronizeNow_button.Size = new System.Drawing.Size(120, 23);
			this.synchronizeNow_button.TabIndex = 1;
			this.synchronizeNow_button.Text = "Synchronize Now";
			this.synchronizeNow_button.UseVisualStyleBackColor = true;
			this.synchronizeNow_button.Click += new System.EventHandler(this.synchronizeNow_button_Click);
			// 
			// GoogleOptionsPane
			// 
			this.Controls.Add(this.synchronize_checkBox);
			this.Controls.Add(this.synchronizeNow_button);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Image = global::Gardadex.Properties.Resources.google_reader;
			this.Name = "GoogleOptionsPane";
			this.Size = new System.Drawing.Size(491, 374);
			this.Title = "Google Integration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
