/*
 * Shows a welcome window with a side pane of six help pages, an embedded browser that displays the
 * selected page, a random "tip" panel and two checkboxes bound to application settings. Init
 * builds the controls, gives each pane item its caption, a help file name in Tag and an icon
 * index, and then adds the items to the pane. Selecting an item, whether by a click, a
 * constructor, SelectPage or Next/Previous, loads Help\<Tag> under GardadexApp.Path into the
 * browser and records its index in currentPage. UpdateButtons uses that index to enable or disable
 * the Next and Previous buttons. The checkboxes are loaded from Settings on Load and written back
 * on every change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gardadex
{
    public class WelcomeDialog : Form
    {
        /// <summary>
        /// Owns the ImageList so that Dispose releases it along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Pabo.MozBar.MozPane mozPane1;
        private System.Windows.Forms.Button next_button;
        private System.Windows.Forms.Button previous_button;
        private System.Windows.Forms.CheckBox showWelcome_checkBox;
        private LapDog.LiveObjects.LiveWebBrowser liveWebBrowser1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button close_button;
        private System.Windows.Forms.ImageList welcomeIcons;
        private System.Windows.Forms.CheckBox startAtStartup_checkBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label tip_label;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel nextTip_link;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// InitializeComponent replaces five of these instances, while helpAndSupport_item keeps
        /// the one created here; Init fills in text, tag and icons for all six.
        /// </summary>
        private Pabo.MozBar.MozItem welcome_item = new Pabo.MozBar.MozItem();
        private Pabo.MozBar.MozItem whatIsRss_item = new Pabo.MozBar.MozItem();
        private Pabo.MozBar.MozItem gettingStarted_item = new Pabo.MozBar.MozItem();
        private Pabo.MozBar.MozItem usingFeedBeast_item = new Pabo.MozBar.MozItem();
        private Pabo.MozBar.MozItem powerTips_item = new Pabo.MozBar.MozItem();
        private Pabo.MozBar.MozItem helpAndSupport_item = new Pabo.MozBar.MozItem();

        /// <summary>
        /// -1 means no tip has been shown yet, so the first draw in ShowAnotherTip accepts any
        /// index.
        /// </summary>
        int lastTip = -1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the event handlers; the item icons start at -1 here, and
        /// Init sets the real indices afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeDialog));
            this.next_button = new System.Windows.Forms.Button();
            this.previous_button = new System.Windows.Forms.Button();
            this.showWelcome_checkBox = new System.Windows.Forms.CheckBox();
            this.liveWebBrowser1 = new LapDog.LiveObjects.LiveWebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mozPane1 = new Pabo.MozBar.MozPane();
            this.welcomeIcons = new System.Windows.Forms.ImageList(this.components);
            this.close_button = new System.Windows.Forms.Button();
            this.startAtStartup_checkBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nextTip_link = new System.Windows.Forms.LinkLabel();
            this.tip_label = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.welcome_item = new Pabo.MozBar.MozItem();
            this.whatIsRss_item = new Pabo.MozBar.MozItem();
            this.gettingStarted_item = new Pabo.MozBar.MozItem();
            this.usingFeedBeast_item = new Pabo.MozBar.MozItem();
            this.powerTips_item = new Pabo.MozBar.MozItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mozPane1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // next_button
            // 
            this.next_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.next_button.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.next_button.Image = global::Gardadex.Properties.Resources.go_next_32;
            this.next_button.Location = new System.Drawing.Point(716, 560);
            this.next_button.Name = "next_button";
            this.next_button.Size = new System.Drawing.Size(88, 44);
            this.next_button.TabIndex = 1;
            this.next_button.Text = "Next";
            this.next_button.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.next_button.UseVisualStyleBackColor = true;
            this.next_button.Click += new System.EventHandler(this.next_button_Click);
            // 
            // previous_button
            // 
            this.previous_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.previous_button.Enabled = false;
            this.previous_button.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previous_button.Image = global::Gardadex.Properties.Resources.go_previous_32;
            this.previous_button.Location = new System.Drawing.Point(618, 560);
            this.previous_button.Name = "previous_button";
            this.previous_button.Size = new System.Drawing.Size(98, 44);
            this.previous_button.TabIndex = 3;
            this.previous_button.Text = "Previous";
            this.previous_button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.previous_button.UseVisualStyleBackColor = true;
            this.previous_button.Click += new System.EventHandler(this.previous_button_Click);
            // 
            // showWelcome_checkBox
            // 
            this.showWelcome_checkBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showWelcome_checkBox.AutoSize = true;
            this.showWelcome_checkBox.Location = new System.Drawing.Point(20, 585);
            this.showWelcome_checkBox.Name = "showWelcome_checkBox";
            this.showWelcome_checkBox.Size = new System.Drawing.Size(205, 17);
            this.showWelcome_checkBox.TabIndex = 0;
            this.showWelcome_checkBox.Text = "Show this Welcome Screen at startup";
            this.showWelcome_checkBox.UseVisualStyleBackColor = true;
            this.showWelcome_checkBox.CheckedChanged += new System.EventHandler(this.showWelcome_checkBox_CheckedChanged);
            // 
            // liveWebBrowser1
            // 
            this.liveWebBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.liveWebBrowser1.Location = new System.Drawing.Point(128, 0);
            this.liveWebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.liveWebBrowser1.Name = "liveWebBrowser1";
            this.liveWebBrowser1.Size = new System.Drawing.Size(684, 458);
            this.liveWebBrowser1.TabIndex = 1;
            this.liveWebBrowser1.TabStop = false;
            this.liveWebBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.mozPane1);
            this.panel1.Controls.Add(this.liveWebBrowser1);
            this.panel1.Location = new System.Drawing.Point(-2, -2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(816, 462);
            this.panel1.TabIndex = 0;
            // 
            // mozPane1
            // 
            this.mozPane1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.mozPane1.BorderStyle = System.Windows.Forms.ButtonBorderStyle.None;
            this.mozPane1.ImageList = this.welcomeIcons;
            this.mozPane1.Location = new System.Drawing.Point(0, 0);
            this.mozPane1.Name = "mozPane1";
            this.mozPane1.Size = new System.Drawing.Size(128, 458);
            this.mozPane1.TabIndex = 0;
            this.mozPane1.TabStop = false;
            this.mozPane1.ItemSelected += new Pabo.MozBar.MozItemEventHandler(this.mozPane1_ItemSelected);
            // 
            // welcomeIcons
            // 
            this.welcomeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("welcomeIcons.ImageStream")));
            this.welcomeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.welcomeIcons.Images.SetKeyName(0, "kpackage.png");
            this.welcomeIcons.Images.SetKeyName(1, "package_edutainment.png");
            this.welcomeIcons.Images.SetKeyName(2, "ksysv.png");
            this.welcomeIcons.Images.SetKeyName(3, "knode.png");
            this.welcomeIcons.Images.SetKeyName(4, "cache.png");
            this.welcomeIcons.Images.SetKeyName(5, "khelpcenter.png");
            // 
            // close_button
            // 
            this.close_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.close_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.close_button.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.close_button.Image = global::Gardadex.Properties.Resources.edit_delete_32;
            this.close_button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.close_button.Location = new System.Drawing.Point(522, 560);
            this.close_button.Name = "close_button";
            this.close_button.Size = new System.Drawing.Size(90, 44);
            this.close_button.TabIndex = 2;
            this.close_button.Text = "Close";
            this.close_button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.close_button.UseVisualStyleBackColor = true;
            this.close_button.Click += new System.EventHandler(this.close_button_Click);
            // 
            // startAtStartup_checkBox
            // 
            this.startAtStartup_checkBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.startAtStartup_checkBox.AutoSize = true;
            this.startAtStartup_checkBox.Location = new System.Drawing.Point(20, 564);
            this.startAtStartup_checkBox.Name = "startAtStartup_checkBox";
            this.startAtStartup_checkBox.Size = new System.Drawing.Size(253, 17);
            this.startAtStartup_checkBox.TabIndex = 4;
            this.startAtStartup_checkBox.Text = "Start FeedBeast™ when I turn on my computer";
            this.startAtStartup_checkBox.UseVisualStyleBackColor = true;
            this.startAtStartup_checkBox.CheckedChanged += new System.EventHandler(this.startAtStartup_checkBox_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.nextTip_link);
            this.groupBox1.Controls.Add(this.tip_label);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Location = new System.Drawing.Point(8, 462);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(796, 90);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // nextTip_link
            // 
            this.nextTip_link.AutoSize = true;
            this.nextTip_link.Location = new System.Drawing.Point(74, 67);
            this.nextTip_link.Name = "nextTip_link";
            this.nextTip_link.Size = new System.Drawing.Size(93, 13);
            this.nextTip_link.TabIndex = 3;
            this.nextTip_link.TabStop = true;
            this.nextTip_link.Text = "Show another tip.";
            this.nextTip_link.DoubleClick += new System.EventHandler(this.nextTip_link_DoubleClick);
            this.nextTip_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.nextTip_link_LinkClicked);
            // 
            // tip_label
            // 
            this.tip_label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tip_label.Location = new System.Drawing.Point(74, 28);
            this.tip_label.Name = "tip_label";
            this.tip_label.Size = new System.Drawing.Size(716, 39);
            this.tip_label.TabIndex = 2;
            this.tip_label.Text = "Tip content.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(74, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Did you know...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Gardadex.Properties.Resources.dialog_information_64;
            this.pictureBox1.Location = new System.Drawing.Point(8, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label2.Location = new System.Drawing.Point(223, 589);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(293, 11);
            this.label2.TabIndex = 6;
            this.label2.Text = "You can access this window at any time from the Help menu.";
            // 
            // welcome_item
            // 
            this.welcome_item.Images.Focus = -1;
            this.welcome_item.Images.FocusImage = null;
            this.welcome_item.Images.Normal = -1;
            this.welcome_item.Images.NormalImage = null;
            this.welcome_item.Images.Selected = -1;
            this.welcome_item.Images.SelectedImage = null;
            this.welcome_item.Location = new System.Drawing.Point(0, 0);
            this.welcome_item.Name = "welcome_item";
            this.welcome_item.Size = new System.Drawing.Size(40, 73);
            this.welcome_item.TabIndex = 0;
            // 
            // whatIsRss_item
            // 
            this.whatIsRss_item.Images.Focus = -1;
            this.whatIsRss_item.Images.FocusImage = null;
            this.whatIsRss_item.Images.Normal = -1;
            this.whatIsRss_item.Images.NormalImage = null;
            this.whatIsRss_item.Images.Selected = -1;
            this.whatIsRss_item.Images.SelectedImage = null;
            this.whatIsRss_item.Location = new System.Drawing.Point(0, 0);
            this.whatIsRss_item.Name = "whatIsRss_item";
            this.whatIsRss_item.Size = new System.Drawing.Size(40, 73);
            this.whatIsRss_item.TabIndex = 0;
            // 
            // gettingStarted_item
            // 
            this.gettingStarted_item.Images.Focus = -1;
            this.gettingStarted_item.Images.FocusImage = null;
            this.gettingStarted_item.Images.Normal = -1;
            this.gettingStarted_item.Images.NormalImage = null;
            this.gettingStarted_item.Images.Selected = -1;
            this.gettingStarted_item.Images.SelectedImage = null;
            this.gettingStarted_item.Location = new System.Drawing.Point(0, 0);
            this.gettingStarted_item.Name = "gettingStarted_item";
            this.gettingStarted_item.Size = new System.Drawing.Size(40, 73);
            this.gettingStarted_item.TabIndex = 0;
            // 
            // usingFeedBeast_item
            // 
            this.usingFeedBeast_item.Images.Focus = -1;
            this.usingFeedBeast_item.Images.FocusImage = null;
            this.usingFeedBeast_item.Images.Normal = -1;
            this.usingFeedBeast_item.Images.NormalImage = null;
            this.usingFeedBeast_item.Images.Selected = -1;
            this.usingFeedBeast_item.Images.SelectedImage = null;
            this.usingFeedBeast_item.Location = new System.Drawing.Point(0, 0);
            this.usingFeedBeast_item.Name = "usingFeedBeast_item";
            this.usingFeedBeast_item.Size = new System.Drawing.Size(40, 73);
            this.usingFeedBeast_item.TabIndex = 0;
            // 
            // powerTips_item
            // 
            this.powerTips_item.Images.Focus = -1;
            this.powerTips_item.Images.FocusImage = null;
            this.powerTips_item.Images.Normal = -1;
            this.powerTips_item.Images.NormalImage = null;
            this.powerTips_item.Images.Selected = -1;
            this.powerTips_item.Images.SelectedImage = null;
            this.powerTips_item.Location = new System.Drawing.Point(0, 0);
            this.powerTips_item.Name = "powerTips_item";
            this.powerTips_item.Size = new System.Drawing.Size(40, 73);
            this.powerTips_item.TabIndex = 0;
            // 
            // WelcomeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 612);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.startAtStartup_checkBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.showWelcome_checkBox);
            this.Controls.Add(this.close_button);
            this.Controls.Add(this.previous_button);
            this.Controls.Add(this.next_button);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(580, 250);
            this.Name = "WelcomeDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome";
            this.Load += new System.EventHandler(this.WelcomeDialog_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mozPane1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Init must run first so the pane already holds its items when index 0 is selected.
        /// </summary>
        public WelcomeDialog()
        {
            Init();
            mozPane1.SelectItem(0);
        }

        /// <summary>
        /// Selects the starting item by the given string instead of by index.
        /// </summary>
        public WelcomeDialog(String startPage)
        {
            Init();

            mozPane1.SelectItem(startPage);
        }

        private void Init()
        {
            InitializeComponent();

            welcome_item.Text = "Welcome";
            // The Tag is the help file name, appended to the Help folder under GardadexApp.Path
            // when the item is selected.
            welcome_item.Tag = "welcome.html";
            welcome_item.Images.Focus = 0;
            welcome_item.Images.Normal = 0;
            welcome_item.Images.Selected = 0;
            
            whatIsRss_item.Text = "What is RSS?";
            whatIsRss_item.Tag = "what_is_rss.html";
            whatIsRss_item.Images.Focus = 1;
            whatIsRss_item.Images.Normal = 1;
            whatIsRss_item.Images.Selected = 1;

            gettingStarted_item.Text = "Getting Started";
            gettingStarted_item.Tag = "getting_started.html";
            gettingStarted_item.Images.Focus = 2;
            gettingStarted_item.Images.Normal = 2;
            gettingStarted_item.Images.Selected = 2;

            usingFeedBeast_item.Text = "Using FeedBeast™";
            usingFeedBeast_item.Tag = "using_feedbeast.html";
            usingFeedBeast_item.Images.Focus = 3;
            usingFeedBeast_item.Images.Normal = 3;
            usingFeedBeast_item.Images.Selected = 3;

            powerTips_item.Text = "Power Tips";
            powerTips_item.Tag = "power_tips.html";
            powerTips_item.Images.Focus = 4;
            powerTips_item.Images.Normal = 4;
            powerTips_item.Images.Selected = 4;

            helpAndSupport_item.Text = "Help and Support";
            helpAndSupport_item.Tag = "help_and_support.html";
            helpAndSupport_item.Images.Focus = 5;
            helpAndSupport_item.Images.Normal = 5;
            helpAndSupport_item.Images.Selected = 5;

            mozPane1.Items.AddRange(new Pabo.MozBar.MozItem[] {
                welcome_item,
                whatIsRss_item,
                gettingStarted_item,
                usingFeedBeast_item,
                powerTips_item,
                helpAndSupport_item});

            // A tip is shown as soon as the dialog is constructed.
            ShowAnotherTip();
        }

        /// <summary>
        /// Reparses the tips resource on each call, picks a random tip/tip node and redraws while
        /// the pick equals lastTip, so the same tip never shows twice in a row; with five tips and
        /// lastTip 2, a draw of 2 is repeated until 0, 1, 3 or 4 comes up.
        /// </summary>
        private void ShowAnotherTip()
        {
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.LoadXml(Gardadex.Properties.Resources.TipsOfTheDay);

            System.Xml.XmlNodeList xnl = xDoc.SelectNodes("tips/tip");

            Random r = new Random();

            int i;

            do
            {
                i = r.Next(0, xnl.Count);
            }
            while (i == lastTip);

            tip_label.Text = xnl[i].InnerText;
            lastTip = i;
        }

        /// <summary>
        /// Returns this so the caller can chain a call such as ShowDialog onto the selection.
        /// </summary>
        public WelcomeDialog SelectPage(String page)
        {
            mozPane1.SelectItem(page);

            return this;
        }

        /// <summary>
        /// Setting Checked may raise CheckedChanged, which only writes back the value just read.
        /// </summary>
        private void WelcomeDialog_Load(object sender, EventArgs e)
        {
            showWelcome_checkBox.Checked = Gardadex.Properties.Settings.Default.ShowWelcomeScreen;
            startAtStartup_checkBox.Checked = Gardadex.Properties.Settings.Default.RunAtStartup;
        }

        private void mozPane1_ItemSelected(object sender, Pabo.MozBar.MozItemEventArgs e)
        {
            // Stores the index of the chosen item so Next/Previous step from wherever the user
            // clicked.
            currentPage = mozPane1.GetIndex(e.MozItem);

            // For example, the Power Tips item loads GardadexApp.Path + "\Help\power_tips.html".
            liveWebBrowser1.Navigate(GardadexApp.Path + "\\Help\\" + e.MozItem.Tag);

            UpdateButtons();
        }

        int currentPage;

        /// <summary>
        /// Stays inside the item range only because UpdateButtons disables Next on the last index.
        /// </summary>
        private void next_button_Click(object sender, EventArgs e)
        {
            mozPane1.SelectItem(currentPage = currentPage + 1);
            UpdateButtons();
        }

        private void previous_button_Click(object sender, EventArgs e)
        {
            mozPane1.SelectItem(currentPage = currentPage - 1);
            UpdateButtons();
        }

        /// <summary>
        /// With six items, currentPage 0 disables Previous and currentPage 5 disables Next; any
        /// index in between enables both.
        /// </summary>
        private void UpdateButtons()
        {
            previous_button.Enabled = true;
            next_button.Enabled = true;

            if (currentPage == 0)
            {
                previous_button.Enabled = false;
            }

            if (currentPage == mozPane1.Items.Count - 1)
            {
                next_button.Enabled = false;
            }
        }

        private void showWelcome_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only the in-memory setting changes here.
            Gardadex.Properties.Settings.Default.ShowWelcomeScreen = showWelcome_checkBox.Checked;
        }

        private void close_button_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so a modal ShowDialog call returns Cancel.
            Close();
        }

        private void startAtStartup_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            Gardadex.Properties.Settings.Default.RunAtStartup = startAtStartup_checkBox.Checked;
        }

        private void nextTip_link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowAnotherTip();
        }

        /// <summary>
        /// A double click on the link also moves to a new tip through the same method.
        /// </summary>
        private void nextTip_link_DoubleClick(object sender, EventArgs e)
        {
            ShowAnotherTip();
        }
    }
}
