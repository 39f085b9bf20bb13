/*
 * Runs the feed list pane: a table of feeds, a status strip, a title-bar menu and a context menu
 * for each feed. Feeds enter through RegisterFeed, which hooks each feed's update signal and items
 * table. The rows themselves are rebuilt by FilterFeedsList from GardadexApp.FeedsList, following
 * the subscribed-only setting. Clicks and keys set the action field and then assign SelectedFeed,
 * whose setter unloads the old feed, loads the new one, points ItemList at it and raises
 * SelectedFeedChanging and SelectedFeedChanged around that swap. update_timer refreshes feeds on
 * the chosen schedule and animation_timer spins an icon beside each feed in updatingFeeds, while
 * SaveState and OnLoad carry column layout through Settings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using Lapdog.CodeBlocks;

using System.Drawing.Imaging;

using Gardadex.Properties;

using LapDog.LiveObjects;
using XPTable;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;

namespace Gardadex
{
    /// <summary>
    /// ItemList must be assigned before the user clicks, searches or a feed signals IsUpdating,
    /// because those paths call into it without checking for null; only the SelectedFeed setter
    /// tests it.
    /// </summary>
    public class FeedViewer : UserControl, ILiveObject
    {
        /// <summary>
        /// The article pane for the selected feed: the setter hands each new selection to its
        /// TargetFeed, and changes to the selected feed's items table are forwarded to it.
        /// </summary>
        private ItemListViewer itemList;
        public ItemListViewer ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        /// <summary>
        /// Only the SelectedFeed setter writes this field, which keeps each feed's LoadTable and
        /// Selected = true paired with UnloadTable and Selected = false when it is replaced.
        /// </summary>
        private GardadexFeed selectedFeed;
        public GardadexFeed SelectedFeed
        {
            get { return selectedFeed; }
            // Selecting the current feed again does no reload; it only focuses the feed's tab and
            // leaves trash mode. Otherwise the list row is made present and selected,
            // SelectedFeedChanging fires with both feeds, the old feed is unloaded, the new one is
            // loaded and handed to ItemList, and SelectedFeedChanged fires.
            set
            {
                try
                {
                    // This is a reference comparison, so assigning null when nothing is selected
                    // also takes this early return and raises no events.
                    if (value == selectedFeed)
                    {
                        // we already have selection, just take focus
                        if (selectedFeed != null && selectedFeed.Tab != null)
                        {
                            selectedFeed.Tab.TabPage.Select();
                        }
                        if (ItemList != null && ItemList.TrashMode)
                        {
                            ItemList.TrashMode = false;
                        }
                        return;
                    }

                    // The busy cursor lasts until the finally block clears it, whether the swap
                    // completes or a handler throws.
                    this.Cursor = Cursors.AppStarting;

                    GardadexFeed oldFeed = selectedFeed;

                    //
                    // Make sure feed is present & selected in the list view.
                    // Do this first so we don't retain a selection when removing hidden feeds.
                    //
                    if (value != null)
                    {
                        // A feed hidden by the subscribed-only filter has no row yet, so it is
                        // added here before SelectIdentifier tries to find it by id.
                        if (feed_listView.LookupRow(value.Id) == null)
                        {
                            feed_listView.Items.Add(value);
                        }
                        // With the subscribed-only setting on, an unsubscribed outgoing feed was
                        // in the list only because it was selected, as FilterFeedsList allows, so
                        // its row is dropped once another feed takes over.
                        if (selectedFeed != null)
                        {
                            if (Settings.Default.ShowOnlySubscribedFeeds && !(bool)selectedFeed.AllowUpdates)
                            {
                                feed_listView.Items.Remove(selectedFeed);
                            }
                        }
                        feed_listView.SelectIdentifier(value.Id);
                        feed_listView.Refresh();
                    }

                    // Specified feed is being selected, now changing
                    if (SelectedFeedChanging != null) SelectedFeedChanging(this, new SelectedFeedChangedEventArgs(oldFeed, value, action));

                    // When value is null only this half runs: the old feed releases its table and
                    // ItemList ends up with a null target.
                    if (oldFeed != null)
                    {
                        oldFeed.UnloadTable();
                        oldFeed.Selected = false;
                    }
                    selectedFeed = value;
                    if (selectedFeed != null)
                    {
                        // The new feed's row is refreshed, the feed writes to the database and
                        // loads its items table, and only then is it marked Selected.
                        feed_listView.UpdateItem(selectedFeed);
                        selectedFeed.UpdateDb();
                        selectedFeed.LoadTable();
                        selectedFeed.Selected = true;
                    }
                    // ItemList receives the feed only after LoadTable has run on it.
                    if (ItemList != null) ItemList.TargetFeed = selectedFeed;

                    // Specified feed has been selected, view has been updated
                    if (SelectedFeedChanged != null) SelectedFeedChanged(this, new SelectedFeedChangedEventArgs(oldFeed, selectedFeed, action));

                    feed_listView.ShowSelection();
                }
                finally
                {
                    this.Cursor = null;
                    // Resetting to Reaction here means the Action value set by a caller covers
                    // exactly one assignment, and any assignment not preceded by setting action
                    // reports Reaction.
                    action = ActionType.Reaction;
                }
            }
        }

        public ListViewer ListViewer { get { return feed_listView; } }

        /// <summary>
        /// Feeds that are currently fetching. RegisterFeed and the IsUpdating signal add to it; the
        /// IsUpdating and Deleted signals and the animation tick remove from it. animation_timer
        /// starts on each add and is stopped when the IsUpdating signal empties the list.
        /// </summary>
        List<GardadexFeed> updatingFeeds = new List<GardadexFeed>();
        public List<GardadexFeed> UpdatingFeeds { get { return updatingFeeds; } }

        /// <summary>
        /// Holds the tooltip for the hovered row's first error; any previous one is disposed on
        /// each cell enter, and the current one on cell leave.
        /// </summary>
        private ToolTip errorToolTip;

        /// <summary>
        /// Index into Spinner.Frames; each animation tick moves it on by one and wraps it within 0
        /// to 30.
        /// </summary>
        private int current_frame;

        /// <summary>
        /// Nesting depth of BeginFilter/EndFilter calls; while it is above zero FilterFeedsList
        /// returns at once, and the EndFilter that brings it back to zero runs a single rebuild.
        /// </summary>
        private int filterLevel;

        /// <summary>
        /// SelectedFeedChanging fires after the list row is selected but before the old feed is
        /// unloaded; SelectedFeedChanged fires after the new feed is loaded and given to ItemList.
        /// Both carry the same old feed, new feed and action.
        /// </summary>
        public event SelectedFeedChangedDelegate SelectedFeedChanging;
        public event SelectedFeedChangedDelegate SelectedFeedChanged;
        /// <summary>
        /// Raised only from FeedsTable_TableChanged, after the new feeds are registered and the
        /// list has been refiltered.
        /// </summary>
        public event FeedsAddedDelegate FeedsAdded;
        public event UpdateDelegate SignalUpdate;

        public delegate void SelectedFeedChangedDelegate(FeedViewer sender, SelectedFeedChangedEventArgs e);
        public delegate void FeedsAddedDelegate(FeedViewer sender, FeedsAddedEventArgs e);

        /// <summary>
        /// Either feed may be null: OldSelection on the first selection, NewSelection when the
        /// selection is cleared, as the Escape key does.
        /// </summary>
        public class SelectedFeedChangedEventArgs
        {
            public GardadexFeed OldSelection;
            public GardadexFeed NewSelection;
            public ActionType Action;
            [DebuggerStepThrough]
            public SelectedFeedChangedEventArgs(GardadexFeed oldFeed, GardadexFeed newFeed, ActionType action)
            {
                OldSelection = oldFeed;
                NewSelection = newFeed;
                Action = action;
            }
        }

        public class FeedsAddedEventArgs
        {
            public GardadexFeed[] AddedFeeds;
            public FeedsAddedEventArgs(GardadexFeed[] addedFeeds) { AddedFeeds = addedFeeds; }
        }

        /// <summary>
        /// Define the action instigating the change in selection.
        /// Action is something the user did voluntarily, such as clicking a feed.
        /// Reaction is automatic response to something the user did indirectly.
        /// </summary>
        public enum ActionType
        {
            Action,
            Reaction
        }

        /// <summary>
        /// Read by the SelectedFeed setter when it raises its events. Callers set it to Action just
        /// before a user-driven assignment, and the setter's finally block puts it back to
        /// Reaction.
        /// </summary>
        private ActionType action = ActionType.Reaction;

        /// <summary>
        /// Every context menu shares this one command. BuildFeedMenu sets its Target to the menu's
        /// feed, and running it opens the Title cell of that feed's row for editing.
        /// </summary>
        public readonly Command cmd_RenameFeed = new Command();

        public enum ViewModeOptions
        {
            GroupView,
            ListView
        }

        /// <summary>
        /// Hooks the list's cut, copy, paste, delete and find events to the handlers below and
        /// defines the rename command. The list is not filled here; rows appear once the database
        /// block queued below runs.
        /// </summary>
        public FeedViewer()
        {
            InitializeComponent();

            feed_statusStrip.BackColor = SystemColors.Control;

            feed_listView.Cut += new EventHandler(feed_listView_Cut);
            feed_listView.Copy += new EventHandler(feed_listView_Copy);
            feed_listView.Paste += new EventHandler(feed_listView_Paste);
            feed_listView.Delete += new EventHandler(feed_listView_Delete);
            feed_listView.Find += new EventHandler(feed_listView_Find);

            // The target feed must have a row in the list, because LookupRow returns null for a
            // feed without one and its Index is read straight away.
            cmd_RenameFeed.ExecuteMethod = target =>
            {
                GardadexFeed feed = (GardadexFeed)target;
                feed_listView.EditCell(new CellPos(feed_listView.LookupRow(feed.Id).Index, feed_listView.FindColumn("Title")));
            };

            // Runs after the database is initialised. It lists the saved feeds, hooks the feeds table and enables the
            // menu and buttons that the designer leaves disabled.
            if (GardadexApp.dbInitBlock != null)
            {
                // FeedsTable is hooked before AddFeeds runs, so feed rows added after this point
                // reach the list through FeedsTable_TableChanged. When dbInitBlock is null nothing
                // is queued: the placeholder text stays and the menu and buttons stay disabled.
                GardadexApp.dbInitBlock.AddNext(
                    CodeBlock.NewControlBlock(new BasicBlock(() =>
                    {
                        GardadexApp.Db.FeedsTable.TableChanged += new DataTable.TableChangedDelegate(FeedsTable_TableChanged);
                        AddFeeds(GardadexApp.FeedsList.ToArray());

                        feed_listView.NoItemsText = "You are not subscribed to any feeds.";
                        myFeeds_menu.Enabled = true;
                        refreshAll_button.Enabled = true;
                        cleanUp_button.Enabled = true;
                    }))
                ); // CodeBlock.NewControlBlock(); AddNext()
            }

            // Either placeholder is replaced by the not-subscribed message when the queued block
            // runs.
            if (GardadexApp.Db != null && GardadexApp.Db.Upgrading)
            {
                feed_listView.NoItemsText = "FeedBeast is upgrading your feed database. Your feeds will be available shortly.";
            }
            else
            {
                feed_listView.NoItemsText = "Loading feeds...";
            }
            feed_listView.Mapper = new FeedListMapper(); // must set before columns are used!!

            feed_listView.ColumnModel.HeaderHeight = 18;
            feed_listView.TableModel.RowHeight = 18;

            // Each of these sample items gets a 16x16 bitmap made from its icon resource. The
            // other sample items use images from InitializeComponent or have none.
            bBCNewsToolStripMenuItem.Image = new Icon(Resources.bbc, 16, 16).ToBitmap();
            cNNcomToolStripMenuItem.Image = new Icon(Resources.cnn, 16, 16).ToBitmap();
            dilbertToolStripMenuItem.Image = new Icon(Resources.dilbert, 16, 16).ToBitmap();
            gizmodoToolStripMenuItem.Image = new Icon(Resources.gizmodo, 16, 16).ToBitmap();
            lifehackerToolStripMenuItem.Image = new Icon(Resources.lifehacker, 16, 16).ToBitmap();
            theRegisterToolStripMenuItem.Image = new Icon(Resources.theregister, 16, 16).ToBitmap();
            slashdotToolStripMenuItem.Image = new Icon(Resources.slashdot, 16, 16).ToBitmap();
            wiredToolStripMenuItem.Image = new Icon(Resources.wired, 16, 16).ToBitmap();
        }

        /// <summary>
        /// Copies the selected feed's URL, then runs that feed's delete command. With no selection
        /// both steps do nothing.
        /// </summary>
        void feed_listView_Cut(object sender, EventArgs e)
        {
            feed_listView_Copy(sender, e);
            feed_listView_Delete(sender, e);
        }

        void feed_listView_Copy(object sender, EventArgs e)
        {
            if (SelectedFeed != null)
            {
                // Only the feed's URL text goes to the clipboard.
                Clipboard.SetText(SelectedFeed.Url);
            }
        }

        void feed_listView_Paste(object sender, EventArgs e)
        {
            // The clipboard text is passed as both of IdentifyFeed's first two arguments, and the
            // feed it returns is handed to MainWindow.SelectFeed.
            GardadexFeed feed = GardadexApp.IdentifyFeed(Clipboard.GetText(), Clipboard.GetText(), true, true);
            GardadexApp.MainWindow.SelectFeed(feed, true);
        }

        void feed_listView_Delete(object sender, EventArgs e)
        {
            if (SelectedFeed != null) SelectedFeed.cmd_Delete.Execute();
        }

        void feed_listView_Find(object sender, EventArgs e)
        {
            // Opens the article pane's search bar, so ItemList must be set.
            ItemList.ShowSearchBar.State = true;
        }

        /// <summary>
        /// Saved settings are applied at load time, and DesignMode returns early so that the
        /// designer never reads them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode) return;

            // Widths and visibilities are restored by index from the lists that SaveState writes.
            // The empty catch means a null list, or one shorter than the column count, stops the
            // restore at the first column it cannot read and leaves the remaining columns as they
            // were.
            CodeBlock.NewControlBlock(new BasicBlock(() =>
            {
                try
                {
                    for (int i = 0; i < feed_listView.ColumnModel.Columns.Count; i++)
                    {
                        Column c = feed_listView.ColumnModel.Columns[i];
                        c.Width = (int)Settings.Default.FeedListColumnWidths[i];
                        c.Visible = (bool)Settings.Default.FeedListColumnVisibilities[i];
                    }
                }
                catch
                {
                }
            })).Invoke();

            // UpdateSchedule is in milliseconds, the menu minutes times 60000; for example 15
            // minutes gives 900000. A value of 0 means manual and keeps the timer stopped.
            if (Settings.Default.UpdateSchedule > 0)
            {
                update_timer.Interval = Settings.Default.UpdateSchedule;
                update_timer.Start();
            }
            else update_timer.Stop();
            UpdateUpdateScheduleMenu();

            // If this changes Checked, CheckedChanged fires; its handler writes the same value
            // back and refilters only when the database block has finished.
            subscribedFeeds_button.Checked = Settings.Default.ShowOnlySubscribedFeeds;

            // Puts a grey "Actions:" heading at the top of the My Feeds drop-down, in the same
            // style BuildFeedMenu uses for the context menu.
            ToolStripLabel label = new ToolStripLabel("Actions:");
            label.ForeColor = SystemColors.GrayText;
            label.Font = GardadexApp.kPlainFont;
            myFeeds_menu.DropDownItems.Insert(0, label);
        }

        /// <summary>
        /// Rebuilds both settings lists from scratch in column order, which is the order OnLoad
        /// reads them back. Sort column and order are saved only when the list is sorted; with
        /// SortingColumn at -1 the previously saved sort stays in Settings.
        /// </summary>
        public void SaveState()
        {
            if (Settings.Default.FeedListColumnWidths == null)
            {
                Settings.Default.FeedListColumnWidths = new ArrayList(feed_listView.ColumnModel.Columns.Count);
            }
            else
            {
                Settings.Default.FeedListColumnWidths.Clear();
            }
            if (Settings.Default.FeedListColumnVisibilities == null)
            {
                Settings.Default.FeedListColumnVisibilities = new ArrayList(feed_listView.ColumnModel.Columns.Count);
            }
            else
            {
                Settings.Default.FeedListColumnVisibilities.Clear();
            }
            foreach (Column c in feed_listView.ColumnModel.Columns)
            {
                Settings.Default.FeedListColumnWidths.Add(c.Width);
                Settings.Default.FeedListColumnVisibilities.Add(c.Visible);
            }
            if (feed_listView.SortingColumn != -1)
            {
                Settings.Default.FeedSortColumn = feed_listView.SortingColumn;
                Settings.Default.FeedSortOrder = (int)feed_listView.ColumnModel.Columns[feed_listView.SortingColumn].SortOrder;
            }
        }

        /// <summary>
        /// Pairs with EndFilter to batch several additions into one rebuild. For example, after two
        /// BeginFilter calls, AddFeeds and AddFeed register their feeds but do not rebuild; the
        /// first EndFilter takes the level to 1, and the second takes it to 0 and rebuilds once.
        /// </summary>
        public void BeginFilter()
        {
            this.filterLevel++;
        }

        /// <summary>
        /// Calls must pair with BeginFilter: the rebuild here happens only on an exact return to
        /// zero.
        /// </summary>
        public void EndFilter()
        {
            this.filterLevel--;
            if (this.filterLevel == 0) FilterFeeds();
        }

        /// <summary>
        /// Registers one feed and rebuilds the list. The feed appears only if it is also in
        /// GardadexApp.FeedsList, because FilterFeedsList reads the rows from there and not from
        /// the argument.
        /// </summary>
        public void AddFeed(GardadexFeed feed)
        {
            RegisterFeed(feed);
            FilterFeeds();
        }

        /// <summary>
        /// Registers every feed first and then rebuilds once; an empty array still triggers a
        /// rebuild.
        /// </summary>
        public void AddFeeds(GardadexFeed[] feeds)
        {
            for (int i = 0, iLen = feeds.Length; i < iLen; i++)
            {
                RegisterFeed(feeds[i]);
            }
            FilterFeeds();
        }

        public void FilterFeeds() { FilterFeedsList(); }

        /// <summary>
        /// Reads which feeds are to be shown in the bottom left feed list pane.
        /// </summary>
        public void FilterFeedsList()
        {
            // While a BeginFilter batch is open, this leaves the current rows untouched.
            if (this.filterLevel > 0) return;
            // The list is rebuilt from scratch from GardadexApp.FeedsList, skipping deleted feeds.
            feed_listView.Items.Clear();

            // For example, with this setting on and feeds A subscribed, B unsubscribed and
            // selected, and C unsubscribed, rows A and B are shown. With the setting off all three
            // appear, and deleted feeds never do.
            bool filterExcess = Settings.Default.ShowOnlySubscribedFeeds;
            int numSubscribed = 0;

            // The sort uses the saved column and order, and it runs together with the reselection
            // inside one BeginUpdate/EndUpdate bracket.
            feed_listView.BeginUpdate();
            foreach (GardadexFeed feed in GardadexApp.FeedsList)
            {
                if (feed.Deleted) continue;
                if ((bool)feed.AllowUpdates) numSubscribed++;
                // always show selected feed, even if it shouldn't be in the list
                if (!filterExcess || (bool)feed.AllowUpdates || feed == SelectedFeed)
                {
                    feed_listView.Items.Add(feed);
                }
            }
            feed_listView.Sort(Settings.Default.FeedSortColumn, (SortOrder)Settings.Default.FeedSortOrder, true);
            // Items.Clear dropped the row selection, so the selected feed's row is selected again
            // by its id.
            if (SelectedFeed != null) feed_listView.SelectIdentifier(SelectedFeed.Id);
            feed_listView.EndUpdate();

            // The status label counts feeds from GardadexApp, not the rows shown here.
            UpdateStatusLabel();
        }

        /// <summary>
        /// Hooks the feed's update signal and its items-table event, and puts the feed on the
        /// spinner list if it is already fetching. It does not add a row. Each feed must be
        /// registered only once, because += attaches the handlers again on a repeat call.
        /// </summary>
        public void RegisterFeed(GardadexFeed in_feed)
        {
            in_feed.SignalUpdate += feed_SignalUpdate;
            in_feed.ItemsTable.TableChanged += new DataTable.TableChangedDelegate(ItemsTable_TableChanged);
            if (in_feed.IsUpdating)
            {
                updatingFeeds.Add(in_feed);
                animation_timer.Start();
            }
        }

        private void FeedsTable_TableChanged(DataTable sender, DataTable.TableChangedEventArgs e)
        {
            // Table changes that arrive while the app is exiting are ignored before any row is
            // touched.
            if (GardadexApp.Exiting) return;

            // Each modified feed row refreshes its list row, looked up by the "id" column, inside
            // a single update bracket.
            feed_listView.BeginUpdate();
            foreach (DataRow row in e.ModifiedRows)
            {
                feed_listView.UpdateIdentifier((int)row["id"]);
            }
            feed_listView.EndUpdate();

            // Added rows are looked up by their "id" column in GardadexApp.Feeds and registered
            // before the list is refiltered. FeedsAdded then receives them in row order.
            if (e.AddedRows.Length > 0)
            {
                GardadexFeed[] feeds = new GardadexFeed[e.AddedRows.Length];
                for (int i = 0, iLen = e.AddedRows.Length; i < iLen; i++)
                {
                    // GardadexApp.Feeds is indexed by the row's id, so the feed object must
                    // already be there when its row is added to the table.
                    GardadexFeed feed = GardadexApp.Feeds[(int)e.AddedRows[i]["id"]];
                    feeds[i] = feed;
                    RegisterFeed(feed);
                }
                FilterFeeds();
                if (FeedsAdded != null) FeedsAdded(this, new FeedsAddedEventArgs(feeds));
            }
        }

        /// <summary>
        /// Called when items for any feed are updated.
        /// </summary>
        private void ItemsTable_TableChanged(DataTable sender, DataTable.TableChangedEventArgs e)
        {
            // Only the selected feed's table, compared by reference, is forwarded to the article
            // pane. Every feed's row is refreshed through the table's Tag, which must hold its
            // GardadexFeed.
            if (SelectedFeed != null && sender == SelectedFeed.ItemsTable)
            {
                itemList.ItemsTable_TableChanged(sender, e);
            }
            if (sender.Tag != null)
            {
                feed_listView.UpdateIdentifier(((GardadexFeed)sender.Tag).Id);
            }
        }

        /// <summary>
        /// Feeds must raise this on the UI thread; a call from another thread throws instead of
        /// being marshalled. The message string picks the reaction, and a message not listed in the
        /// switch is ignored.
        /// </summary>
        private void feed_SignalUpdate(object sender, string message)
        {
            if (this.InvokeRequired) throw new Exception("SignalUpdate called on a foreign thread; use SynchronizationContext to post.");
            GardadexFeed feed = (GardadexFeed)sender;
            switch (message)
            {
                case "NewItems":
                    GardadexApp.MainWindow.UpdateTrayIcon();
                    break;
                case "IsUpdating":
                    // Adding and removing follow the feed's own IsUpdating value. The animation
                    // stops only when the last updating feed finishes, and the article pane's
                    // updating flag follows only its target feed.
                    if (feed.IsUpdating)
                    {
                        if (feed == ItemList.TargetFeed) ItemList.IsUpdating = true;
                        updatingFeeds.Add(feed);
                        animation_timer.Start();
                    }
                    else
                    {
                        if (feed == ItemList.TargetFeed) ItemList.IsUpdating = false;
                        updatingFeeds.Remove(feed);
                        if (updatingFeeds.Count == 0) animation_timer.Stop();
                    }
                    break;
                case "Subscribed":
                case "Unsubscribed":
                    UpdateStatusLabel();
                    break;
                case "Title":
                case "Name":
                    // Re-sort list if sorted by feed name
                    if (feed_listView.SortingColumn == 2) this.ListViewer.SortItems();
                    break;
                case "LastPublish":
                    // Re-sort list if sorted by last published
                    if (feed_listView.SortingColumn == 4) this.ListViewer.SortItems();
                    break;
                case "Deleted":
                    // Takes the feed off the spinner list and rebuilds the rows; FilterFeedsList
                    // then skips the feed because its Deleted flag is set.
                    if (updatingFeeds.Contains(feed))
                    {
                        updatingFeeds.Remove(feed);
                    }
                    this.FilterFeeds();
                    break;
            }
        }

        /// <summary>
        /// Reloads the table of the selected feed only, then asks the list to update every row.
        /// </summary>
        public void UpdateAllFeeds()
        {
            if (SelectedFeed != null) SelectedFeed.LoadTable();
            feed_listView.UpdateAllItems();
        }

        /// <summary>
        /// Used to update the counter at the bottom left of the MainWindow.
        /// </summary>
        private void UpdateStatusLabel()
        {
            int num = GardadexApp.Feeds.Count;
            int num_subscribed = GardadexApp.NumSubscribed;

            // Counts every feed in GardadexApp.Feeds, including ones hidden by the filter. For
            // example 0 gives "No feeds", 1 gives "1 feed", and 5 with 2 subscribed gives "5 feeds
            // (2 subscribed)".
            feedList_statusLabel.Text = (num > 0 ? num.ToString() : "No") + " feed" + (num != 1 ? "s" : "");

            if (num_subscribed > 0)
            {
                feedList_statusLabel.Text += " (" + num_subscribed.ToString() + " subscribed)";
            }
        }

        /// <summary>
        /// Checks Manually only when the schedule is 0. Among the tagged items, it checks the one
        /// whose Tag minutes times 60000 equals UpdateSchedule and unchecks the rest. Items without
        /// a Tag (Manually, the separator and the "Every:" label) are skipped, so the casts only
        /// meet menu items. A schedule of 600000 matches no tag and leaves every item unchecked.
        /// </summary>
        private void UpdateUpdateScheduleMenu()
        {
            if (Settings.Default.UpdateSchedule == 0)
            {
                manuallyToolStripMenuItem.Checked = true;
            }
            else
            {
                manuallyToolStripMenuItem.Checked = false;
            }
            foreach (ToolStripItem tsi in updateSchedule_menu.DropDownItems)
            {
                if (tsi.Tag != null)
                {
                    if (Convert.ToInt32(tsi.Tag) * 60000 == Settings.Default.UpdateSchedule)
                    {
                        ((ToolStripMenuItem)tsi).Checked = true;
                    }
                    else
                    {
                        ((ToolStripMenuItem)tsi).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Lets a host window forward wheel events to the list. e.Location is converted with
        /// PointToClient, so the caller must pass a screen point.
        /// </summary>
        public void DoMouseWheel(MouseEventArgs e)
        {
            if (feed_listView.Bounds.Contains(feed_listView.PointToClient(e.Location)))
            {
                feed_listView.MouseScroll(e);
            }
        }

        /// <summary>
        /// Draws a large focus rectangle on the clicked cell while the menu is open, and
        /// feed_contextMenu_Closing removes it again. The menu is rebuilt for the row's feed each
        /// time it opens.
        /// </summary>
        private void ShowFeedContextMenu(Cell inCell, Point in_loc)
        {
            feed_listView.FocusedCell = new CellPos(inCell.Row.Index, inCell.Index);
            feed_listView.DrawLargeFocusRectangle = true;

            GardadexFeed feed = (GardadexFeed)inCell.Row.Tag;

            BuildFeedMenu(feed_contextMenu.Items, feed);

            feed_contextMenu.Show(in_loc);
            feed_listView.Refresh();
        }

        private void feed_contextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            feed_listView.FocusedCell = new CellPos();
            feed_listView.DrawLargeFocusRectangle = false;
            feed_listView.Refresh();
        }

        /// <summary>
        /// Clears and refills the given collection. A null feed falls back to SelectedFeed, and
        /// with neither the collection is left empty. Items reflect the feed's state at build time:
        /// Subscribe or Unsubscribe by AllowUpdates, an enabled or greyed empty-trash item by
        /// HasDeleted, and a digest option that is enabled only for subscribed feeds.
        /// </summary>
        public void BuildFeedMenu(System.Windows.Forms.ToolStripItemCollection items, GardadexFeed feed)
        {
            items.Clear();
            if (feed == null) feed = SelectedFeed;
            if (feed == null) return;

            ToolStripLabel label = new ToolStripLabel("Actions:");
            label.ForeColor = SystemColors.GrayText;
            label.Font = GardadexApp.kPlainFont;
            items.Add(label);

            items.Add(feed.cmd_Update.ViewAsToolStripMenuItem("Refresh", Resources.arrow_refresh));

            if (!(bool)feed.AllowUpdates) { items.Add(feed.cmd_Subscribe.ViewAsToolStripMenuItem("Subscribe", Resources.add)); }
            else { items.Add(feed.cmd_Unsubscribe.ViewAsToolStripMenuItem("Unsubscribe", Resources.delete)); }

            items.Add(new ToolStripSeparator());
            items.Add(feed.cmd_MarkAllAsRead.ViewAsToolStripMenuItem("Mark All as Read", null));
            items.Add(feed.cmd_MarkAllAsUnread.ViewAsToolStripMenuItem("Mark All as Unread", null));
            items.Add(feed.cmd_ClearAllFlags.ViewAsToolStripMenuItem("Clear All Flags", Resources.clear_flag));
            items.Add(new ToolStripSeparator());
            if (feed.HasDeleted)
            {
                items.Add(feed.cmd_RemoveDeletedArticles.ViewAsToolStripMenuItem("Empty Deleted Articles", Resources.user_trash_full));
            }
            else
            {
                // disabled item - no deleted articles
                ToolStripMenuItem item = new ToolStripMenuItem("Empty Deleted Articles", Resources.user_trash);
                item.Font = GardadexApp.kPlainFont;
                item.Enabled = false;
                items.Add(item);
            }

            items.Add(new ToolStripSeparator());
            items.Add(feed.cmd_EditWatchwords.ViewAsToolStripMenuItem("Edit Watchwords", Resources.preferences_desktop_font));
            // Pointing the shared command at this feed means the most recently built menu decides
            // which feed gets renamed.
            cmd_RenameFeed.Target = feed;
            items.Add(cmd_RenameFeed.ViewAsToolStripMenuItem("Rename Feed", Resources.cell_edit));
            Command.ToolStripMenuItemViewer viewer = feed.cmd_ResetName.ViewAsToolStripMenuItem("Reset Name", null);
            viewer.EvaluateOnPaint = true;
            items.Add(viewer);

            items.Add(new ToolStripSeparator());
            items.Add(feed.cmd_GoToFeedURL.ViewAsToolStripMenuItem("Open Homepage", Resources.globe));
            items.Add(feed.cmd_ShowSummary.ViewAsToolStripMenuItem("View Corkboard", Resources.user_desktop));
            items.Add(feed.cmd_CopyFeedURL.ViewAsToolStripMenuItem("Copy Feed URL", Resources.edit_paste));
            items.Add(feed.cmd_ViewRawFeed.ViewAsToolStripMenuItem("View Feed Source", Resources.edit_find));
            items.Add(new ToolStripSeparator());
            items.Add(feed.cmd_Delete.ViewAsToolStripMenuItem("Delete Feed", Resources.edit_delete));

            items.Add(new ToolStripSeparator());

            label = new ToolStripLabel("Options:");
            label.ForeColor = SystemColors.GrayText;
            label.Font = GardadexApp.kPlainFont;
            items.Add(label);

            // The option items are new BooleanToolStripMenuItemViewer objects bound to the feed's
            // settings, created again on every build.
            items.Add(new BooleanToolStripMenuItemViewer(feed.AnnounceArticles, "Announce Incoming Articles", null));
            items.Add(new BooleanToolStripMenuItemViewer(feed.AllowCleanup, "Include in Database Cleanup", null));
            if ((bool)feed.AllowUpdates)
            {
                items.Add(new BooleanToolStripMenuItemViewer(feed.DailyDigest, "Include in Daily Digest", Resources.internet_mail));
            }
            else
            {
                ToolStripMenuItem tsi = new ToolStripMenuItem("Include in Daily Digest", Resources.internet_mail);
                tsi.Font = GardadexApp.kPlainFont;
                tsi.ToolTipText = "You must be subscribed to a feed to receive daily digests.";

                tsi.Enabled = false;
                items.Add(tsi);
            }
            items.Add(new ToolStripSeparator());
            ToolStripMenuItem menuItem = new BooleanToolStripMenuItemViewer(feed.EmailNotification, "Forward New Articles to my Inbox", null);
            menuItem.ToolTipText = "This option will send you an email for every article published to this feed.\nNote: Be sure to fill in your email settings in Tools->Email Notifications.";
            items.Add(menuItem);
        }

        private void feed_listView_MouseDown(object sender, MouseEventArgs e)
        {
            // cell_link.Focus() is broke in XPTable (won't focus if cell is already focused). Force.
            if (!feed_listView.Focused)
            {
                feed_listView.Focus();
            }
        }

        /// <summary>
        /// A right-click with a cell opens the context menu. With any other button, a click on the
        /// Subscribe column subscribes, and a click on the Delete column deletes the feed only if
        /// it is unsubscribed; both return before any selection change. Every other click selects
        /// the feed as an Action inside ItemList's BeginFilter/EndFilter pair, so the flag and
        /// search settings below are applied together.
        /// </summary>
        private void feed_listView_CellMouseDown(object sender, CellMouseEventArgs e)
        {
            feed_listView.HideToolTip();

            if (e.Button == MouseButtons.Right)
            { // show feed context menu.
                if (e.Cell != null)
                {
                    ShowFeedContextMenu(e.Cell, feed_listView.PointToScreen(e.Location));
                }
            }
            else if (e.Cell != null)
            {
                // A click on the cell being edited is left to the editor.
                if (feed_listView.EditingCell == e.CellPos) return;

                GardadexFeed feed = (GardadexFeed)e.Cell.Row.Tag;
                if (feed == null) throw new Exception("Clicked feed null.");

                if (feed_listView.Mapper.Columns[e.Column].ColumnName == "Subscribe")
                {
                    feed.cmd_Subscribe.Execute();
                    return;
                }
                else if (feed_listView.Mapper.Columns[e.Column].ColumnName == "Delete" &&
                  !(bool)feed.AllowUpdates)
                {
                    feed.Deleted = true;
                    feed.cmd_Delete.Execute();
                    return;
                }

                ItemList.BeginFilter();
                this.action = ActionType.Action;
                SelectedFeed = feed;
                // A click on the Flagged column of a feed that has flags filters to unread flags
                // if there are any, otherwise to all flags; a click on any other column resets the
                // filter to all items.
                if (feed_listView.Mapper.Columns[e.Column].ColumnName == "Flagged" && feed.HasFlags)
                {
                    ItemList.FilterAll = true;
                    if (feed.HasUnreadFlags)
                    {
                        ItemList.FlagFilter = ItemListViewer.FlagFilterOptions.UnreadFlagged;
                    }
                    else
                    {
                        ItemList.FlagFilter = ItemListViewer.FlagFilterOptions.AllFlagged;
                    }
                }
                else
                {
                    ItemList.FilterAll = false;
                    ItemList.FlagFilter = ItemListViewer.FlagFilterOptions.AllItems;
                }
                if (feed_listView.Mapper.Columns[e.Column].ColumnName == "Search" && !string.IsNullOrEmpty(feed.Search))
                {
                    ItemList.ShowSearchBar.State = true;
                }
                // A feed with recorded errors also has its URL passed to MainWindow.Navigate after
                // selection.
                if (SelectedFeed.Errors.Count > 0)
                {
                    GardadexApp.MainWindow.Navigate(SelectedFeed.Url, "feed test", true);
                }
                ItemList.EndFilter();
            }
        }

        /// <summary>
        /// Double-clicking any column other than 0, 1 or 3 switches the main window to list view if
        /// it is not already showing it.
        /// </summary>
        private void feed_listView_CellDoubleClick(object sender, CellMouseEventArgs e)
        {
            GardadexFeed feed = (GardadexFeed)e.Cell.Row.Tag;
            if (feed == null) return;
            if ((e.Cell.Index != 0 && e.Cell.Index != 1 && e.Cell.Index != 3) && GardadexApp.MainWindow.ViewMode != FeedBrowser3.ViewModeOptions.List)
            {
                GardadexApp.MainWindow.ViewMode = FeedBrowser3.ViewModeOptions.List;
            }
        }

        /// <summary>
        /// Down moves one row past the last entry in SelectedIndicies and Up one row before the
        /// first, and each stops at the end of the list. With no selection, Down picks the first
        /// row and Up the last. Escape clears SelectedFeed as a user Action, and Right is caught
        /// and ignored.
        /// </summary>
        private void feed_listView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (feed_listView.HasSelection)
                    {
                        int i = feed_listView.TableModel.Selections.SelectedIndicies[feed_listView.TableModel.Selections.Count - 1];
                        if (i != (feed_listView.Items.Count - 1))
                        {
                            feed_listView.TableModel.Selections.SelectCell(i + 1, 0);
                        }
                    }
                    else if (feed_listView.Items.Count > 0)
                    {
                        feed_listView.TableModel.Selections.SelectCell(0, 0);
                    }
                    feed_listView.ShowSelection();
                    feed_listView.Refresh();
                    break;
                case Keys.Up:
                    if (feed_listView.HasSelection)
                    {
                        int i = feed_listView.TableModel.Selections.SelectedIndicies[0];
                        if (i != 0)
                        {
                            feed_listView.TableModel.Selections.SelectCell(i - 1, 0);
                        }
                    }
                    else if (feed_listView.Items.Count > 0)
                    {
                        feed_listView.TableModel.Selections.SelectCell(feed_listView.Items.Count - 1, 0);
                    }
                    feed_listView.ShowSelection();
                    feed_listView.Refresh();
                    break;
                case Keys.Escape:
                    action = ActionType.Action;
                    SelectedFeed = null;
                    break;
                case Keys.Right:
                    break;
            }
        }

        /// <summary>
        /// Any earlier tip is disposed first, even when this feed has no errors. Only the first
        /// entry of feed.Errors is shown, with Message as the title and Details as the body, at the
        /// cursor. The native handle comes from ToolTip's non-public Handle property by reflection,
        /// and the message limits the width to max_width so that long details wrap.
        /// </summary>
        private void feed_listView_CellMouseEnter(object sender, CellMouseEventArgs e)
        {
            if (errorToolTip != null) errorToolTip.Dispose();
            GardadexFeed feed = (GardadexFeed)e.Cell.Row.Tag;
            int max_width = 350;
            if (feed.Errors.Count > 0)
            {
                Error error = null;
                // just show the first.
                foreach (Error err in feed.Errors.Values)
                {
                    error = err;
                    break;
                }
                errorToolTip = new ToolTip();
                errorToolTip.ToolTipIcon = ToolTipIcon.Warning;
                errorToolTip.ToolTipTitle = error.Message;
                IntPtr hWnd = (IntPtr)typeof(ToolTip).InvokeMember("Handle", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, errorToolTip, null);
                HandleRef hRef = new HandleRef(this, hWnd);
                // TTM_SETMAXTIPWIDTH
                GardadexApp.SendMessage(hRef, 1048u, System.IntPtr.Zero, new IntPtr(max_width));
                errorToolTip.Show(error.Details, feed_listView, feed_listView.PointToClient(Cursor.Position));
            }
        }

        private void feed_listView_CellMouseLeave(object sender, CellMouseEventArgs e)
        {
            if (errorToolTip != null)
            {
                errorToolTip.Dispose();
                errorToolTip = null;
            }
        }

        /// <summary>
        /// The Manually item is recognised by its Name; every other item is read through its Tag in
        /// minutes. For example, Tag "15" becomes 15 × 60000 = 900000 ms, used both as the saved
        /// schedule and as the timer interval. The checks are then redrawn from the saved value.
        /// </summary>
        internal void UpdateScheduleMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            if (tsmi.Name == "manuallyToolStripMenuItem")
            {
                update_timer.Stop();
                Settings.Default.UpdateSchedule = 0;
            }
            else
            {
                Settings.Default.UpdateSchedule = Convert.ToInt32((string)tsmi.Tag) * 60000;
                update_timer.Interval = Settings.Default.UpdateSchedule;
                if (!update_timer.Enabled) update_timer.Enabled = true;
            }
            UpdateUpdateScheduleMenu();
        }

        /// <summary>
        /// Intervals under one minute are ignored, so only schedules set from the menu (5 minutes,
        /// 300000 ms, and longer) do any work. When feed synchronisation is turned on in Settings,
        /// SynchronizeGoogleFeeds runs before RefreshAllFeeds.
        /// </summary>
        private void update_timer_Tick(object sender, EventArgs e)
        {
            if (update_timer.Interval < 60000) return;

            if (Settings.Default.UpdateSchedule == 0)
                throw new Exception("Update timer should not fire when set to manual mode.");

            if (Settings.Default.Google_SynchronizeFeeds)
            {
                GardadexApp.SynchronizeGoogleFeeds();
            }
            GardadexApp.RefreshAllFeeds();
        }

        /// <summary>
        /// Each tick advances the frame and draws it on the article pane's icon if the selected
        /// feed is updating. It also draws it in column 1 of each updating feed's row, or in column
        /// 2 when column 1 is hidden.
        /// </summary>
        private void animation_timer_Tick(object sender, EventArgs e)
        {
            current_frame++;
            current_frame = current_frame % 31;

            if (SelectedFeed != null && SelectedFeed.IsUpdating) ItemList.update_icon.Image = Spinner.Frames[current_frame];

            int column = feed_listView.ColumnModel.Columns[1].Visible ? 1 : 2;
            foreach (GardadexFeed feed in updatingFeeds)
            {
                // Removing from updatingFeeds invalidates the foreach enumerator, so the loop
                // stops at once and the remaining feeds are drawn on the next tick.
                if (feed.Deleted)
                {
                    updatingFeeds.Remove(feed);
                    break;
                }
                try
                {
                    // The empty catch skips a feed whose row LookupRow cannot find.
                    feed_listView.LookupRow(feed.Id).Cells[column].Image = Spinner.Frames[current_frame];
                }
                catch { }
            }
        }

        /// <summary>
        /// ModifierKeys must be exactly Control for RefreshAllFeeds(true); Ctrl+Shift takes the
        /// plain call. refreshFeeds_button uses this handler as well.
        /// </summary>
        private void refreshAll_button_Click(object sender, System.EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                GardadexApp.RefreshAllFeeds(true);
            }
            else
            {
                GardadexApp.RefreshAllFeeds();
            }
        }

        /// <summary>
        /// Deletes every unsubscribed feed once the user confirms with OK, or straight away when
        /// WarnOnCleanFeeds is off, because the || skips the dialog in that case. Each feed's
        /// Deleted flag is set before its delete command runs. The Clear Unsubscribed menu item
        /// shares this handler.
        /// </summary>
        private void cleanUp_button_Click(object sender, System.EventArgs e)
        {
            if (!Settings.Default.WarnOnCleanFeeds ||
              (MessageBox.Show("This command will delete all feeds you have not subscribed to (unsubscribed feeds appear gray)." +
              "\nThis operation cannot be undone." +
              "\n\nYou can disable this warning in General Options.",
              "Clear unsubscribed feeds?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK))
            {
                foreach (GardadexFeed feed in GardadexApp.FeedsList)
                {
                    if (!(bool)feed.AllowUpdates)
                    {
                        feed.Deleted = true;
                        feed.cmd_Delete.Execute();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the toggle, but refilters only once the database block has finished; before that,
        /// the block's own AddFeeds call filters with the saved value.
        /// </summary>
        private void subscribedFeeds_button_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ShowOnlySubscribedFeeds = subscribedFeeds_button.Checked;
            if (GardadexApp.dbInitBlock.State == BlockState.Finished)
            {
                FilterFeeds();
            }
        }

        private void FeedListViewer_SizeChanged(object sender, System.EventArgs e)
        {
            // The title bar has AutoSize turned off, so it is kept as wide as the control here.
            titleBar.Width = Width;
        }

        private void hideFeeds_button_Click(object sender, EventArgs e)
        {
            // Hides the pane through the main window's ShowFeedPane toggle rather than by hiding
            // this control directly.
            GardadexApp.MainWindow.ShowFeedPane.State = false;
        }

        private void importFeeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.MainWindow.ImportFeeds();
        }

        private void exportFeedsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.MainWindow.ExportFeeds();
        }

        private void refreshSubscribedFeedsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.RefreshAllFeeds(false);
        }

        private void refreshAllFeedsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.RefreshAllFeeds(true);
        }

        /// <summary>
        /// Entry point for a user-initiated selection: the setter raises its events with Action and
        /// then resets action to Reaction.
        /// </summary>
        public void SelectFeed(GardadexFeed feed)
        {
            this.action = FeedViewer.ActionType.Action;
            SelectedFeed = feed;
        }

        private void sampleFeedsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each sample item's Tag holds its feed URL and its Text holds the display name; both
            // go to MainWindow.NavigateFeed.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            string url = (string)menuItem.Tag;
            GardadexApp.MainWindow.NavigateFeed(url, menuItem.Text, true);
        }

        private void sampleFeedsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Runs on every opening, but only empty tooltips are filled, each with the item's Tag,
            // so items that already have their own text keep it.
            foreach (ToolStripItem item in sampleFeedsToolStripMenuItem.DropDownItems)
            {
                if (String.IsNullOrEmpty(item.ToolTipText))
                {
                    item.ToolTipText = (string)item.Tag;
                }
            }
        }

        private void cleanUpNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.CleaningDialog.ShowDialog();
        }

        private void suggestASampleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.MainWindow.Navigate("http://reader-forum.example/forum/forums/AddPost.aspx?ForumID=8", "Suggestion Form", true);
        }

        private void synchronizeWithGoogleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.SynchronizeGoogleFeeds();
        }

        /// <summary>
        /// The components container owns the context menu and both timers, so disposing it stops
        /// and releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private ToolStripContainer toolStripContainer1;
        private ListViewer feed_listView;
        private ToolStripButton refreshAll_button;
        private ContextMenuStrip feed_contextMenu;
        private ToolStripMenuItem manuallyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem every5MinutesToolStripMenuItem;
        private ToolStripMenuItem minutesToolStripMenuItem1;
        private ToolStripMenuItem minutesToolStripMenuItem2;
        private ToolStripMenuItem hourToolStripMenuItem;
        private ToolStripMenuItem hoursToolStripMenuItem;
        private ToolStripMenuItem hoursToolStripMenuItem1;
        private ToolStripMenuItem hoursToolStripMenuItem3;
        private ToolStripMenuItem dayToolStripMenuItem;
        private ToolStripMenuItem hoursToolStripMenuItem2;
        /// <summary>
        /// Created with no interval set; OnLoad and UpdateScheduleMenu_Click set it from
        /// UpdateSchedule.
        /// </summary>
        private System.Windows.Forms.Timer update_timer;
        /// <summary>
        /// Ticks at a nominal 20 ms, so one full cycle of the 31 spinner frames takes about 620 ms.
        /// </summary>
        private System.Windows.Forms.Timer animation_timer;
        private ToolStripStatusLabel feedList_statusLabel;
        private ToolStripButton cleanUp_button;
        private ToolStripButton subscribedFeeds_button;
        private ToolStripLabel every_label;
        private MenuStrip titleBar;
        private ToolStripButton hideFeeds_button;
        private ToolStripDropDownButton myFeeds_menu;
        private ToolStripMenuItem importFeeToolStripMenuItem;
        private ToolStripMenuItem exportFeedsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshSubscribedFeedsToolStripMenuItem;
        private ToolStripMenuItem refreshAllFeedsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem removeUnsubscribedFeedsToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem groupViewToolStripMenuItem;
        private ToolStripMenuItem listViewToolStripMenuItem;
        private ToolStripButton listView_button;
        private ToolStripButton groupView_button;
        internal ToolStripDropDownButton updateSchedule_menu;
        private ToolStripButton refreshFeeds_button;
        internal StatusStrip feed_statusStrip;
        private ToolStripMenuItem sampleFeedsToolStripMenuItem;
        private ToolStripMenuItem savageChickensToolStripMenuItem;
        private ToolStripMenuItem cleanUpNowToolStripMenuItem;
        private ToolStripMenuItem bBCNewsToolStripMenuItem;
        private ToolStripMenuItem cNNcomToolStripMenuItem;
        private ToolStripMenuItem gizmodoToolStripMenuItem;
        private ToolStripMenuItem slashdotToolStripMenuItem;
        private ToolStripMenuItem theRegisterToolStripMenuItem;
        private ToolStripMenuItem engagetToolStripMenuItem;
        private ToolStripMenuItem wiredToolStripMenuItem;
        private ToolStripMenuItem lifehackerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem suggestASampleToolStripMenuItem;
        private ToolStripMenuItem dilbertToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem synchronizeWithGoogleToolStripMenuItem;

        /// <summary>
        /// Builds the pane: a tool strip container with the title bar on top, the feed table in the
        /// middle and the status strip at the bottom. Schedule items carry their minutes as string
        /// Tags and sample items carry feed URLs as Tags, and the click handlers read both. My
        /// Feeds, Refresh and Clear Unsubscribed start disabled until the database block enables
        /// them, and the view-mode entries and the sync entry start hidden. The list's Mapper is
        /// null here; the constructor assigns it later.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedViewer));
            this.toolStripContainer1 = new ToolStripContainer();
            this.feed_statusStrip = new StatusStrip();
            this.subscribedFeeds_button = new ToolStripButton();
            this.updateSchedule_menu = new ToolStripDropDownButton();
            this.manuallyToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.every_label = new ToolStripLabel();
            this.every5MinutesToolStripMenuItem = new ToolStripMenuItem();
            this.minutesToolStripMenuItem1 = new ToolStripMenuItem();
            this.minutesToolStripMenuItem2 = new ToolStripMenuItem();
            this.hourToolStripMenuItem = new ToolStripMenuItem();
            this.hoursToolStripMenuItem = new ToolStripMenuItem();
            this.hoursToolStripMenuItem1 = new ToolStripMenuItem();
            this.hoursToolStripMenuItem3 = new ToolStripMenuItem();
            this.dayToolStripMenuItem = new ToolStripMenuItem();
            this.hoursToolStripMenuItem2 = new ToolStripMenuItem();
            this.feedList_statusLabel = new ToolStripStatusLabel();
            this.refreshAll_button = new ToolStripButton();
            this.cleanUp_button = new ToolStripButton();
            this.feed_listView = new ListViewer();
            this.titleBar = new MenuStrip();
            this.hideFeeds_button = new ToolStripButton();
            this.myFeeds_menu = new ToolStripDropDownButton();
            this.importFeeToolStripMenuItem = new ToolStripMenuItem();
            this.exportFeedsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.refreshSubscribedFeedsToolStripMenuItem = new ToolStripMenuItem();
            this.refreshAllFeedsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.synchronizeWithGoogleToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.cleanUpNowToolStripMenuItem = new ToolStripMenuItem();
            this.removeUnsubscribedFeedsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.groupViewToolStripMenuItem = new ToolStripMenuItem();
            this.listViewToolStripMenuItem = new ToolStripMenuItem();
            this.sampleFeedsToolStripMenuItem = new ToolStripMenuItem();
            this.bBCNewsToolStripMenuItem = new ToolStripMenuItem();
            this.cNNcomToolStripMenuItem = new ToolStripMenuItem();
            this.dilbertToolStripMenuItem = new ToolStripMenuItem();
            this.engagetToolStripMenuItem = new ToolStripMenuItem();
            this.gizmodoToolStripMenuItem = new ToolStripMenuItem();
            this.lifehackerToolStripMenuItem = new ToolStripMenuItem();
            this.theRegisterToolStripMenuItem = new ToolStripMenuItem();
            this.savageChickensToolStripMenuItem = new ToolStripMenuItem();
            this.slashdotToolStripMenuItem = new ToolStripMenuItem();
            this.wiredToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.suggestASampleToolStripMenuItem = new ToolStripMenuItem();
            this.listView_button = new ToolStripButton();
            this.groupView_button = new ToolStripButton();
            this.refreshFeeds_button = new ToolStripButton();
            this.feed_contextMenu = new ContextMenuStrip(this.components);
            this.update_timer = new System.Windows.Forms.Timer(this.components);
            this.animation_timer = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.feed_statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.feed_listView)).BeginInit();
            this.titleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.feed_statusStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.feed_listView);
            this.toolStripContainer1.ContentPanel.Size = new Size(466, 353);
            this.toolStripContainer1.Dock = DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new Size(466, 395);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.titleBar);
            // 
            // feed_statusStrip
            // 
            this.feed_statusStrip.Dock = DockStyle.None;
            this.feed_statusStrip.Items.AddRange(new ToolStripItem[] {
                this.subscribedFeeds_button,
                this.updateSchedule_menu,
                this.feedList_statusLabel,
                this.refreshAll_button,
                this.cleanUp_button});
            this.feed_statusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.feed_statusStrip.Location = new Point(0, 0);
            this.feed_statusStrip.Name = "feed_statusStrip";
            this.feed_statusStrip.RenderMode = ToolStripRenderMode.Professional;
            this.feed_statusStrip.ShowItemToolTips = true;
            this.feed_statusStrip.Size = new Size(466, 22);
            this.feed_statusStrip.SizingGrip = false;
            this.feed_statusStrip.TabIndex = 0;
            // 
            // subscribedFeeds_button
            // 
            this.subscribedFeeds_button.Alignment = ToolStripItemAlignment.Right;
            this.subscribedFeeds_button.AutoToolTip = false;
            this.subscribedFeeds_button.CheckOnClick = true;
            this.subscribedFeeds_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.subscribedFeeds_button.Image = ((Image)(resources.GetObject("subscribedFeeds_button.Image")));
            this.subscribedFeeds_button.ImageTransparentColor = Color.Magenta;
            this.subscribedFeeds_button.Name = "subscribedFeeds_button";
            this.subscribedFeeds_button.Size = new Size(23, 20);
            this.subscribedFeeds_button.Text = "Subscribed Feeds";
            this.subscribedFeeds_button.ToolTipText = "Show Only Subscribed Feeds";
            this.subscribedFeeds_button.CheckedChanged += new EventHandler(this.subscribedFeeds_button_CheckedChanged);
            // 
            // updateSchedule_menu
            // 
            this.updateSchedule_menu.Alignment = ToolStripItemAlignment.Right;
            this.updateSchedule_menu.AutoToolTip = false;
            this.updateSchedule_menu.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.updateSchedule_menu.DropDownItems.AddRange(new ToolStripItem[] {
                this.manuallyToolStripMenuItem,
                this.toolStripSeparator3,
                this.every_label,
                this.every5MinutesToolStripMenuItem,
                this.minutesToolStripMenuItem1,
                this.minutesToolStripMenuItem2,
                this.hourToolStripMenuItem,
                this.hoursToolStripMenuItem,
                this.hoursToolStripMenuItem1,
                this.hoursToolStripMenuItem3,
                this.dayToolStripMenuItem,
                this.hoursToolStripMenuItem2});
            this.updateSchedule_menu.Image = ((Image)(resources.GetObject("updateSchedule_menu.Image")));
            this.updateSchedule_menu.ImageTransparentColor = Color.Magenta;
            this.updateSchedule_menu.Name = "updateSchedule_menu";
            this.updateSchedule_menu.Size = new Size(29, 20);
            this.updateSchedule_menu.Text = "Refresh Schedule";
            this.updateSchedule_menu.ToolTipText = "Set Refresh Schedule";
            // 
            // manuallyToolStripMenuItem
            // 
            this.manuallyToolStripMenuItem.Name = "manuallyToolStripMenuItem";
            this.manuallyToolStripMenuItem.Size = new Size(170, 22);
            this.manuallyToolStripMenuItem.Text = "Manually (Offline)";
            this.manuallyToolStripMenuItem.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(167, 6);
            // 
            // every_label
            // 
            this.every_label.ForeColor = Color.DarkGray;
            this.every_label.Name = "every_label";
            this.every_label.Size = new Size(38, 15);
            this.every_label.Text = "Every:";
            // 
            // every5MinutesToolStripMenuItem
            // 
            this.every5MinutesToolStripMenuItem.Name = "every5MinutesToolStripMenuItem";
            this.every5MinutesToolStripMenuItem.Size = new Size(170, 22);
            this.every5MinutesToolStripMenuItem.Tag = "5";
            this.every5MinutesToolStripMenuItem.Text = "5 Minutes";
            this.every5MinutesToolStripMenuItem.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // minutesToolStripMenuItem1
            // 
            this.minutesToolStripMenuItem1.Name = "minutesToolStripMenuItem1";
            this.minutesToolStripMenuItem1.Size = new Size(170, 22);
            this.minutesToolStripMenuItem1.Tag = "15";
            this.minutesToolStripMenuItem1.Text = "15 Minutes";
            this.minutesToolStripMenuItem1.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // minutesToolStripMenuItem2
            // 
            this.minutesToolStripMenuItem2.Name = "minutesToolStripMenuItem2";
            this.minutesToolStripMenuItem2.Size = new Size(170, 22);
            this.minutesToolStripMenuItem2.Tag = "30";
            this.minutesToolStripMenuItem2.Text = "30 Minutes";
            this.minutesToolStripMenuItem2.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // hourToolStripMenuItem
            // 
            this.hourToolStripMenuItem.Name = "hourToolStripMenuItem";
            this.hourToolStripMenuItem.Size = new Size(170, 22);
            this.hourToolStripMenuItem.Tag = "60";
            this.hourToolStripMenuItem.Text = "1 Hour";
            this.hourToolStripMenuItem.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // hoursToolStripMenuItem
            // 
            this.hoursToolStripMenuItem.Name = "hoursToolStripMenuItem";
            this.hoursToolStripMenuItem.Size = new Size(170, 22);
            this.hoursToolStripMenuItem.Tag = "120";
            this.hoursToolStripMenuItem.Text = "2 Hours";
            this.hoursToolStripMenuItem.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // hoursToolStripMenuItem1
            // 
            this.hoursToolStripMenuItem1.Name = "hoursToolStripMenuItem1";
            this.hoursToolStripMenuItem1.Size = new Size(170, 22);
            this.hoursToolStripMenuItem1.Tag = "240";
            this.hoursToolStripMenuItem1.Text = "4 Hours";
            this.hoursToolStripMenuItem1.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // hoursToolStripMenuItem3
            // 
            this.hoursToolStripMenuItem3.Name = "hoursToolStripMenuItem3";
            this.hoursToolStripMenuItem3.Size = new Size(170, 22);
            this.hoursToolStripMenuItem3.Tag = "480";
            this.hoursToolStripMenuItem3.Text = "8 Hours";
            this.hoursToolStripMenuItem3.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // dayToolStripMenuItem
            // 
            this.dayToolStripMenuItem.Name = "dayToolStripMenuItem";
            this.dayToolStripMenuItem.Size = new Size(170, 22);
            this.dayToolStripMenuItem.Tag = "720";
            this.dayToolStripMenuItem.Text = "12 Hours";
            this.dayToolStripMenuItem.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // hoursToolStripMenuItem2
            // 
            this.hoursToolStripMenuItem2.Name = "hoursToolStripMenuItem2";
            this.hoursToolStripMenuItem2.Size = new Size(170, 22);
            this.hoursToolStripMenuItem2.Tag = "1440";
            this.hoursToolStripMenuItem2.Text = "24 Hours";
            this.hoursToolStripMenuItem2.Click += new EventHandler(this.UpdateScheduleMenu_Click);
            // 
            // feedList_statusLabel
            // 
            this.feedList_statusLabel.Margin = new Padding(0, 3, 10, 2);
            this.feedList_statusLabel.Name = "feedList_statusLabel";
            this.feedList_statusLabel.Overflow = ToolStripItemOverflow.Never;
            this.feedList_statusLabel.Size = new Size(37, 17);
            this.feedList_statusLabel.Text = "Feeds";
            // 
            // refreshAll_button
            // 
            this.refreshAll_button.AutoToolTip = false;
            this.refreshAll_button.Enabled = false;
            this.refreshAll_button.Image = ((Image)(resources.GetObject("refreshAll_button.Image")));
            this.refreshAll_button.ImageTransparentColor = Color.Magenta;
            this.refreshAll_button.Name = "refreshAll_button";
            this.refreshAll_button.Size = new Size(66, 20);
            this.refreshAll_button.Text = "Refresh";
            this.refreshAll_button.ToolTipText = "Refresh subscribed feeds.\r\n(Hold control to include unsubscribed feeds.)";
            this.refreshAll_button.Visible = false;
            this.refreshAll_button.Click += new EventHandler(this.refreshAll_button_Click);
            // 
            // cleanUp_button
            // 
            this.cleanUp_button.AutoToolTip = false;
            this.cleanUp_button.Enabled = false;
            this.cleanUp_button.Image = ((Image)(resources.GetObject("cleanUp_button.Image")));
            this.cleanUp_button.ImageTransparentColor = Color.Magenta;
            this.cleanUp_button.Name = "cleanUp_button";
            this.cleanUp_button.Size = new Size(129, 20);
            this.cleanUp_button.Text = "Clear Unsubscribed";
            this.cleanUp_button.ToolTipText = "Remove all unsubscribed feeds.";
            this.cleanUp_button.Click += new EventHandler(this.cleanUp_button_Click);
            // 
            // feed_listView
            // 
            this.feed_listView.AllowSelectAll = true;
            this.feed_listView.AlternatingRowColor = Color.FromArgb(240, 240, 236);
            this.feed_listView.Dock = DockStyle.Fill;
            this.feed_listView.EditStartAction = EditStartAction.None;
            this.feed_listView.FocusOnMouseWheel = false;
            this.feed_listView.FocusOnToolTip = false;
            this.feed_listView.FullRowSelect = true;
            this.feed_listView.HeaderFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.feed_listView.HoverTime = 400;
            this.feed_listView.Location = new Point(0, 0);
            this.feed_listView.ManualSelection = true;
            this.feed_listView.Mapper = null;
            this.feed_listView.Name = "feed_listView";
            this.feed_listView.NoItemsText = "You are not subscribed to any feeds.";
            this.feed_listView.SelectionBackColor = Color.FromArgb(131, 144, 179);
            this.feed_listView.ShowFocusRectangle = false;
            this.feed_listView.Size = new Size(466, 353);
            this.feed_listView.SortedColumnBackColor = Color.Transparent;
            this.feed_listView.TabIndex = 1;
            this.feed_listView.Text = "listView1";
            this.feed_listView.ToolTipDelay = 400;
            this.feed_listView.UnfocusedSelectionBackColor = Color.FromArgb(184, 191, 211);
            this.feed_listView.UseNewToolTips = true;
            this.feed_listView.CellDoubleClick += new CellMouseEventHandler(this.feed_listView_CellDoubleClick);
            this.feed_listView.CellMouseEnter += new CellMouseEventHandler(this.feed_listView_CellMouseEnter);
            this.feed_listView.CellMouseLeave += new CellMouseEventHandler(this.feed_listView_CellMouseLeave);
            this.feed_listView.MouseDown += new MouseEventHandler(this.feed_listView_MouseDown);
            this.feed_listView.KeyDown += new KeyEventHandler(this.feed_listView_KeyDown);
            this.feed_listView.CellMouseDown += new CellMouseEventHandler(this.feed_listView_CellMouseDown);
            // 
            // titleBar
            // 
            this.titleBar.AutoSize = false;
            this.titleBar.Dock = DockStyle.None;
            this.titleBar.Items.AddRange(new ToolStripItem[] {
                this.hideFeeds_button,
                this.myFeeds_menu,
                this.listView_button,
                this.groupView_button,
                this.refreshFeeds_button});
            this.titleBar.Location = new Point(3, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Padding = new Padding(0);
            this.titleBar.RenderMode = ToolStripRenderMode.Professional;
            this.titleBar.ShowItemToolTips = true;
            this.titleBar.Size = new Size(147, 20);
            this.titleBar.Stretch = false;
            this.titleBar.TabIndex = 4;
            // 
            // hideFeeds_button
            // 
            this.hideFeeds_button.Alignment = ToolStripItemAlignment.Right;
            this.hideFeeds_button.AutoSize = false;
            this.hideFeeds_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.hideFeeds_button.Image = ((Image)(resources.GetObject("hideFeeds_button.Image")));
            this.hideFeeds_button.ImageScaling = ToolStripItemImageScaling.None;
            this.hideFeeds_button.ImageTransparentColor = Color.Magenta;
            this.hideFeeds_button.Margin = new Padding(0, 0, 2, 0);
            this.hideFeeds_button.Name = "hideFeeds_button";
            this.hideFeeds_button.Size = new Size(16, 16);
            this.hideFeeds_button.Text = "Hide Feeds";
            this.hideFeeds_button.Click += new EventHandler(this.hideFeeds_button_Click);
            // 
            // myFeeds_menu
            // 
            this.myFeeds_menu.AutoToolTip = false;
            this.myFeeds_menu.DropDownItems.AddRange(new ToolStripItem[] {
                this.importFeeToolStripMenuItem,
                this.exportFeedsToolStripMenuItem,
                this.toolStripSeparator1,
                this.refreshSubscribedFeedsToolStripMenuItem,
                this.refreshAllFeedsToolStripMenuItem,
                this.toolStripSeparator6,
                this.synchronizeWithGoogleToolStripMenuItem,
                this.toolStripSeparator2,
                this.cleanUpNowToolStripMenuItem,
                this.removeUnsubscribedFeedsToolStripMenuItem,
                this.toolStripSeparator4,
                this.viewToolStripMenuItem,
                this.sampleFeedsToolStripMenuItem});
            this.myFeeds_menu.Enabled = false;
            this.myFeeds_menu.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.myFeeds_menu.Image = ((Image)(resources.GetObject("myFeeds_menu.Image")));
            this.myFeeds_menu.ImageScaling = ToolStripItemImageScaling.None;
            this.myFeeds_menu.ImageTransparentColor = Color.Magenta;
            this.myFeeds_menu.Margin = new Padding(0);
            this.myFeeds_menu.Name = "myFeeds_menu";
            this.myFeeds_menu.Size = new Size(89, 20);
            this.myFeeds_menu.Text = "My Feeds";
            // 
            // importFeeToolStripMenuItem
            // 
            this.importFeeToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.importFeeToolStripMenuItem.Image = ((Image)(resources.GetObject("importFeeToolStripMenuItem.Image")));
            this.importFeeToolStripMenuItem.Name = "importFeeToolStripMenuItem";
            this.importFeeToolStripMenuItem.Size = new Size(229, 22);
            this.importFeeToolStripMenuItem.Text = "Import...";
            this.importFeeToolStripMenuItem.ToolTipText = "Import feeds from an OPML file.";
            this.importFeeToolStripMenuItem.Click += new EventHandler(this.importFeeToolStripMenuItem_Click);
            // 
            // exportFeedsToolStripMenuItem
            // 
            this.exportFeedsToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.exportFeedsToolStripMenuItem.Image = ((Image)(resources.GetObject("exportFeedsToolStripMenuItem.Image")));
            this.exportFeedsToolStripMenuItem.Name = "exportFeedsToolStripMenuItem";
            this.exportFeedsToolStripMenuItem.Size = new Size(229, 22);
            this.exportFeedsToolStripMenuItem.Text = "Export...";
            this.exportFeedsToolStripMenuItem.ToolTipText = "Export feeds to an OPML file.";
            this.exportFeedsToolStripMenuItem.Click += new EventHandler(this.exportFeedsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(226, 6);
            // 
            // refreshSubscribedFeedsToolStripMenuItem
            // 
            this.refreshSubscribedFeedsToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.refreshSubscribedFeedsToolStripMenuItem.Image = Resources.arrow_refresh;
            this.refreshSubscribedFeedsToolStripMenuItem.Name = "refreshSubscribedFeedsToolStripMenuItem";
            this.refreshSubscribedFeedsToolStripMenuItem.Size = new Size(229, 22);
            this.refreshSubscribedFeedsToolStripMenuItem.Text = "Refresh";
            this.refreshSubscribedFeedsToolStripMenuItem.ToolTipText = "Refresh subscribed feeds.";
            this.refreshSubscribedFeedsToolStripMenuItem.Click += new EventHandler(this.refreshSubscribedFeedsToolStripMenuItem_Click);
            // 
            // refreshAllFeedsToolStripMenuItem
            // 
            this.refreshAllFeedsToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.refreshAllFeedsToolStripMenuItem.Image = Resources.arrow_refresh;
            this.refreshAllFeedsToolStripMenuItem.Name = "refreshAllFeedsToolStripMenuItem";
            this.refreshAllFeedsToolStripMenuItem.Size = new Size(229, 22);
            this.refreshAllFeedsToolStripMenuItem.Text = "Refresh All";
            this.refreshAllFeedsToolStripMenuItem.ToolTipText = "Refresh all feeds.";
            this.refreshAllFeedsToolStripMenuItem.Click += new EventHandler(this.refreshAllFeedsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(226, 6);
            this.toolStripSeparator6.Visible = false;
            // 
            // synchronizeWithGoogleToolStripMenuItem
            // 
            this.synchronizeWithGoogleToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.synchronizeWithGoogleToolStripMenuItem.Image = Resources.google_reader;
            this.synchronizeWithGoogleToolStripMenuItem.Name = "synchronizeWithGoogleToolStripMenuItem";
            this.synchronizeWithGoogleToolStripMenuItem.Size = new Size(229, 22);
            this.synchronizeWithGoogleToolStripMenuItem.Text = "Synchronize with Google Reader";
            this.synchronizeWithGoogleToolStripMenuItem.Visible = false;
            this.synchronizeWithGoogleToolStripMenuItem.Click += new EventHandler(this.synchronizeWithGoogleToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(226, 6);
            // 
            // cleanUpNowToolStripMenuItem
            // 
            this.cleanUpNowToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cleanUpNowToolStripMenuItem.Image = ((Image)(resources.GetObject("cleanUpNowToolStripMenuItem.Image")));
            this.cleanUpNowToolStripMenuItem.Name = "cleanUpNowToolStripMenuItem";
            this.cleanUpNowToolStripMenuItem.Size = new Size(229, 22);
            this.cleanUpNowToolStripMenuItem.Text = "Clean Up Now";
            this.cleanUpNowToolStripMenuItem.Click += new EventHandler(this.cleanUpNowToolStripMenuItem_Click);
            // 
            // removeUnsubscribedFeedsToolStripMenuItem
            // 
            this.removeUnsubscribedFeedsToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.removeUnsubscribedFeedsToolStripMenuItem.Image = ((Image)(resources.GetObject("removeUnsubscribedFeedsToolStripMenuItem.Image")));
            this.removeUnsubscribedFeedsToolStripMenuItem.Name = "removeUnsubscribedFeedsToolStripMenuItem";
            this.removeUnsubscribedFeedsToolStripMenuItem.Size = new Size(229, 22);
            this.removeUnsubscribedFeedsToolStripMenuItem.Text = "Clear Unsubscribed";
            this.removeUnsubscribedFeedsToolStripMenuItem.ToolTipText = "Remove all unsubscribed feeds from your feeds list.";
            this.removeUnsubscribedFeedsToolStripMenuItem.Click += new EventHandler(this.cleanUp_button_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(226, 6);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.groupViewToolStripMenuItem,
                this.listViewToolStripMenuItem});
            this.viewToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new Size(229, 22);
            this.viewToolStripMenuItem.Text = "View Mode";
            this.viewToolStripMenuItem.Visible = false;
            // 
            // groupViewToolStripMenuItem
            // 
            this.groupViewToolStripMenuItem.Name = "groupViewToolStripMenuItem";
            this.groupViewToolStripMenuItem.Size = new Size(128, 22);
            this.groupViewToolStripMenuItem.Text = "Group View";
            // 
            // listViewToolStripMenuItem
            // 
            this.listViewToolStripMenuItem.Name = "listViewToolStripMenuItem";
            this.listViewToolStripMenuItem.Size = new Size(128, 22);
            this.listViewToolStripMenuItem.Text = "List View";
            // 
            // sampleFeedsToolStripMenuItem
            // 
            this.sampleFeedsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.bBCNewsToolStripMenuItem,
                this.cNNcomToolStripMenuItem,
                this.dilbertToolStripMenuItem,
                this.engagetToolStripMenuItem,
                this.gizmodoToolStripMenuItem,
                this.lifehackerToolStripMenuItem,
                this.theRegisterToolStripMenuItem,
                this.savageChickensToolStripMenuItem,
                this.slashdotToolStripMenuItem,
                this.wiredToolStripMenuItem,
                this.toolStripSeparator5,
                this.suggestASampleToolStripMenuItem});
            this.sampleFeedsToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.sampleFeedsToolStripMenuItem.Image = ((Image)(resources.GetObject("sampleFeedsToolStripMenuItem.Image")));
            this.sampleFeedsToolStripMenuItem.Name = "sampleFeedsToolStripMenuItem";
            this.sampleFeedsToolStripMenuItem.Size = new Size(229, 22);
            this.sampleFeedsToolStripMenuItem.Text = "Sample Feeds";
            this.sampleFeedsToolStripMenuItem.DropDownOpening += new EventHandler(this.sampleFeedsToolStripMenuItem_DropDownOpening);
            // 
            // bBCNewsToolStripMenuItem
            // 
            this.bBCNewsToolStripMenuItem.Name = "bBCNewsToolStripMenuItem";
            this.bBCNewsToolStripMenuItem.Size = new Size(168, 22);
            this.bBCNewsToolStripMenuItem.Tag = "http://newsrss.bbc.co.uk/rss/newsonline_world_edition/front_page/rss.xml";
            this.bBCNewsToolStripMenuItem.Text = "BBC News";
            this.bBCNewsToolStripMenuItem.ToolTipText = "News from the world’s largest broadcasting corporation.";
            this.bBCNewsToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // cNNcomToolStripMenuItem
            // 
            this.cNNcomToolStripMenuItem.Name = "cNNcomToolStripMenuItem";
            this.cNNcomToolStripMenuItem.Size = new Size(168, 22);
            this.cNNcomToolStripMenuItem.Tag = "http://rss.cnn.com/rss/edition.rss";
            this.cNNcomToolStripMenuItem.Text = "CNN.com";
            this.cNNcomToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // dilbertToolStripMenuItem
            // 
            this.dilbertToolStripMenuItem.Name = "dilbertToolStripMenuItem";
            this.dilbertToolStripMenuItem.Size = new Size(168, 22);
            this.dilbertToolStripMenuItem.Tag = "http://feeds.feedburner.com/tapestrydilbert";
            this.dilbertToolStripMenuItem.Text = "Dilbert";
            this.dilbertToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // engagetToolStripMenuItem
            // 
            this.engagetToolStripMenuItem.Image = ((Image)(resources.GetObject("engagetToolStripMenuItem.Image")));
            this.engagetToolStripMenuItem.Name = "engagetToolStripMenuItem";
            this.engagetToolStripMenuItem.Size = new Size(168, 22);
            this.engagetToolStripMenuItem.Tag = "http://www.engadget.com/rss.xml";
            this.engagetToolStripMenuItem.Text = "Engadget";
            this.engagetToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // gizmodoToolStripMenuItem
            // 
            this.gizmodoToolStripMenuItem.Name = "gizmodoToolStripMenuItem";
            this.gizmodoToolStripMenuItem.Size = new Size(168, 22);
            this.gizmodoToolStripMenuItem.Tag = "http://gizmodo.com/index.xml";
            this.gizmodoToolStripMenuItem.Text = "Gizmodo";
            this.gizmodoToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // lifehackerToolStripMenuItem
            // 
            this.lifehackerToolStripMenuItem.Name = "lifehackerToolStripMenuItem";
            this.lifehackerToolStripMenuItem.Size = new Size(168, 22);
            this.lifehackerToolStripMenuItem.Tag = "http://lifehacker.com/index.xml";
            this.lifehackerToolStripMenuItem.Text = "Lifehacker";
            this.lifehackerToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // theRegisterToolStripMenuItem
            // 
            this.theRegisterToolStripMenuItem.Name = "theRegisterToolStripMenuItem";
            this.theRegisterToolStripMenuItem.Size = new Size(168, 22);
            this.theRegisterToolStripMenuItem.Tag = "http://www.theregister.co.uk/headlines.rss";
            this.theRegisterToolStripMenuItem.Text = "The Register";
            this.theRegisterToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // savageChickensToolStripMenuItem
            // 
            this.savageChickensToolStripMenuItem.Image = ((Image)(resources.GetObject("savageChickensToolStripMenuItem.Image")));
            this.savageChickensToolStripMenuItem.Name = "savageChickensToolStripMenuItem";
            this.savageChickensToolStripMenuItem.Size = new Size(168, 22);
            this.savageChickensToolStripMenuItem.Tag = "http://www.savagechickens.com/blog/atom.xml";
            this.savageChickensToolStripMenuItem.Text = "Savage Chickens";
            this.savageChickensToolStripMenuItem.ToolTipText = "A hilarious daily comic written on sticky notes by Doug Savage.";
            this.savageChickensToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // slashdotToolStripMenuItem
            // 
            this.slashdotToolStripMenuItem.Name = "slashdotToolStripMenuItem";
            this.slashdotToolStripMenuItem.Size = new Size(168, 22);
            this.slashdotToolStripMenuItem.Tag = "http://rss.slashdot.org/Slashdot/slashdot";
            this.slashdotToolStripMenuItem.Text = "Slashdot";
            this.slashdotToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // wiredToolStripMenuItem
            // 
            this.wiredToolStripMenuItem.Name = "wiredToolStripMenuItem";
            this.wiredToolStripMenuItem.Size = new Size(168, 22);
            this.wiredToolStripMenuItem.Tag = "http://feeds.wired.com/wired/index";
            this.wiredToolStripMenuItem.Text = "Wired";
            this.wiredToolStripMenuItem.Click += new EventHandler(this.sampleFeedsToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(165, 6);
            // 
            // suggestASampleToolStripMenuItem
            // 
            this.suggestASampleToolStripMenuItem.Name = "suggestASampleToolStripMenuItem";
            this.suggestASampleToolStripMenuItem.Size = new Size(168, 22);
            this.suggestASampleToolStripMenuItem.Text = "Have a suggestion?";
            this.suggestASampleToolStripMenuItem.ToolTipText = "Want to see a feed listed in the samples? Click here!";
            this.suggestASampleToolStripMenuItem.Click += new EventHandler(this.suggestASampleToolStripMenuItem_Click);
            // 
            // listView_button
            // 
            this.listView_button.Alignment = ToolStripItemAlignment.Right;
            this.listView_button.AutoSize = false;
            this.listView_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.listView_button.Image = ((Image)(resources.GetObject("listView_button.Image")));
            this.listView_button.ImageTransparentColor = Color.Magenta;
            this.listView_button.Margin = new Padding(0, 0, 2, 0);
            this.listView_button.Name = "listView_button";
            this.listView_button.Size = new Size(20, 20);
            this.listView_button.Text = "List View";
            this.listView_button.Visible = false;
            // 
            // groupView_button
            // 
            this.groupView_button.Alignment = ToolStripItemAlignment.Right;
            this.groupView_button.AutoSize = false;
            this.groupView_button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.groupView_button.Image = ((Image)(resources.GetObject("groupView_button.Image")));
            this.groupView_button.ImageTransparentColor = Color.Magenta;
            this.groupView_button.Margin = new Padding(0);
            this.groupView_button.Name = "groupView_button";
            this.groupView_button.Size = new Size(20, 20);
            this.groupView_button.Text = "Group View";
            this.groupView_button.Visible = false;
            // 
            // refreshFeeds_button
            // 
            this.refreshFeeds_button.Alignment = ToolStripItemAlignment.Right;
            this.refreshFeeds_button.AutoSize = false;
            this.refreshFeeds_button.AutoToolTip = false;
            this.refreshFeeds_button.Image = Resources.pi_refresh_10;
            this.refreshFeeds_button.ImageScaling = ToolStripItemImageScaling.None;
            this.refreshFeeds_button.ImageTransparentColor = Color.Magenta;
            this.refreshFeeds_button.Margin = new Padding(0);
            this.refreshFeeds_button.Name = "refreshFeeds_button";
            this.refreshFeeds_button.Size = new Size(63, 18);
            this.refreshFeeds_button.Text = "Refresh";
            this.refreshFeeds_button.ToolTipText = "Refresh Subscribed Feeds";
            this.refreshFeeds_button.Click += new EventHandler(this.refreshAll_button_Click);
            // 
            // feed_contextMenu
            // 
            this.feed_contextMenu.Name = "feed_contextMenu";
            this.feed_contextMenu.Size = new Size(61, 4);
            this.feed_contextMenu.Closing += new ToolStripDropDownClosingEventHandler(this.feed_contextMenu_Closing);
            // 
            // update_timer
            // 
            this.update_timer.Tick += new EventHandler(this.update_timer_Tick);
            // 
            // animation_timer
            // 
            this.animation_timer.Interval = 20;
            this.animation_timer.Tick += new EventHandler(this.animation_timer_Tick);
            // 
            // FeedViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FeedViewer";
            this.Size = new Size(466, 395);
            this.SizeChanged += new EventHandler(this.FeedListViewer_SizeChanged);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.feed_statusStrip.ResumeLayout(false);
            this.feed_statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.feed_listView)).EndInit();
            this.titleBar.ResumeLayout(false);
            this.titleBar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
