/*
 * A settings pane that loads, edits, resets and saves the database cleanup settings for feeds,
 * articles and the database file, and offers buttons to clean up or repair it at once. Init copies
 * most stored settings into the controls, while the three time span pickers are loaded in Activate
 * each time the pane is shown. Save writes every control back, skipping any value that cannot be
 * read. The Clean Up Now button stays disabled until the block queued on GardadexApp.dbInitBlock
 * runs, and that block also shows the database size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Lapdog;
using Lapdog.CodeBlocks;
using GardadexLib;
using System.Data.SqlServerCe;
using XPTable.Models;

namespace Gardadex
{
	public class CleanupOptionsPane : OptionsPane
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox maximumFeeds_checkBox;
		private System.Windows.Forms.TextBox maximumFeeds_textBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox maximumArticles_textBox;
		private TimeSpanPicker deletedArticles_timeSpan;
		private System.Windows.Forms.CheckBox eraseDeletedArticles_checkBox;
		private System.Windows.Forms.CheckBox maximumArticles_checkBox;
		private TimeSpanPicker articles_timeSpan;
		private System.Windows.Forms.CheckBox deleteArticles_checkBox;
		private TimeSpanPicker feeds_timeSpan;
		private System.Windows.Forms.CheckBox deleteFeeds_checkBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label databaseSize_label;
		private System.Windows.Forms.PictureBox database_icon;
		private System.Windows.Forms.Label databaseSizeTitle_label;
		private System.Windows.Forms.Button cleanUpNow_button;
		private System.Windows.Forms.CheckBox cleanOnQuit_checkBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox dontDeleteNotes_checkBox;
		private System.Windows.Forms.CheckBox dontDeleteFlagged_checkBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cleanUnsubscribed_checkBox;
		private IContainer components;
		private Button repair_button;
		private ToolTip toolTip1;

		public CleanupOptionsPane()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The queued block runs after database start-up, so it can turn on the button disabled by
		/// the designer and read the database file's size. The three time span pickers are not set
		/// here; Activate sets them.
		/// </summary>
		public override void Init()
		{
			base.Init();

			GardadexApp.dbInitBlock.AddNext(CodeBlock.NewControlBlock(new BasicBlock(delegate
			{
				this.cleanUpNow_button.Enabled = true;
				RefreshDatabaseSize();
			})));

			cleanOnQuit_checkBox.Checked = Properties.Settings.Default.CleanUpOnQuit;

			maximumFeeds_checkBox.Checked = Properties.Settings.Default.Cleanup_HasMaxFeeds;
			maximumFeeds_textBox.Text = Properties.Settings.Default.Cleanup_MaxFeeds.ToString();
			deleteFeeds_checkBox.Checked = Properties.Settings.Default.Cleanup_DeleteOldFeeds;

			maximumArticles_checkBox.Checked = Properties.Settings.Default.Cleanup_HasMaxArticles;
			maximumArticles_textBox.Text = Properties.Settings.Default.Cleanup_MaxArticles.ToString();
			deleteArticles_checkBox.Checked = Properties.Settings.Default.Cleanup_DeleteOldArticles;
			eraseDeletedArticles_checkBox.Checked = Properties.Settings.Default.Cleanup_RemoveDeletedArticles;
			cleanUnsubscribed_checkBox.Checked = Properties.Settings.Default.Cleanup_CleanUnsubscribedFeeds;
			dontDeleteFlagged_checkBox.Checked = Properties.Settings.Default.Cleanup_DontDeleteUnreadFlagged;
			dontDeleteNotes_checkBox.Checked = Properties.Settings.Default.Cleanup_DontDeleteNotes;
		}

		public override void Defaults()
		{
			cleanOnQuit_checkBox.Checked = true;

			maximumFeeds_checkBox.Checked = true;
			maximumFeeds_textBox.Text = "50";
			deleteFeeds_checkBox.Checked = false;
			feeds_timeSpan.TimeSpan = TimeSpan.FromDays(14);

			maximumArticles_checkBox.Checked = true;
			maximumArticles_textBox.Text = "500";
			deleteArticles_checkBox.Checked = false;
			articles_timeSpan.TimeSpan = TimeSpan.FromDays(60);

			eraseDeletedArticles_checkBox.Checked = true;
			deletedArticles_timeSpan.TimeSpan = TimeSpan.FromDays(10);
			
			cleanUnsubscribed_checkBox.Checked = false;
			dontDeleteFlagged_checkBox.Checked = true;
			dontDeleteNotes_checkBox.Checked = true;
		}

		/// <summary>
		/// Each activation reloads the pickers from the stored settings, so picker edits that were
		/// never saved are replaced. The size row is then centred again for the pane's current
		/// width.
		/// </summary>
		public override void Activate()
		{
			base.Activate();

			feeds_timeSpan.TimeSpan = Properties.Settings.Default.Cleanup_DeleteFeedsOlderThan;
			articles_timeSpan.TimeSpan = Properties.Settings.Default.Cleanup_DeleteArticlesOlderThan;
			deletedArticles_timeSpan.TimeSpan = Properties.Settings.Default.Cleanup_EraseDeletedArticlesAfter;

			CenterDatabaseLabel();
		}

		/// <summary>
		/// Each parse and each nullable TimeSpan.Value read sits in its own try block. A bad entry,
		/// such as "abc" or a number too big for int in the feeds box, or an empty picker, leaves
		/// only that one stored setting unchanged and lets the rest save.
		/// </summary>
		public override void Save()
		{
			base.Save();

			Properties.Settings.Default.Cleanup_HasMaxFeeds = maximumFeeds_checkBox.Checked;
			try
			{ Properties.Settings.Default.Cleanup_MaxFeeds = int.Parse(maximumFeeds_textBox.Text); }
			catch { }
			Properties.Settings.Default.Cleanup_DeleteOldFeeds = deleteFeeds_checkBox.Checked;
			try
			{ Properties.Settings.Default.Cleanup_DeleteFeedsOlderThan = feeds_timeSpan.TimeSpan.Value; }
			catch { }

			Properties.Settings.Default.Cleanup_HasMaxArticles = maximumArticles_checkBox.Checked;
			try
			{ Properties.Settings.Default.Cleanup_MaxArticles = int.Parse(maximumArticles_textBox.Text); }
			catch { }
			Properties.Settings.Default.Cleanup_DeleteOldArticles = deleteArticles_checkBox.Checked;
			try
			{ Properties.Settings.Default.Cleanup_DeleteArticlesOlderThan = articles_timeSpan.TimeSpan.Value; }
			catch { }
			Properties.Settings.Default.Cleanup_RemoveDeletedArticles = eraseDeletedArticles_checkBox.Checked;
			try
			{ Properties.Settings.Default.Cleanup_EraseDeletedArticlesAfter = deletedArticles_timeSpan.TimeSpan.Value; }
			catch { }
			Properties.Settings.Default.Cleanup_CleanUnsubscribedFeeds = cleanUnsubscribed_checkBox.Checked;
			Properties.Settings.Default.Cleanup_DontDeleteUnreadFlagged = dontDeleteFlagged_checkBox.Checked;
			Properties.Settings.Default.Cleanup_DontDeleteNotes = dontDeleteNotes_checkBox.Checked;

			try
			{ Properties.Settings.Default.CleanUpOnQuit = cleanOnQuit_checkBox.Checked; }
			catch { }
		}

		/// <summary>
		/// The text is the database file's length, formatted by ByteSize. The label sizes itself to
		/// its text, so the row is centred again after the new text is set. Refresh repaints the
		/// label at once.
		/// </summary>
		public void RefreshDatabaseSize()
		{
			databaseSize_label.Text = ByteSize.ToString((new FileInfo(GardadexApp.Db.FilePath)).Length);
			CenterDatabaseLabel();
			databaseSize_label.Refresh();
		}

		/// <summary>
		/// Centres the icon, title and size as one row, using their current widths. With the
		/// designer sizes (pane 491, icon 32, size label 25, title 117), integer division gives
		/// (491-32-25-117)/2 = 158. The title then starts at 190 and the size at 190+117-2 = 305,
		/// overlapping the title by 2 pixels.
		/// </summary>
		public void CenterDatabaseLabel()
		{
			database_icon.Left = (ClientSize.Width - database_icon.Width - databaseSize_label.Width - databaseSizeTitle_label.Width) / 2;
			databaseSizeTitle_label.Left = database_icon.Right;
			databaseSize_label.Left = databaseSizeTitle_label.Right - 2;
		}

		/// <summary>
		/// Each checkbox handler sets the Enabled state of its paired text box or picker to match
		/// the box being checked.
		/// </summary>
		private void maximumFeeds_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			maximumFeeds_textBox.Enabled = maximumFeeds_checkBox.Checked;
		}

		private void deleteFeeds_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			feeds_timeSpan.Enabled = deleteFeeds_checkBox.Checked;
		}

		private void maximumArticles_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			maximumArticles_textBox.Enabled = maximumArticles_checkBox.Checked;
		}

		private void deleteArticles_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			articles_timeSpan.Enabled = deleteArticles_checkBox.Checked;
		}

		private void eraseDeletedArticles_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			deletedArticles_timeSpan.Enabled = eraseDeletedArticles_checkBox.Checked;
		}

		/// <summary>
		/// Saves first so the stored settings match what the pane shows before the modal cleaning
		/// dialog opens. Once the dialog closes, the size label is read again to show the file's
		/// new size.
		/// </summary>
		private void cleanUpNow_button_Click(object sender, EventArgs e)
		{
			Save();
			GardadexApp.CleaningDialog.ShowDialog();
			RefreshDatabaseSize();
		}

		/// <summary>
		/// Runs the database engine's repair with the corrupted-row recovery option. The size label
		/// is not refreshed afterwards.
		/// </summary>
		private void repair_button_Click(object sender, EventArgs e)
		{
			GardadexApp.Db.Engine.Repair(null, RepairOption.RecoverCorruptedRows);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds the tooltip created in InitializeComponent, so disposing it also
			// releases the tooltip.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanupOptionsPane));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.maximumFeeds_textBox = new System.Windows.Forms.TextBox();
			this.maximumFeeds_checkBox = new System.Windows.Forms.CheckBox();
			this.feeds_timeSpan = new Gardadex.TimeSpanPicker();
			this.deleteFeeds_checkBox = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cleanUnsubscribed_checkBox = new System.Windows.Forms.CheckBox();
			this.dontDeleteNotes_checkBox = new System.Windows.Forms.CheckBox();
			this.dontDeleteFlagged_checkBox = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.maximumArticles_textBox = new System.Windows.Forms.TextBox();
			this.deletedArticles_timeSpan = new Gardadex.TimeSpanPicker();
			this.eraseDeletedArticles_checkBox = new System.Windows.Forms.CheckBox();
			this.maximumArticles_checkBox = new System.Windows.Forms.CheckBox();
			this.articles_timeSpan = new Gardadex.TimeSpanPicker();
			this.deleteArticles_checkBox = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.databaseSize_label = new System.Windows.Forms.Label();
			this.database_icon = new System.Windows.Forms.PictureBox();
			this.databaseSizeTitle_label = new System.Windows.Forms.Label();
			this.cleanUpNow_button = new System.Windows.Forms.Button();
			this.cleanOnQuit_checkBox = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.repair_button = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.database_icon)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.maximumFeeds_textBox);
			this.groupBox1.Controls.Add(this.maximumFeeds_checkBox);
			this.groupBox1.Controls.Add(this.feeds_timeSpan);
			this.groupBox1.Controls.Add(this.deleteFeeds_checkBox);
			this.groupBox1.Location = new System.Drawing.Point(0, 133);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(491, 72);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Feed Cleanup";
			// 
			// maximumFeeds_textBox
			// 
			this.maximumFeeds_textBox.Location = new System.Drawing.Point(296, 18);
			this.maximumFeeds_textBox.Name = "maximumFeeds_textBox";
			this.maximumFeeds_textBox.Size = new System.Drawing.Size(46, 21);
			this.maximumFeeds_textBox.TabIndex = 2;
			// 
			// maximumFeeds_checkBox
			// 
			this.maximumFeeds_checkBox.AutoSize = true;
			this.maximumFeeds_checkBox.Location = new System.Drawing.Point(12, 19);
			this.maximumFeeds_checkBox.Name = "maximumFeeds_checkBox";
			this.maximumFeeds_checkBox.Size = new System.Drawing.Size(261, 17);
			this.maximumFeeds_checkBox.TabIndex = 1;
			this.maximumFeeds_checkBox.Text = "Maximum number of unsubscribed feeds to keep:";
			this.maximumFeeds_checkBox.UseVisualStyleBackColor = true;
			this.maximumFeeds_checkBox.CheckedChanged += new System.EventHandler(this.maximumFeeds_checkBox_CheckedChanged);
			// 
			// feeds_timeSpan
			// 
			this.feeds_timeSpan.Days = true;
			this.feeds_timeSpan.Decades = false;
			this.feeds_timeSpan.Hours = false;
			this.feeds_timeSpan.Location = new System.Drawing.Point(296, 40);
			this.feeds_timeSpan.Milliseconds = false;
			this.feeds_timeSpan.Minutes = false;
			this.feeds_timeSpan.Months = true;
			this.feeds_timeSpan.Name = "feeds_timeSpan";
			this.feeds_timeSpan.Seconds = false;
			this.feeds_timeSpan.Size = new System.Drawing.Size(140, 21);
			this.feeds_timeSpan.TabIndex = 0;
			this.feeds_timeSpan.TimeSpan = null;
			this.feeds_timeSpan.Weeks = true;
			this.feeds_timeSpan.Years = true;
			// 
			// deleteFeeds_checkBox
			// 
			this.deleteFeeds_checkBox.AutoSize = true;
			this.deleteFeeds_checkBox.Location = new System.Drawing.Point(12, 42);
			this.deleteFeeds_checkBox.Name = "deleteFeeds_checkBox";
			this.deleteFeeds_checkBox.Size = new System.Drawing.Size(217, 17);
			this.deleteFeeds_checkBox.TabIndex = 3;
			this.deleteFeeds_checkBox.Text = "Remove unsubscribed feeds older than:";
			this.deleteFeeds_checkBox.UseVisualStyleBackColor = true;
			this.deleteFeeds_checkBox.CheckedChanged += new System.EventHandler(this.deleteFeeds_checkBox_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.cleanUnsubscribed_checkBox);
			this.groupBox2.Controls.Add(this.dontDeleteNotes_checkBox);
			this.groupBox2.Controls.Add(this.dontDeleteFlagged_checkBox);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.maximumArticles_textBox);
			this.groupBox2.Controls.Add(this.deletedArticles_timeSpan);
			this.groupBox2.Controls.Add(this.eraseDeletedArticles_checkBox);
			this.groupBox2.Controls.Add(this.maximumArticles_checkBox);
			this.groupBox2.Controls.Add(this.articles_timeSpan);
			this.groupBox2.Controls.Add(this.deleteArticles_checkBox);
			this.groupBox2.Location = new System.Drawing.Point(0, 211);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(491, 178);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Article Cleanup";
			// 
			// cleanUnsubscribed_checkBox
			// 
			this.cleanUnsubscribed_checkBox.AutoSize = true;
			this.cleanUnsubscribed_checkBox.Location = new System.Drawing.Point(12, 88);
			this.cleanUnsubscribed_checkBox.Name = "cleanUnsubscribed_checkBox";
			this.cleanUnsubscribed_checkBox.Size = new System.Drawing.Size(159, 17);
			this.cleanUnsubscribed_checkBox.TabIndex = 10;
			this.cleanUnsubscribed_checkBox.Text = "Clean non-subscribed feeds";
			this.cleanUnsubscribed_checkBox.UseVisualStyleBackColor = true;
			// 
			// dontDeleteNotes_checkBox
			// 
			this.dontDeleteNotes_checkBox.AutoSize = true;
			this.dontDeleteNotes_checkBox.Location = new System.Drawing.Point(296, 111);
			this.dontDeleteNotes_checkBox.Name = "dontDeleteNotes_checkBox";
			this.dontDeleteNotes_checkBox.Size = new System.Drawing.Size(81, 17);
			this.dontDeleteNotes_checkBox.TabIndex = 8;
			this.dontDeleteNotes_checkBox.Text = "Have notes";
			this.dontDeleteNotes_checkBox.UseVisualStyleBackColor = true;
			// 
			// dontDeleteFlagged_checkBox
			// 
			this.dontDeleteFlagged_checkBox.AutoSize = true;
			this.dontDeleteFlagged_checkBox.Location = new System.Drawing.Point(150, 111);
			this.dontDeleteFlagged_checkBox.Name = "dontDeleteFlagged_checkBox";
			this.dontDeleteFlagged_checkBox.Size = new System.Drawing.Size(140, 17);
			this.dontDeleteFlagged_checkBox.TabIndex = 7;
			this.dontDeleteFlagged_checkBox.Text = "Are flagged and unread";
			this.dontDeleteFlagged_checkBox.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Do not delete articles that:";
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label6.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new System.Drawing.Point(6, 134);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(479, 33);
			this.label6.TabIndex = 9;
			this.label6.Text = resources.GetString("label6.Text");
			// 
			// maximumArticles_textBox
			// 
			this.maximumArticles_textBox.Location = new System.Drawing.Point(296, 18);
			this.maximumArticles_textBox.Name = "maximumArticles_textBox";
			this.maximumArticles_textBox.Size = new System.Drawing.Size(46, 21);
			this.maximumArticles_textBox.TabIndex = 1;
			// 
			// deletedArticles_timeSpan
			// 
			this.deletedArticles_timeSpan.Days = true;
			this.deletedArticles_timeSpan.Decades = false;
			this.deletedArticles_timeSpan.Hours = true;
			this.deletedArticles_timeSpan.Location = new System.Drawing.Point(296, 63);
			this.deletedArticles_timeSpan.Milliseconds = false;
			this.deletedArticles_timeSpan.Minutes = false;
			this.deletedArticles_timeSpan.Months = true;
			this.deletedArticles_timeSpan.Name = "deletedArticles_timeSpan";
			this.deletedArticles_timeSpan.Seconds = false;
			this.deletedArticles_timeSpan.Size = new System.Drawing.Size(140, 21);
			this.deletedArticles_timeSpan.TabIndex = 5;
			this.deletedArticles_timeSpan.TimeSpan = null;
			this.deletedArticles_timeSpan.Weeks = true;
			this.deletedArticles_timeSpan.Years = true;
			// 
			// eraseDeletedArticles_checkBox
			// 
			this.eraseDeletedArticles_checkBox.AutoSize = true;
			this.eraseDeletedArticles_checkBox.Location = new System.Drawing.Point(12, 65);
			this.eraseDeletedArticles_checkBox.Name = "eraseDeletedArticles_checkBox";
			this.eraseDeletedArticles_checkBox.Size = new System.Drawing.Size(172, 17);
			this.eraseDeletedArticles_checkBox.TabIndex = 4;
			this.eraseDeletedArticles_checkBox.Text = "Remove deleted articles after:";
			this.eraseDeletedArticles_checkBox.UseVisualStyleBackColor = true;
			this.eraseDeletedArticles_checkBox.CheckedChanged += new System.EventHandler(this.eraseDeletedArticles_checkBox_CheckedChanged);
			// 
			// maximumArticles_checkBox
			// 
			this.maximumArticles_checkBox.AutoSize = true;
			this.maximumArticles_checkBox.Location = new System.Drawing.Point(12, 19);
			this.maximumArticles_checkBox.Name = "maximumArticles_checkBox";
			this.maximumArticles_checkBox.Size = new System.Drawing.Size(246, 17);
			this.maximumArticles_checkBox.TabIndex = 0;
			this.maximumArticles_checkBox.Text = "Maximum number of articles to keep per feed:";
			this.maximumArticles_checkBox.UseVisualStyleBackColor = true;
			this.maximumArticles_checkBox.CheckedChanged += new System.EventHandler(this.maximumArticles_checkBox_CheckedChanged);
			// 
			// articles_timeSpan
			// 
			this.articles_timeSpan.Days = true;
			this.articles_timeSpan.Decades = false;
			this.articles_timeSpan.Hours = false;
			this.articles_timeSpan.Location = new System.Drawing.Point(296, 40);
			this.articles_timeSpan.Milliseconds = false;
			this.articles_timeSpan.Minutes = false;
			this.articles_timeSpan.Months = true;
			this.articles_timeSpan.Name = "articles_timeSpan";
			this.articles_timeSpan.Seconds = false;
			this.articles_timeSpan.Size = new System.Drawing.Size(140, 21);
			this.articles_timeSpan.TabIndex = 3;
			this.articles_timeSpan.TimeSpan = null;
			this.articles_timeSpan.Weeks = true;
			this.articles_timeSpan.Years = true;
			// 
			// deleteArticles_checkBox
			// 
			this.deleteArticles_checkBox.AutoSize = true;
			this.deleteArticles_checkBox.Location = new System.Drawing.Point(12, 42);
			this.deleteArticles_checkBox.Name = "deleteArticles_checkBox";
			this.deleteArticles_checkBox.Size = new System.Drawing.Size(171, 17);
			this.deleteArticles_checkBox.TabIndex = 2;
			this.deleteArticles_checkBox.Text = "Remove all articles older than:";
			this.deleteArticles_checkBox.UseVisualStyleBackColor = true;
			this.deleteArticles_checkBox.CheckedChanged += new System.EventHandler(this.deleteArticles_checkBox_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(6, 17);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(479, 33);
			this.label2.TabIndex = 0;
			this.label2.Text = resources.GetString("label2.Text");
			// 
			// databaseSize_label
			// 
			this.databaseSize_label.AutoSize = true;
			this.databaseSize_label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.databaseSize_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.databaseSize_label.Location = new System.Drawing.Point(312, 65);
			this.databaseSize_label.Name = "databaseSize_label";
			this.databaseSize_label.Size = new System.Drawing.Size(25, 13);
			this.databaseSize_label.TabIndex = 2;
			this.databaseSize_label.Text = "???";
			// 
			// database_icon
			// 
			this.database_icon.Image = global::Gardadex.Properties.Resources.database_32;
			this.database_icon.Location = new System.Drawing.Point(156, 57);
			this.database_icon.Name = "database_icon";
			this.database_icon.Size = new System.Drawing.Size(32, 32);
			this.database_icon.TabIndex = 19;
			this.database_icon.TabStop = false;
			// 
			// databaseSizeTitle_label
			// 
			this.databaseSizeTitle_label.AutoSize = true;
			this.databaseSizeTitle_label.Location = new System.Drawing.Point(194, 65);
			this.databaseSizeTitle_label.Name = "databaseSizeTitle_label";
			this.databaseSizeTitle_label.Size = new System.Drawing.Size(117, 13);
			this.databaseSizeTitle_label.TabIndex = 1;
			this.databaseSizeTitle_label.Text = "Current database size:";
			// 
			// cleanUpNow_button
			// 
			this.cleanUpNow_button.Enabled = false;
			this.cleanUpNow_button.Location = new System.Drawing.Point(373, 96);
			this.cleanUpNow_button.Name = "cleanUpNow_button";
			this.cleanUpNow_button.Size = new System.Drawing.Size(108, 21);
			this.cleanUpNow_button.TabIndex = 4;
			this.cleanUpNow_button.Text = "Clean Up Now";
			this.cleanUpNow_button.UseVisualStyleBackColor = true;
			this.cleanUpNow_button.Click += new System.EventHandler(this.cleanUpNow_button_Click);
			// 
			// cleanOnQuit_checkBox
			// 
			this.cleanOnQuit_checkBox.AutoSize = true;
			this.cleanOnQuit_checkBox.Location = new System.Drawing.Point(12, 99);
			this.cleanOnQuit_checkBox.Name = "cleanOnQuit_checkBox";
			this.cleanOnQuit_checkBox.Size = new System.Drawing.Size(137, 17);
			this.cleanOnQuit_checkBox.TabIndex = 3;
			this.cleanOnQuit_checkBox.Text = "Clean database on quit";
			this.cleanOnQuit_checkBox.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.repair_button);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.database_icon);
			this.groupBox3.Controls.Add(this.databaseSize_label);
			this.groupBox3.Controls.Add(this.cleanOnQuit_checkBox);
			this.groupBox3.Controls.Add(this.cleanUpNow_button);
			this.groupBox3.Controls.Add(this.databaseSizeTitle_label);
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(491, 127);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Cleanup Options";
			// 
			// repair_button
			// 
			this.repair_button.Location = new System.Drawing.Point(257, 95);
			this.repair_button.Name = "repair_button";
			this.repair_button.Size = new System.Drawing.Size(110, 23);
			this.repair_button.TabIndex = 20;
			this.repair_button.Text = "Repair Database";
			this.toolTip1.SetToolTip(this.repair_button, "Click here to verify and repair your database if you are experiencing problems w" +
					"ith it.");
			this.repair_button.UseVisualStyleBackColor = true;
			this.repair_button.Click += new System.EventHandler(this.repair_button_Click);
			// 
			// CleanupOptionsPane
			// 
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Image = global::Gardadex.Properties.Resources.database_48;
			this.Name = "CleanupOptionsPane";
			this.Size = new System.Drawing.Size(491, 389);
			this.SupportDefaults = true;
			this.Title = "Database Cleanup";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.database_icon)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
