using System;
using System.Collections.Generic;

namespace Gardadex
{
    partial class GeneralOptionsPane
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.showDiscoveryBar_checkBox = new System.Windows.Forms.CheckBox();
            this.showListViewToolTips_checkBox = new System.Windows.Forms.CheckBox();
            this.showPopups_checkBox = new System.Windows.Forms.CheckBox();
            this.showItemCount_checkBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.behavior_groupBox = new System.Windows.Forms.GroupBox();
            this.deleteDuplicates_checkBox = new System.Windows.Forms.CheckBox();
            this.warnCleanFeeds_checkBox = new System.Windows.Forms.CheckBox();
            this.closeToTray_checkBox = new System.Windows.Forms.CheckBox();
            this.startAtStartup_checkBox = new System.Windows.Forms.CheckBox();
            this.startUpInTray_checkBox = new System.Windows.Forms.CheckBox();
            this.showSplashScreen_checkBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.columns_upDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.openTabsInBackground_checkBox = new System.Windows.Forms.CheckBox();
            this.articleCurrentTab_radioButton = new System.Windows.Forms.RadioButton();
            this.articleMaximize_checkBox = new System.Windows.Forms.CheckBox();
            this.articleNewTab_radioButton = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.feedHomePage_radioButton = new System.Windows.Forms.RadioButton();
            this.feedSummary_radioButton = new System.Windows.Forms.RadioButton();
            this.feedNothing_radioButton = new System.Windows.Forms.RadioButton();
            this.feedMaximize_checkBox = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.menuItems_numeric = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.startup_comboBox = new System.Windows.Forms.ComboBox();
            this.restoreTabs_checkBox = new System.Windows.Forms.CheckBox();
            this.currentPage_button = new System.Windows.Forms.Button();
            this.customPageUrl_textBox = new System.Windows.Forms.TextBox();
            this.watchwords_button = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.behavior_groupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columns_upDown)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menuItems_numeric)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.showDiscoveryBar_checkBox);
            this.groupBox1.Controls.Add(this.showListViewToolTips_checkBox);
            this.groupBox1.Controls.Add(this.showPopups_checkBox);
            this.groupBox1.Controls.Add(this.showItemCount_checkBox);
            this.groupBox1.Location = new System.Drawing.Point(229, 79);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(262, 101);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Appearance";
            // 
            // showDiscoveryBar_checkBox
            // 
            this.showDiscoveryBar_checkBox.AutoSize = true;
            this.showDiscoveryBar_checkBox.Location = new System.Drawing.Point(10, 57);
            this.showDiscoveryBar_checkBox.Name = "showDiscoveryBar_checkBox";
            this.showDiscoveryBar_checkBox.Size = new System.Drawing.Size(250, 17);
            this.showDiscoveryBar_checkBox.TabIndex = 2;
            this.showDiscoveryBar_checkBox.Text = "Show alert bar when a page has multiple feeds";
            this.showDiscoveryBar_checkBox.UseVisualStyleBackColor = true;
            // 
            // showListViewToolTips_checkBox
            // 
            this.showListViewToolTips_checkBox.AutoSize = true;
            this.showListViewToolTips_checkBox.Location = new System.Drawing.Point(10, 76);
            this.showListViewToolTips_checkBox.Name = "showListViewToolTips_checkBox";
            this.showListViewToolTips_checkBox.Size = new System.Drawing.Size(134, 17);
            this.showListViewToolTips_checkBox.TabIndex = 3;
            this.showListViewToolTips_checkBox.Text = "Show list view tool tips";
            this.showListViewToolTips_checkBox.UseVisualStyleBackColor = true;
            // 
            // showPopups_checkBox
            // 
            this.showPopups_checkBox.AutoSize = true;
            this.showPopups_checkBox.Location = new System.Drawing.Point(10, 19);
            this.showPopups_checkBox.Name = "showPopups_checkBox";
            this.showPopups_checkBox.Size = new System.Drawing.Size(229, 17);
            this.showPopups_checkBox.TabIndex = 0;
            this.showPopups_checkBox.Text = "Show popup window as new articles arrive";
            this.showPopups_checkBox.UseVisualStyleBackColor = true;
            // 
            // showItemCount_checkBox
            // 
            this.showItemCount_checkBox.AutoSize = true;
            this.showItemCount_checkBox.Location = new System.Drawing.Point(10, 38);
            this.showItemCount_checkBox.Name = "showItemCount_checkBox";
            this.showItemCount_checkBox.Size = new System.Drawing.Size(240, 17);
            this.showItemCount_checkBox.TabIndex = 1;
            this.showItemCount_checkBox.Text = "Display new/unread article count in feed title";
            this.showItemCount_checkBox.UseVisualStyleBackColor = true;
            // 
            // behavior_groupBox
            // 
            this.behavior_groupBox.Controls.Add(this.deleteDuplicates_checkBox);
            this.behavior_groupBox.Controls.Add(this.warnCleanFeeds_checkBox);
            this.behavior_groupBox.Controls.Add(this.closeToTray_checkBox);
            this.behavior_groupBox.Controls.Add(this.startAtStartup_checkBox);
            this.behavior_groupBox.Location = new System.Drawing.Point(0, 79);
            this.behavior_groupBox.Name = "behavior_groupBox";
            this.behavior_groupBox.Size = new System.Drawing.Size(223, 101);
            this.behavior_groupBox.TabIndex = 1;
            this.behavior_groupBox.TabStop = false;
            this.behavior_groupBox.Text = "Behavior";
            // 
            // deleteDuplicates_checkBox
            // 
            this.deleteDuplicates_checkBox.AutoSize = true;
            this.deleteDuplicates_checkBox.Location = new System.Drawing.Point(10, 76);
            this.deleteDuplicates_checkBox.Name = "deleteDuplicates_checkBox";
            this.deleteDuplicates_checkBox.Size = new System.Drawing.Size(206, 17);
            this.deleteDuplicates_checkBox.TabIndex = 3;
            this.deleteDuplicates_checkBox.Text = "Automatically delete duplicate articles";
            this.deleteDuplicates_checkBox.UseVisualStyleBackColor = true;
            // 
            // warnCleanFeeds_checkBox
            // 
            this.warnCleanFeeds_checkBox.AutoSize = true;
            this.warnCleanFeeds_checkBox.Location = new System.Drawing.Point(10, 57);
            this.warnCleanFeeds_checkBox.Name = "warnCleanFeeds_checkBox";
            this.warnCleanFeeds_checkBox.Size = new System.Drawing.Size(175, 17);
            this.warnCleanFeeds_checkBox.TabIndex = 2;
            this.warnCleanFeeds_checkBox.Text = "Warn before cleaning feeds list";
            this.warnCleanFeeds_checkBox.UseVisualStyleBackColor = true;
            // 
            // closeToTray_checkBox
            // 
            this.closeToTray_checkBox.AutoSize = true;
            this.closeToTray_checkBox.Location = new System.Drawing.Point(10, 38);
            this.closeToTray_checkBox.Name = "closeToTray_checkBox";
            this.closeToTray_checkBox.Size = new System.Drawing.Size(180, 17);
            this.closeToTray_checkBox.TabIndex = 1;
            this.closeToTray_checkBox.Text = "Minimize to system tray on close";
            this.closeToTray_checkBox.UseVisualStyleBackColor = true;
            // 
            // startAtStartup_checkBox
            // 
            this.startAtStartup_checkBox.AutoSize = true;
            this.startAtStartup_checkBox.Location = new System.Drawing.Point(10, 19);
            this.startAtStartup_checkBox.Name = "startAtStartup_checkBox";
            this.startAtStartup_checkBox.Size = new System.Drawing.Size(202, 17);
            this.startAtStartup_checkBox.TabIndex = 0;
            this.startAtStartup_checkBox.Text = "Start FeedBeast™ at system startup";
            this.startAtStartup_checkBox.UseVisualStyleBackColor = true;
            // 
            // startUpInTray_checkBox
            // 
            this.startUpInTray_checkBox.AutoSize = true;
            this.startUpInTray_checkBox.Location = new System.Drawing.Point(274, 19);
            this.startUpInTray_checkBox.Name = "startUpInTray_checkBox";
            this.startUpInTray_checkBox.Size = new System.Drawing.Size(99, 17);
            this.startUpInTray_checkBox.TabIndex = 2;
            this.startUpInTray_checkBox.Text = "Start up in tray";
            this.startUpInTray_checkBox.UseVisualStyleBackColor = true;
            // 
            // showSplashScreen_checkBox
            // 
            this.showSplashScreen_checkBox.AutoSize = true;
            this.showSplashScreen_checkBox.Location = new System.Drawing.Point(10, 19);
            this.showSplashScreen_checkBox.Name = "showSplashScreen_checkBox";
            this.showSplashScreen_checkBox.Size = new System.Drawing.Size(120, 17);
            this.showSplashScreen_checkBox.TabIndex = 0;
            this.showSplashScreen_checkBox.Text = "Show splash screen";
            this.showSplashScreen_checkBox.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.columns_upDown);
            this.groupBox2.Location = new System.Drawing.Point(0, 297);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(223, 48);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Corkboard View";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Number of columns:";
            // 
            // columns_upDown
            // 
            this.columns_upDown.Location = new System.Drawing.Point(116, 18);
            this.columns_upDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.columns_upDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.columns_upDown.Name = "columns_upDown";
            this.columns_upDown.Size = new System.Drawing.Size(40, 21);
            this.columns_upDown.TabIndex = 1;
            this.columns_upDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.openTabsInBackground_checkBox);
            this.groupBox4.Controls.Add(this.articleCurrentTab_radioButton);
            this.groupBox4.Controls.Add(this.articleMaximize_checkBox);
            this.groupBox4.Controls.Add(this.articleNewTab_radioButton);
            this.groupBox4.Location = new System.Drawing.Point(229, 186);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(262, 105);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "When I select an article:";
            // 
            // openTabsInBackground_checkBox
            // 
            this.openTabsInBackground_checkBox.AutoSize = true;
            this.openTabsInBackground_checkBox.Location = new System.Drawing.Point(10, 80);
            this.openTabsInBackground_checkBox.Name = "openTabsInBackground_checkBox";
            this.openTabsInBackground_checkBox.Size = new System.Drawing.Size(188, 17);
            this.openTabsInBackground_checkBox.TabIndex = 3;
            this.openTabsInBackground_checkBox.Text = "Open new tabs in the background";
            this.openTabsInBackground_checkBox.UseVisualStyleBackColor = true;
            // 
            // articleCurrentTab_radioButton
            // 
            this.articleCurrentTab_radioButton.AutoSize = true;
            this.articleCurrentTab_radioButton.Location = new System.Drawing.Point(10, 19);
            this.articleCurrentTab_radioButton.Name = "articleCurrentTab_radioButton";
            this.articleCurrentTab_radioButton.Size = new System.Drawing.Size(138, 17);
            this.articleCurrentTab_radioButton.TabIndex = 0;
            this.articleCurrentTab_radioButton.TabStop = true;
            this.articleCurrentTab_radioButton.Text = "Open in the current tab";
            this.articleCurrentTab_radioButton.UseVisualStyleBackColor = true;
            // 
            // articleMaximize_checkBox
            // 
            this.articleMaximize_checkBox.AutoSize = true;
            this.articleMaximize_checkBox.Location = new System.Drawing.Point(10, 61);
            this.articleMaximize_checkBox.Name = "articleMaximize_checkBox";
            this.articleMaximize_checkBox.Size = new System.Drawing.Size(146, 17);
            this.articleMaximize_checkBox.TabIndex = 2;
            this.articleMaximize_checkBox.Text = "Maximize the article’s tab";
            this.articleMaximize_checkBox.UseVisualStyleBackColor = true;
            // 
            // articleNewTab_radioButton
            // 
            this.articleNewTab_radioButton.AutoSize = true;
            this.articleNewTab_radioButton.Location = new System.Drawing.Point(10, 38);
            this.articleNewTab_radioButton.Name = "articleNewTab_radioButton";
            this.articleNewTab_radioButton.Size = new System.Drawing.Size(113, 17);
            this.articleNewTab_radioButton.TabIndex = 1;
            this.articleNewTab_radioButton.TabStop = true;
            this.articleNewTab_radioButton.Text = "Open in a new tab";
            this.articleNewTab_radioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.feedHomePage_radioButton);
            this.groupBox3.Controls.Add(this.feedSummary_radioButton);
            this.groupBox3.Controls.Add(this.feedNothing_radioButton);
            this.groupBox3.Controls.Add(this.feedMaximize_checkBox);
            this.groupBox3.Location = new System.Drawing.Point(0, 186);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(223, 105);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "When I select a feed:";
            // 
            // feedHomePage_radioButton
            // 
            this.feedHomePage_radioButton.AutoSize = true;
            this.feedHomePage_radioButton.Location = new System.Drawing.Point(10, 19);
            this.feedHomePage_radioButton.Name = "feedHomePage_radioButton";
            this.feedHomePage_radioButton.Size = new System.Drawing.Size(158, 17);
            this.feedHomePage_radioButton.TabIndex = 0;
            this.feedHomePage_radioButton.TabStop = true;
            this.feedHomePage_radioButton.Text = "Open the feed’s home page";
            this.feedHomePage_radioButton.UseVisualStyleBackColor = true;
            // 
            // feedSummary_radioButton
            // 
            this.feedSummary_radioButton.AutoSize = true;
            this.feedSummary_radioButton.Location = new System.Drawing.Point(10, 38);
            this.feedSummary_radioButton.Name = "feedSummary_radioButton";
            this.feedSummary_radioButton.Size = new System.Drawing.Size(163, 17);
            this.feedSummary_radioButton.TabIndex = 1;
            this.feedSummary_radioButton.TabStop = true;
            this.feedSummary_radioButton.Text = "Show a summary of the feed";
            this.feedSummary_radioButton.UseVisualStyleBackColor = true;
            // 
            // feedNothing_radioButton
            // 
            this.feedNothing_radioButton.AutoSize = true;
            this.feedNothing_radioButton.Location = new System.Drawing.Point(10, 57);
            this.feedNothing_radioButton.Name = "feedNothing_radioButton";
            this.feedNothing_radioButton.Size = new System.Drawing.Size(77, 17);
            this.feedNothing_radioButton.TabIndex = 2;
            this.feedNothing_radioButton.TabStop = true;
            this.feedNothing_radioButton.Text = "Do nothing";
            this.feedNothing_radioButton.UseVisualStyleBackColor = true;
            // 
            // feedMaximize_checkBox
            // 
            this.feedMaximize_checkBox.AutoSize = true;
            this.feedMaximize_checkBox.Location = new System.Drawing.Point(10, 80);
            this.feedMaximize_checkBox.Name = "feedMaximize_checkBox";
            this.feedMaximize_checkBox.Size = new System.Drawing.Size(139, 17);
            this.feedMaximize_checkBox.TabIndex = 3;
            this.feedMaximize_checkBox.Text = "Maximize the feed’s tab";
            this.feedMaximize_checkBox.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.menuItems_numeric);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Location = new System.Drawing.Point(229, 297);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(262, 48);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Menu Interface";
            // 
            // menuItems_numeric
            // 
            this.menuItems_numeric.Location = new System.Drawing.Point(147, 18);
            this.menuItems_numeric.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.menuItems_numeric.Name = "menuItems_numeric";
            this.menuItems_numeric.Size = new System.Drawing.Size(60, 21);
            this.menuItems_numeric.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Number of items per feed:";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.startUpInTray_checkBox);
            this.groupBox6.Controls.Add(this.startup_comboBox);
            this.groupBox6.Controls.Add(this.restoreTabs_checkBox);
            this.groupBox6.Controls.Add(this.currentPage_button);
            this.groupBox6.Controls.Add(this.showSplashScreen_checkBox);
            this.groupBox6.Controls.Add(this.customPageUrl_textBox);
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(491, 73);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Startup";
            // 
            // startup_comboBox
            // 
            this.startup_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.startup_comboBox.FormattingEnabled = true;
            this.startup_comboBox.Items.AddRange(new object[] {
            "Load FeedBeast™ Online",
            "Load FeedBeast™ Forums",
            "Load YouTube Video Feed",
            "Load custom start page",
            "Do nothing"});
            this.startup_comboBox.Location = new System.Drawing.Point(10, 42);
            this.startup_comboBox.Name = "startup_comboBox";
            this.startup_comboBox.Size = new System.Drawing.Size(150, 21);
            this.startup_comboBox.TabIndex = 3;
            this.startup_comboBox.SelectedIndexChanged += new System.EventHandler(this.startup_comboBox_SelectedIndexChanged);
            // 
            // restoreTabs_checkBox
            // 
            this.restoreTabs_checkBox.AutoSize = true;
            this.restoreTabs_checkBox.Location = new System.Drawing.Point(136, 19);
            this.restoreTabs_checkBox.Name = "restoreTabs_checkBox";
            this.restoreTabs_checkBox.Size = new System.Drawing.Size(132, 17);
            this.restoreTabs_checkBox.TabIndex = 1;
            this.restoreTabs_checkBox.Text = "Restore previous tabs";
            this.restoreTabs_checkBox.UseVisualStyleBackColor = true;
            // 
            // currentPage_button
            // 
            this.currentPage_button.Location = new System.Drawing.Point(392, 40);
            this.currentPage_button.Name = "currentPage_button";
            this.currentPage_button.Size = new System.Drawing.Size(90, 23);
            this.currentPage_button.TabIndex = 5;
            this.currentPage_button.Text = "Current Page";
            this.currentPage_button.UseVisualStyleBackColor = true;
            this.currentPage_button.Click += new System.EventHandler(this.currentPage_button_Click);
            // 
            // customPageUrl_textBox
            // 
            this.customPageUrl_textBox.Location = new System.Drawing.Point(166, 42);
            this.customPageUrl_textBox.Name = "customPageUrl_textBox";
            this.customPageUrl_textBox.Size = new System.Drawing.Size(220, 21);
            this.customPageUrl_textBox.TabIndex = 4;
            // 
            // watchwords_button
            // 
            this.watchwords_button.Location = new System.Drawing.Point(0, 351);
            this.watchwords_button.Name = "watchwords_button";
            this.watchwords_button.Size = new System.Drawing.Size(90, 23);
            this.watchwords_button.TabIndex = 7;
            this.watchwords_button.Text = "Watchwords...";
            this.watchwords_button.UseVisualStyleBackColor = true;
            this.watchwords_button.Click += new System.EventHandler(this.watchwords_button_Click);
            // 
            // GeneralOptionsPane
            // 
            this.Controls.Add(this.watchwords_button);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.behavior_groupBox);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Image = Gardadex.Properties.Resources.applications_system_48;
            this.Name = "GeneralOptionsPane";
            this.Size = new System.Drawing.Size(491, 374);
            this.SupportDefaults = true;
            this.Title = "General Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.behavior_groupBox.ResumeLayout(false);
            this.behavior_groupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columns_upDown)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menuItems_numeric)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox showItemCount_checkBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox behavior_groupBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox showListViewToolTips_checkBox;
        private System.Windows.Forms.CheckBox showSplashScreen_checkBox;
        private System.Windows.Forms.CheckBox startAtStartup_checkBox;
        private System.Windows.Forms.CheckBox closeToTray_checkBox;
        private System.Windows.Forms.CheckBox showPopups_checkBox;
        private System.Windows.Forms.CheckBox warnCleanFeeds_checkBox;
        private System.Windows.Forms.CheckBox showDiscoveryBar_checkBox;
        private System.Windows.Forms.CheckBox articleMaximize_checkBox;
        private System.Windows.Forms.RadioButton feedSummary_radioButton;
        private System.Windows.Forms.RadioButton feedHomePage_radioButton;
        private System.Windows.Forms.CheckBox feedMaximize_checkBox;
        private System.Windows.Forms.RadioButton feedNothing_radioButton;
        private System.Windows.Forms.RadioButton articleNewTab_radioButton;
        private System.Windows.Forms.RadioButton articleCurrentTab_radioButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown columns_upDown;
        private System.Windows.Forms.CheckBox startUpInTray_checkBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown menuItems_numeric;
        private System.Windows.Forms.CheckBox deleteDuplicates_checkBox;
        private System.Windows.Forms.CheckBox openTabsInBackground_checkBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox restoreTabs_checkBox;
        private System.Windows.Forms.Button currentPage_button;
        private System.Windows.Forms.TextBox customPageUrl_textBox;
        private System.Windows.Forms.ComboBox startup_comboBox;
        private System.Windows.Forms.Button watchwords_button;
    }
}
