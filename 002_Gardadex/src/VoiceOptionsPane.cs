/*
 * A designer-built options page with an explanatory label and a button that opens the
 * application's shared phonetic replacements dialog.
 */
using System;
using System.Windows.Forms;

namespace Gardadex
{
	/// <summary>
	/// Settings pane for spoken announcements; the phonetic replacements are edited in their own
	/// dialog.
	/// </summary>
	public class VoiceOptionsPane : OptionsPane
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button phonetics_button;

		public VoiceOptionsPane()
		{
			InitializeComponent();
		}

		private void phonetics_button_Click(object sender, EventArgs e)
		{
			// The dialog is shown modeless through GardadexApp, so this pane doesn't wait for it
			// to close.
			GardadexApp.PhoneticsDialog.Show();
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
			this.label1 = new System.Windows.Forms.Label();
			this.phonetics_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(475, 45);
			this.label1.TabIndex = 0;
			this.label1.Text = "The titles of new articles are read aloud for feeds set to announce their articles. " +
				"Phonetic replacements change how words are spoken.";
			// 
			// phonetics_button
			// 
			this.phonetics_button.Location = new System.Drawing.Point(10, 60);
			this.phonetics_button.Name = "phonetics_button";
			this.phonetics_button.Size = new System.Drawing.Size(160, 23);
			this.phonetics_button.TabIndex = 1;
			this.phonetics_button.Text = "Phonetic Replacements...";
			this.phonetics_button.UseVisualStyleBackColor = true;
			this.phonetics_button.Click += new System.EventHandler(this.phonetics_button_Click);
			// 
			// VoiceOptionsPane
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.phonetics_button);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Image = global::Gardadex.Properties.Resources.audio_volume_high;
			this.Name = "VoiceOptionsPane";
			this.Size = new System.Drawing.Size(491, 374);
			this.Title = "Voice Announcement";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
