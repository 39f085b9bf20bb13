/*
 * Edits two stored settings, the ad-mode flag and the update address: Init copies them from the
 * application settings into the check box and text box, and Save copies the controls back.
 */
namespace Gardadex
{
	/// <summary>
	/// Settings pane for the ads and the address the update check reads.
	/// </summary>
	public class LiveOptionsPane : OptionsPane
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox adMode_checkBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox updateUrl_textBox;

		public LiveOptionsPane()
		{
			InitializeComponent();
		}

		public override void Init()
		{
			base.Init();
			adMode_checkBox.Checked = Properties.Settings.Default.AdMode;
			updateUrl_textBox.Text = Properties.Settings.Default.UpdateUrl;
		}

		public override void Save()
		{
			base.Save();
			// The address is stored exactly as typed, with no trimming or check.
			Properties.Settings.Default.AdMode = adMode_checkBox.Checked;
			Properties.Settings.Default.UpdateUrl = updateUrl_textBox.Text;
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
			this.label1 = new System.Windows.Forms.Label();
			this.updateUrl_textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// adMode_checkBox
			// 
			this.adMode_checkBox.AutoSize = true;
			this.adMode_checkBox.Location = new System.Drawing.Point(10, 10);
			this.adMode_checkBox.Name = "adMode_checkBox";
			this.adMode_checkBox.Size = new System.Drawing.Size(180, 17);
			this.adMode_checkBox.TabIndex = 0;
			this.adMode_checkBox.Text = "Show ads in new browser tabs";
			this.adMode_checkBox.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Check for updates at:";
			// 
			// updateUrl_textBox
			// 
			this.updateUrl_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.updateUrl_textBox.Location = new System.Drawing.Point(10, 56);
			this.updateUrl_textBox.Name = "updateUrl_textBox";
			this.updateUrl_textBox.Size = new System.Drawing.Size(470, 21);
			this.updateUrl_textBox.TabIndex = 2;
			// 
			// LiveOptionsPane
			// 
			this.Controls.Add(this.adMode_checkBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.updateUrl_textBox);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Image = global::Gardadex.Properties.Resources.globe;
			this.Name = "LiveOptionsPane";
			this.Size = new System.Drawing.Size(491, 374);
			this.Title = "FeedBeast™ Live";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
