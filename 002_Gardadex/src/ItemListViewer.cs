using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Gardadex.Properties;
using LapDog.LiveObjects;
using XPTable.Events;

namespace Gardadex
{
    /// <summary>
    /// The article list of the selected feed, with a search bar and a status strip.
    /// </summary>
    public partial class ItemListViewer : UserControl
    {
        public enum FlagFilterOptions
        {
            AllItems,
            UnreadFlagged,
            AllFlagged
        }

        private GardadexFeed targetFeed;
        public GardadexFeed TargetFeed
        {
            get { return targetFeed; }
            set
            {
                targetFeed = value;
                IsUpdating = value != null && value.IsUpdating;
                BeginFilter();
                search_textBox.Text = value == null ? "" : value.Search;
                EndFilter();
            }
        }

        private bool trashMode;
        /// <summary>
        /// Lists only the deleted articles.
        /// </summary>
        public bool TrashMode
        {
            get { return trashMode; }
            set { trashMode = trash_button.Checked = value; FilterItems(); }
        }

        private bool filterAll;
        /// <summary>
        /// Lists only flagged articles, narrowed further by FlagFilter.
        /// </summary>
        public bool FilterAll
        {
            get { return filterAll; }
            set { filterAll = flag_button.Checked = value; FilterItems(); }
        }

        private FlagFilterOptions flagFilter;
        public FlagFilterOptions FlagFilter
        {
            get { return flagFilter; }
            set { flagFilter = value; FilterItems(); }
        }

        private bool isUpdating;
        public bool IsUpdating
        {
            get { return isUpdating; }
            set { isUpdating = update_icon.Visible = value; }
        }

        private readonly Live<bool> showSearchBar = new Live<bool>(false);
        public Live<bool> ShowSearchBar { get { return showSearchBar; } }

        private readonly LiveList<GardadexItem> selectedItems = new LiveList<GardadexItem>();
        public LiveList<GardadexItem> SelectedItems { get { return selectedItems; } }

        public ListViewer ListViewer { get { return item_listView; } }
        public ToolStripButton ShowTabsButton { get { return showTabs_button; } }

        /// <summary>
        /// Nesting depth of BeginFilter/EndFilter calls. Filtering runs only at 0.
        /// </summary>
        private int filterLevel;

        public ItemListViewer()
        {
            InitializeComponent();
            item_listView.Mapper = new ItemListMapper();
            item_listView.Copy += delegate { if (selectedItems.Count > 0) Clipboard.SetText(selectedItems[0].Link); };
            item_listView.Delete += delegate { foreach (GardadexItem item in selectedItems.ToArray()) item.Deleted = !trashMode; };
            item_listView.Find += delegate { showSearchBar.State = true; };
            showSearchBar.SignalUpdate += delegate
            {
                search_toolStrip.Visible = showSearchBar.State;
                toolStripContainer1.TopToolStripPanelVisible = showSearchBar.State;
                if (showSearchBar.State) search_textBox.Focus();
                FilterItems();
            };
        }

        public void BeginFilter()
        {
            filterLevel++;
        }

        public void EndFilter()
        {
            if (--filterLevel == 0) FilterItems();
        }

        /// <summary>
        /// Rebuilds the list from the target feed's items, keeping the first selected article.
        /// </summary>
        public void FilterItems()
        {
            if (filterLevel > 0) return;
            GardadexItem selected = selectedItems.Count > 0 && selectedItems[0].ParentFeed == targetFeed ? selectedItems[0] : null;
            item_listView.BeginUpdate();
            item_listView.Items.Clear();
            if (targetFeed != null) item_listView.Items.AddRange(targetFeed.GetAllItems().FindAll(Matches));
            item_listView.SortItems();
            if (selected != null && item_listView.LookupRow(selected.Id) != null) item_listView.SelectIdentifier(selected.Id);
            item_listView.EndUpdate();
            UpdateStatusBar();
        }

        private bool Matches(GardadexItem item)
        {
            string text = showSearchBar.State ? search_textBox.Text : "";
            return item.Deleted == trashMode
                && (!filterAll || item.Flagged && (flagFilter != FlagFilterOptions.UnreadFlagged || !item.IsRead))
                && (item.Title + " " + item.Description).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Follows changes to the target feed's items table: new rows and rows that no longer fit
        /// the filter rebuild the list, other changes redraw their rows.
        /// </summary>
        public void ItemsTable_TableChanged(DataTable sender, DataTable.TableChangedEventArgs e)
        {
            if (targetFeed == null || sender != targetFeed.ItemsTable) return;
            bool refilter = e.AddedRows.Length > 0;
            foreach (DataRow row in e.ModifiedRows)
            {
                GardadexItem item = row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached ? null : targetFeed.GetItem((int)row["id"]);
                if (item != null && Matches(item) == (item_listView.LookupRow(item.Id) != null)) item_listView.UpdateIdentifier(item.Id);
                else refilter = true;
            }
            if (refilter) FilterItems();
            else UpdateStatusBar();
        }

        public void SelectItem(GardadexItem item)
        {
            item_listView.SelectIdentifier(item.Id);
            item_listView.ShowSelection();
        }

        public void OpenItem(GardadexItem item)
        {
            GardadexApp.MainWindow.NavigateItem(item);
            item.IsRead = true;
        }

        public void UpdateStatusBar()
        {
            int unread = 0;
            foreach (GardadexItem item in item_listView.Items)
            {
                if (item != null && !item.IsRead) unread++;
            }
            item_statusLabel.Text = item_listView.Items.Count + (trashMode ? " deleted" : "") + " article" + (item_listView.Items.Count != 1 ? "s" : "")
                + (unread > 0 ? " (" + unread + " unread)" : "")
                + (selectedItems.Count > 1 ? ", " + selectedItems.Count + " selected" : "");
        }

        public void UpdateShowFeedsButton()
        {
            showFeeds_button.Visible = !GardadexApp.MainWindow.ShowFeedPane.State;
        }

        /// <summary>
        /// The search text is kept per feed.
        /// </summary>
        public void SaveState()
        {
            if (targetFeed != null && (targetFeed.Search ?? "") != search_textBox.Text) targetFeed.Search = search_textBox.Text;
        }

        public void DoMouseWheel(MouseEventArgs e)
        {
            if (item_listView.Bounds.Contains(item_listView.PointToClient(e.Location)))
            {
                item_listView.MouseScroll(e);
            }
        }

        /// <summary>
        /// The article commands for the given article, or for the selection when it is null.
        /// </summary>
        public void BuildItemMenu(ToolStripItemCollection items, GardadexItem item)
        {
            items.Clear();
            List<GardadexItem> targets = item != null ? new List<GardadexItem>(new GardadexItem[] { item }) : new List<GardadexItem>(selectedItems);
            if (targets.Count == 0) return;

            items.Add(ItemCommand("Open", Resources.globe, targets, OpenItem));
            items.Add(new ToolStripSeparator());
            items.Add(ItemCommand("Flag For Later", Resources.flag, targets, i => { if (!i.Flagged) i.cmd_Flag.Execute(); }));
            items.Add(ItemCommand("Clear Flag", Resources.clear_flag, targets, i => { if (i.Flagged) i.cmd_Unflag.Execute(); }));
            items.Add(ItemCommand("Mark as Read", null, targets, i => i.IsRead = true));
            items.Add(ItemCommand("Mark as Unread", null, targets, i => i.IsRead = false));
            items.Add(ItemCommand("Edit Note", Resources.note_12, targets, EditNote));
            items.Add(new ToolStripSeparator());
            if (targets[0].Deleted) items.Add(ItemCommand("Undelete", null, targets, i => i.Deleted = false));
            else items.Add(ItemCommand("Delete", Resources.edit_delete, targets, i => i.Deleted = true));
            items.Add(ItemCommand("Copy Link", Resources.edit_paste, targets, i => Clipboard.SetText(i.Link)));
        }

        private ToolStripMenuItem ItemCommand(string label, Image image, List<GardadexItem> targets, Action<GardadexItem> action)
        {
            Command command = new Command();
            command.ExecuteMethod = target => targets.ForEach(action);
            return command.ViewAsToolStripMenuItem(label, image);
        }

        private void EditNote(GardadexItem item)
        {
            using (Form form = new Form())
            {
                TextBox box = new TextBox();
                box.Multiline = true;
                box.Dock = DockStyle.Fill;
                box.Text = item.Note;
                Button ok = new Button();
                ok.Text = "OK";
                ok.Dock = DockStyle.Bottom;
                ok.DialogResult = DialogResult.OK;
                form.Text = "Note: " + item.Title;
                form.Controls.Add(box);
                form.Controls.Add(ok);
                if (form.ShowDialog(this) == DialogResult.OK) item.Note = box.Text;
            }
        }

        private void item_listView_CellMouseDown(object sender, CellMouseEventArgs e)
        {
            if (e.Cell == null) return;
            GardadexItem item = (GardadexItem)e.Cell.Row.Tag;
            if (e.Button == MouseButtons.Right)
            {
                BuildItemMenu(item_contextMenu.Items, item);
                item_contextMenu.Show(item_listView.PointToScreen(e.Location));
            }
            else if (Control.ModifierKeys == Keys.None)
            {
                switch (item_listView.Mapper.Columns[e.Column].ColumnName)
                {
                    case "Flag":
                        if (item.Flagged) item.cmd_Unflag.Execute();
                        else item.cmd_Flag.Execute();
                        break;
                    case "Note":
                        EditNote(item);
                        break;
                    default:
                        OpenItem(item);
                        break;
                }
            }
        }

        private void item_listView_SelectionChanged(object sender, SelectionEventArgs e)
        {
            List<GardadexItem> items = new List<GardadexItem>();
            foreach (int i in item_listView.TableModel.Selections.SelectedIndicies)
            {
                items.Add((GardadexItem)item_listView.TableModel.Rows[i].Tag);
            }
            selectedItems.Clear();
            selectedItems.AddRange(items);
        }

        private void search_textBox_TextChanged(object sender, EventArgs e)
        {
            SaveState();
            FilterItems();
        }

        private void closeSearch_button_Click(object sender, EventArgs e)
        {
            showSearchBar.State = false;
        }

        private void flag_button_Click(object sender, EventArgs e)
        {
            FilterAll = flag_button.Checked;
        }

        private void trash_button_Click(object sender, EventArgs e)
        {
            TrashMode = trash_button.Checked;
        }

        private void showFeeds_button_Click(object sender, EventArgs e)
        {
            GardadexApp.MainWindow.ShowFeedPane.State = true;
        }

        private void showTabs_button_Click(object sender, EventArgs e)
        {
            GardadexApp.MainWindow.ViewMode = GardadexApp.MainWindow.LastDualMode;
        }
    }
}
