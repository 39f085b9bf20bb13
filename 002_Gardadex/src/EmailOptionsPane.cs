/*
 * Edits the daily digest settings: whether the digest is sent, the time of day, the recipient
 * address and the mail host. Init copies the four stored settings into the controls and Save
 * copies them back, each after the OptionsPane base step. Init must run before the pane is shown,
 * or Save would write the designer defaults over the stored values.
 */
namespace Gardadex
{
	/// <summary>
	/// Settings pane for the daily digest: whether and when it is sent, and through which SMTP host
	/// to which address.
	/// </summary>
	public class EmailOptionsPane : OptionsPane
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox sendDailyDigest_checkBox;
		private System.Windows.Forms.DateTimePicker dailyTime_picker;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox emailAddress_textBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox smtpHost_textBox;

		public EmailOptionsPane()
		{
			InitializeComponent();
		}

		public override void Init()
		{
			base.Init();
			sendDailyDigest_checkBox.Checked = Properties.Settings.Default.SendDailyDigest;
			dailyTime_picker.Value = Properties.Settings.Default.EmailDailyTime;
			emailAddress_textBox.Text = Properties.Settings.Default.EmailAddress;
			smtpHost_textBox.Text = Properties.Settings.Default.SmtpHost;
		}

		public override void Save()
		{
			base.Save();
			Properties.Settings.Default.SendDailyDigest = sendDailyDigest_checkBox.Checked;
			// The picker shows only the time, but its whole DateTime value is stored, date part
			// included.
			Properties.Settings.Default.EmailDailyTime = dailyTime_picker.Value;
			Properties.Settings.Default.EmailAddress = emailAddress_textBox.Text;
			Properties.Settings.Default.SmtpHost = smtpHost_textBox.Text;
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
			this.sendDailyDigest_checkBox = new System.Windows.Forms.CheckBox();
			this.dailyTime_picker = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.emailAddress_textBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.smtpHost_textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// sendDailyDigest_checkBox
			// 
			this.sendDailyDigest_checkBox.AutoSize = true;
			this.sendDailyDigest_checkBox.Location = new System.Drawing.Point(10, 12);
			this.sendDailyDigest_checkBox.Name = "sendDailyDigest_checkBox";
			this.sendDailyDigest_checkBox.Size = new System.Drawing.Size(150, 17);
			this.sendDailyDigest_checkBox.TabIndex = 0;
			this.sendDailyDigest_checkBox.Text = "Send a daily digest at";
			this.sendDailyDigest_checkBox.UseVisualStyleBackColor = true;
			// 
			// dailyTime_picker
			// 
			this.dailyTime_picker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dailyTime_picker.Location = new System.Drawing.Point(166, 10);
			this.dailyTime_picker.Name = "dailyTime_picker";
			this.dailyTime_picker.ShowUpDown = true;
			this.dailyTime_picker.Size = new System.Drawing.Size(100, 21);
			this.dailyTime_picker.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Email address:";
			// 
			// emailAddress_textBox
			// 
			this.emailAddress_textBox.Location = new System.Drawing.Point(110, 41);
			this.emailAddress_textBox.Name = "emailAddress_textBox";
			this.emailAddress_textBox.Size = new System.Drawing.Size(250, 21);
			this.emailAddress_textBox.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 71);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Mail (SMTP) host:";
			// 
			// smtpHost_textBox
			// 
			this.smtpHost_textBox.Location = new System.Drawing.Point(110, 68);
			this.smtpHost_textBox.Name = "smtpHost_textBox";
			this.smtpHost_textBox.Size = new System.Drawing.Size(250, 21);
			this.smtpHost_textBox.TabIndex = 5;
			// 
			// EmailOptionsPane
			// 
			this.Controls.Add(this.sendDailyDigest_checkBox);
			this.Controls.Add(this.dailyTime_picker);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.emailAddress_textBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.smtpHost_textBox);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Image = global::Gardadex.Properties.Resources.internet_mail;
			this.Name = "EmailOptionsPane";
			this.Size = new System.Drawing.Size(491, 374);
			this.Title = "Email Notifications";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
