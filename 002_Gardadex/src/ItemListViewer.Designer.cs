using System;
using System.Drawing;
using System.Windows.Forms;
using Gardadex.Properties;
using XPTable.Editors;
using XPTable.Events;

namespace Gardadex
{
    partial class ItemListViewer
    {
        private System.ComponentModel.IContainer components;
        private ToolStripContainer toolStripContainer1;
        private ListViewer item_listView;
        private ToolStrip search_toolStrip;
        private ToolStripLabel search_label;
        private ToolStripSpringTextBox search_textBox;
        private ToolStripButton closeSearch_button;
        internal StatusStrip item_statusStrip;
        internal ToolStripStatusLabel update_icon;
        private ToolStripStatusLabel item_statusLabel;
        private ToolStripButton showFeeds_button;
        private ToolStripButton flag_button;
        private ToolStripButton trash_button;
        private ToolStripButton showTabs_button;
        private ContextMenuStrip item_contextMenu;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer1 = new ToolStripContainer();
            this.item_listView = new ListViewer();
            this.search_toolStrip = new ToolStrip();
            this.search_label = new ToolStripLabel();
            this.search_textBox = new ToolStripSpringTextBox();
            this.closeSearch_button = new ToolStripButton();
            this.item_statusStrip = new StatusStrip();
            this.update_icon = new ToolStripStatusLabel();
            this.item_statusLabel = new ToolStripStatusLabel();
            this.showFeeds_button = new ToolStripButton();
            this.flag_button = new ToolStripButton();
            this.trash_button = new ToolStripButton();
            this.showTabs_button = new ToolStripButton();
            this.item_contextMenu = new ContextMenuStrip(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.item_listView)).BeginInit();
            this.search_toolStrip.SuspendLayout();
            this.item_statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.item_statusStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.item_listView);
            this.toolStripContainer1.ContentPanel.Size = new Size(600, 328);
            this.toolStripContainer1.Dock = DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new Size(600, 375);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.search_toolStrip);
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // item_listView
            // 
            this.item_listView.AllowSelectAll = true;
            this.item_listView.AlternatingRowColor = Color.FromArgb(240, 240, 236);
            this.item_listView.Dock = DockStyle.Fill;
            this.item_listView.EditStartAction = EditStartAction.None;
            this.item_listView.FullRowSelect = true;
            this.item_listView.HeaderFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.item_listView.HoverTime = 400;
            this.item_listView.Location = new Point(0, 0);
            this.item_listView.Mapper = null;
            this.item_listView.Name = "item_listView";
            this.item_listView.NoItemsText = "No articles.";
            this.item_listView.SelectionBackColor = Color.FromArgb(131, 144, 179);
            this.item_listView.ShowFocusRectangle = false;
            this.item_listView.Size = new Size(600, 328);
            this.item_listView.SortedColumnBackColor = Color.Transparent;
            this.item_listView.TabIndex = 1;
            this.item_listView.ToolTipDelay = 400;
            this.item_listView.UnfocusedSelectionBackColor = Color.FromArgb(184, 191, 211);
            this.item_listView.UseNewToolTips = true;
            this.item_listView.CellMouseDown += new CellMouseEventHandler(this.item_listView_CellMouseDown);
            this.item_listView.SelectionChanged += new SelectionEventHandler(this.item_listView_SelectionChanged);
            // 
            // search_toolStrip
            // 
            this.search_toolStrip.Dock = DockStyle.None;
            this.search_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.search_toolStrip.Items.AddRange(new ToolStripItem[] {
                this.search_label,
                this.search_textBox,
                this.closeSearch_button});
            this.search_toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.search_toolStrip.Location = new Point(0, 0);
            this.search_toolStrip.Name = "search_toolStrip";
            this.search_toolStrip.Size = new Size(600, 25);
            this.search_toolStrip.Stretch = true;
            this.search_toolStrip.TabIndex = 0;
            this.search_toolStrip.Visible = false;
            // 
            // search_label
            // 
            this.search_label.Image = Resources.system_search;
            this.search_label.Name = "search_label";
            this.search_label.Text = "Search:";
            // 
            // search_textBox
            // 
            this.search_textBox.Name = "search_textBox";
            this.search_textBox.TextChanged += new EventHandler(this.search_textBox_TextChanged);
            // 
            // closeSearch_button
            // 
            this.closeSearch_button.Alignment = ToolStripItemAlignment.Right;
            this.closeSearch_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.closeSearch_button.Image = Resources.x_small;
            this.closeSearch_button.Name = "closeSearch_button";
            this.closeSearch_button.Text = "Close Search Bar";
            this.closeSearch_button.Click += new EventHandler(this.closeSearch_button_Click);
            // 
            // item_statusStrip
            // 
            this.item_statusStrip.Dock = DockStyle.None;
            this.item_statusStrip.Items.AddRange(new ToolStripItem[] {
                this.update_icon,
                this.showFeeds_button,
                this.item_statusLabel,
                this.flag_button,
                this.trash_button,
                this.showTabs_button});
            this.item_statusStrip.Location = new Point(0, 0);
            this.item_statusStrip.Name = "item_statusStrip";
            this.item_statusStrip.RenderMode = ToolStripRenderMode.Professional;
            this.item_statusStrip.ShowItemToolTips = true;
            this.item_statusStrip.Size = new Size(600, 22);
            this.item_statusStrip.SizingGrip = false;
            this.item_statusStrip.TabIndex = 0;
            // 
            // update_icon
            // 
            this.update_icon.Name = "update_icon";
            this.update_icon.Size = new Size(16, 17);
            this.update_icon.Visible = false;
            // 
            // item_statusLabel
            // 
            this.item_statusLabel.Name = "item_statusLabel";
            this.item_statusLabel.Spring = true;
            this.item_statusLabel.Text = "Articles";
            this.item_statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // showFeeds_button
            // 
            this.showFeeds_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.showFeeds_button.Image = Resources.feed_icon;
            this.showFeeds_button.Name = "showFeeds_button";
            this.showFeeds_button.Text = "Show Feeds";
            this.showFeeds_button.Visible = false;
            this.showFeeds_button.Click += new EventHandler(this.showFeeds_button_Click);
            // 
            // flag_button
            // 
            this.flag_button.CheckOnClick = true;
            this.flag_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.flag_button.Image = Resources.flag;
            this.flag_button.Name = "flag_button";
            this.flag_button.Text = "Show Only Flagged Articles";
            this.flag_button.Click += new EventHandler(this.flag_button_Click);
            // 
            // trash_button
            // 
            this.trash_button.CheckOnClick = true;
            this.trash_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.trash_button.Image = Resources.user_trash;
            this.trash_button.Name = "trash_button";
            this.trash_button.Text = "Show Deleted Articles";
            this.trash_button.Click += new EventHandler(this.trash_button_Click);
            // 
            // showTabs_button
            // 
            this.showTabs_button.Name = "showTabs_button";
            this.showTabs_button.Text = "Show Tabs";
            this.showTabs_button.Click += new EventHandler(this.showTabs_button_Click);
            // 
            // item_contextMenu
            // 
            this.item_contextMenu.Name = "item_contextMenu";
            // 
            // ItemListViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ItemListViewer";
            this.Size = new Size(600, 375);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.item_listView)).EndInit();
            this.search_toolStrip.ResumeLayout(false);
            this.search_toolStrip.PerformLayout();
            this.item_statusStrip.ResumeLayout(false);
            this.item_statusStrip.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
