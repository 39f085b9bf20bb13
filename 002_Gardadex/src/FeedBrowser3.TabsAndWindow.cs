/*
 * Handles the main window's tabbed browser panes, its system tray presence, the global hotkey, the
 * search-module menu and the address box, and saves window and tab state on shutdown. Feeds report
 * changes through a string-keyed signal that drives the tray text, the menus and a background
 * worker that animates the tray icon while any feed is updating. Settings.Default is the shared
 * store: handlers write window size, location, state, open tabs and the chosen search module into
 * it, and SaveState writes it out. A tray balloon does nothing by itself when clicked;
 * balloonAction is set just before each balloon is shown and picks what the click does. Closing
 * either hides the window to the tray or runs the full shutdown, depending on whether
 * GardadexApp.Exiting was set before Close was called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using LapDog.LiveObjects;

using Lapdog.CodeBlocks;

using Gardadex.Properties;

namespace Gardadex
{
    public partial class FeedBrowser3 : Form
    {
        /// <summary>
        /// This builds the feed summary for all the items
        /// that is in the html file that contains it.  
        /// </summary>
        /// <param name="feed"></param>
        /// <param name="tab"></param>
        public void BuildFeedSummary(GardadexFeed feed, BrowserPane tab)
        {

            
            // A null feed leaves the tab untouched; otherwise the feed's table is loaded before
            // its HTML is generated.
            if (feed == null)
                return;

            feed.LoadTable();

            // Each feed gets one summary file, named from its Id, so a feed with Id 7 always
            // writes "feed7.html" under the temp folder, and a rebuild replaces it.
            FileInfo file = new FileInfo(GardadexApp.TempFolder + "feed" + feed.Id + ".html");

            try
            {
                // The old file is deleted so that CreateText starts from an empty file.
                if (file.Exists)
                    file.Delete();

                using (StreamWriter text = file.CreateText())
                {
                    text.Write(GardadexApp.HtmlWrapBodyForSummary(
                        GardadexApp.GenerateHtml(feed, false),
                        GardadexApp.HtmlEncode(feed.Title	+ " [Corkboard]")));

                    text.Flush();
                    text.Close();
                }
            }
            catch (Exception e)
            {
                // A write failure only shows the message; control still falls through to the
                // navigation below with the same path.
                MessageBox.Show(e.Message);
            }

            // The tab's TargetFeed is set after navigating, and SaveTabState later reads it to
            // record which feed this tab shows.
            tab.Navigate(file.FullName, feed.Title + " [Corkboard]", true, false, false);
            tab.TargetFeed = feed;
        }

        private BrowserPane GetTabForNavigation(bool newTab, bool passive)
        {
            // A new tab is made when the caller asks for one, when no pane is current, or when the
            // view is in List mode; in every other case the current pane is reused.
            if (newTab || CurrentBrowserPane == null || ViewMode == ViewModeOptions.List)
                return CreateTab(passive);
            
            else
                return CurrentBrowserPane;
        }

        #region Tabs

        public BrowserPane GetTabFromUrl(string url)
        {
            // A null or empty url matches no tab.
            if (String.IsNullOrEmpty(url))
                return null;

            try
            {
                // The text is turned into a Uri first, so a tab matches on Uri equality and not on
                // the exact string it was opened with.
                Uri urlUri = GardadexApp.CreateUri(url);

                foreach (MdiTabControl.TabPage page in TabPanel.TabPages)
                {
                    // Each page's Form is expected to be a BrowserPane; any exception here,
                    // including a failed cast or a bad url, ends the search with null through the
                    // catch.
                    if (((page.Form) as BrowserPane).Url == urlUri)
                        return (page.Form as BrowserPane);
                }

                return null;
            }

            catch { return null; }
        }

        #endregion

        private void feedListViewer1_FeedsAdded(FeedViewer sender, FeedViewer.FeedsAddedEventArgs e)
        {
            foreach (var feed in e.AddedFeeds)
            {
                // Each added feed is subscribed here, so new feeds take part in tray updates and
                // the spinner.
                RegisterFeed(feed);
            }
        }

        public void RegisterFeed(GardadexFeed feed)
        {
            // Every call adds one more handler, so a feed registered twice gets each signal twice.
            feed.SignalUpdate += new UpdateDelegate(feed_SignalUpdate);

            // A feed that is already updating when registered starts the tray spinner at once,
            // because its "IsUpdating" signal may have gone out before this subscription existed.
            if (feed.IsUpdating && !tray_worker.IsBusy)
                tray_worker.RunWorkerAsync();
        }

        private void keyboardHook_KeyDown(object sender, KeyEventArgs e)
        {
            // The configured key matches only when the held modifiers are exactly the configured
            // set. With Ctrl and Alt enabled the required value is Control|Alt, so Ctrl+Alt+Shift
            // with that key does not match. The mail-launch key also matches when only Ctrl is
            // held, or at any time when the override setting is on.
            if (((int)e.KeyCode == Settings.Default.HotKey && 
                (int)ModifierKeys == (
                    (Settings.Default.HotKeyCtrl ? (int)Keys.Control : 0) | 
                    (Settings.Default.HotKeyShift ? (int)Keys.Shift : 0) | 
                    (Settings.Default.HotKeyAlt ? (int)Keys.Alt : 0)
                )) || 
                (e.KeyCode == Keys.LaunchMail && 
                (ModifierKeys == Keys.Control || Settings.Default.HotKeyOverrideEmailKey)))
            {
                // The hotkey works as a toggle: it hides the window while this form is active and
                // otherwise brings it forward.
                if (ActiveForm == this)
                    Hide();

                else
                {
                    BringToFront();
                    // Only the bring-forward branch marks the key as handled.
                    e.Handled = true;
                }
            }
        }

        public void ResetKeyboardHook()
        {
            // The hook runs while either the hotkey or the mail-key override is on, and is stopped
            // when both are off.
            if (Settings.Default.HotKeyEnabled || Settings.Default.HotKeyOverrideEmailKey)
            {
                keyboardHook.Start(false, true);
            }

            else
            {
                keyboardHook.Stop();
            }
        }

        public void BringToFront()
        {
            // A visible window that is not minimized is minimized first, so RestoreState always
            // takes its restore branch and returns the window to the saved Settings WindowState.
            if (WindowState != FormWindowState.Minimized && Visible)
                WindowState = FormWindowState.Minimized;
        
            RestoreState();
            
            // The form's handle is given to SetForegroundWindow after it has been shown and
            // activated.
            SetForegroundWindow(this.Handle);

            return;
        }

        public void BuildSearchMenu()
        {

            // The menu is rebuilt from the start each time, so calling this again after the
            // modules change leaves no stale entries.
            search_menuStrip.Items.Clear();

            ToolStripLabel noneInstalled;

            // With no modules, only a gray label is added and nothing is clicked, so the search
            // button keeps whatever image, tooltip and Tag it had before.
            if (searchModules.Count == 0)
            {
                noneInstalled = new ToolStripLabel("No Search Modules Installed");
                noneInstalled.ForeColor = System.Drawing.Color.DarkGray;
                search_menuStrip.Items.Add(noneInstalled);
                return;
            }

            ToolStripMenuItem item;

            foreach (SearchModule module in searchModules)
            {
                item = new ToolStripMenuItem(module.Name);

                try
                {
                    // The module's icon is asked for at 16 by 16 pixels; if that conversion
                    // throws, the stock search image is used.
                    item.Image = new System.Drawing.Icon(module.Icon, 16, 16).ToBitmap();
                }
                catch
                {
                    item.Image = Properties.Resources.system_search;
                }

                // Name is set to the module's name so the default module can be found by name
                // through the Items indexer below.
                item.Name = module.Name;
                // The module goes in Tag, where searchItem_Click reads it and hands it to the
                // search button.
                item.Tag = module;
                item.Click += new EventHandler(searchItem_Click);
                item.ToolTipText = module.Description;

                search_menuStrip.Items.Add(item);
            }

            search_menuStrip.Items.Add(new ToolStripSeparator());
            // The "Custom..." entry has no module in its Tag, so the check below will not select
            // it as a default.
            search_menuStrip.Items.Add(new ToolStripMenuItem("Custom...", null,
                new EventHandler(customSearchToolStripMenuItem_Click)));

            // The default module is looked up by name. If no module has that name, the first item
            // is clicked instead. When modules exist, that first item is a module, never the
            // separator.
            try
            {
                // An unknown name gives a null item, so reading Tag throws and the catch clicks
                // the first item. A name that matches a non-menu item fails the cast and ends up
                // in the same catch.
                item = (ToolStripMenuItem)search_menuStrip.Items[Settings.Default.DefaultSearchModule];
                (item.Tag is SearchModule ? item : search_menuStrip.Items[0]).PerformClick();
            }
            catch
            {
                search_menuStrip.Items[0].PerformClick();
            }
        }

        private void BuildFavoritesMenu()
        {
            // The two fixed commands and a separator always come first; LoadFavorites then adds
            // the saved bookmarks after them.
            bookmarksToolStripMenuItem.DropDownItems.Clear();

            bookmarksToolStripMenuItem.DropDownItems.Add("Bookmark this Page...", Resources.add_bookmark, new EventHandler(addBookmarkToolStripMenuItem_Click));
            bookmarksToolStripMenuItem.DropDownItems.Add("Organize Bookmarks...", null, new EventHandler(OrganizeBookmarksToolStripMenuItem_Click));

            bookmarksToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            LoadFavorites();
            // The flag is cleared once the menu has been rebuilt.
            reloadBookmarks = false;
        }

        private void OrganizeBookmarksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoOrganizeFavDlg(Handle, null);
            return;
        }

        public void UpdateTrayIcon()
        {
            // newCount totals the new articles and newFeeds counts how many feeds had at least
            // one.
            int newCount = 0;
            int newFeeds = 0;

            tray_icon.Visible = true;

            tray_icon.Text = "FeedBeast™ 1.5";

            // No feed is queried until database setup has finished; before that both counts stay
            // zero and the tooltip shows the left-click hint.
            if (GardadexApp.dbInitBlock.IsFinished)
            {
                int feedNewCount;

                foreach (GardadexFeed feed in GardadexApp.FeedsList)
                {
                    // Only items still marked new that arrived after the window was last activated
                    // are counted; LastActivated goes into the query text in SqlDateTime form.
                    feedNewCount = feed.CountQuery("is_new = 1 and received > '" + new SqlDateTime(LastActivated) + "'");

                    if (feedNewCount > 0)
                    {
                        newCount += feedNewCount;
                        newFeeds++;
                    }
                }
            }

            if (newCount > 0)
            {
                // Plurals follow the counts: 3 articles in 1 feed read "3 new articles in 1 feed",
                // while 1 article in 2 feeds read "1 new article in 2 feeds".
                tray_icon.Text += "\n" + newCount.ToString() + " new article" + (newCount > 1 ? "s" : "")
                    + " in " + newFeeds + " feed" + (newFeeds != 1 ? "s" : "");

                showNewArticlesToolStripMenuItem.Enabled = true;
            }

            else
            {
                tray_icon.Text += "\nLeft-click for menu interface.";
                showNewArticlesToolStripMenuItem.Enabled = false;
            }

            // The icon is changed only while no feed is updating, since during updates the spinner
            // worker sets it frame by frame.
            if (feedListViewer1.UpdatingFeeds.Count == 0)
            {
                if (newCount > 0)
                {
                    tray_icon.Icon = Resources.gardadex3_new;
                }
                else
                {
                    tray_icon.Icon = standardIcon;
                }
            }

            // Both recent-article commands start disabled and are turned on by the first feed
            // found with any new item, whenever it arrived.
            showRecentArticlesToolStripMenuItem.Enabled = false;
            announceRecentArticlesToolStripMenuItem.Enabled = false;

            if (GardadexApp.dbInitBlock.IsFinished)
            {
                foreach (GardadexFeed feed in GardadexApp.FeedsList)
                {
                    if (feed.CountQuery("is_new = 1") > 0)
                    {
                        showRecentArticlesToolStripMenuItem.Enabled = true;
                        announceRecentArticlesToolStripMenuItem.Enabled = true;
                        break;
                    }
                }
            }

            return;
        }

        public void ShowItem(GardadexItem in_item)
        {
            // Always throws; the message points callers to NavigateItem.
            throw new Exception("Deprecated! Use NavigateItem()");
        }

        public BrowserPane NewTab()
        {
            // List mode is left for the last dual mode before the tab is made, so the view is no
            // longer in List mode once the tab exists.
            if (ViewMode == ViewModeOptions.List)
                ViewMode = LastDualMode;

            // A tab made here is never passive, so the ad refresh in CreateTab can happen when ad
            // mode is on.
            return CreateTab(false);
        }

        private BrowserPane CreateTab(bool passive)
        {
            BrowserPane pane = new BrowserPane();
            // Add returns the new tab page, which is kept in the pane's Tag to link the pane to
            // its page.
            pane.Tag = tabPanel.TabPages.Add(pane);


            //Refreshes the google ad every time a new window is opened!!
            if (passive == false && Settings.Default.AdMode == true)
            {
                pane.AdPane.RefreshAd();
            }
            
            // Tab state is saved after each creation, so the stored tab list already includes the
            // new, still empty pane.
            SaveTabState();
            return pane;
        }

        public void CloseTopTab()
        {
            if (CurrentBrowserPane != null)
                CurrentBrowserPane.Close();
        }

        public void CloseAllTabs()
        {
            // List mode is set before any pane is closed.
            ViewMode = ViewModeOptions.List;

            // Always closes the page at index 0, so the loop ends only if closing a pane removes
            // its page from TabPages.
            while (tabPanel.TabPages.Count > 0)
                (tabPanel.TabPages[0].Form as BrowserPane).Close();

            // With every tab gone, the button that shows tabs is hidden.
            ItemView.ShowTabsButton.Visible = false;
        }

        private void item_SignalUpdate(object sender, string message)
        {
        }

        private void searchItem_Click(object sender, EventArgs e)
        {

            // Only menu items are unchecked; the separator is a different ToolStripItem type and
            // is skipped.
            foreach (ToolStripItem item in search_menuStrip.Items)
            {
                if(item is ToolStripMenuItem)
                    (item as ToolStripMenuItem).Checked = false;
            }

            var senderItem = (ToolStripMenuItem)sender;
            SearchModule module = senderItem.Tag as SearchModule;

            // The search button takes the chosen item's image, tooltip and module, so later
            // searches use the module stored in its Tag.
            senderItem.Checked = true;
            searchModules_menu.Image = senderItem.Image;
            searchModules_menu.ToolTipText = senderItem.ToolTipText;
            searchModules_menu.Tag = module;

            // The item's Text is stored, and that text equals the Name given to it in
            // BuildSearchMenu, so the next BuildSearchMenu finds the same item by name.
            Settings.Default.DefaultSearchModule = senderItem.Text;

            // Focus goes to the search box only when this form already holds the focus, so a click
            // made while the menu is rebuilt does not pull focus into the window.
            if (this.ContainsFocus)
                search_textBox.Focus();
        }

        private void customSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(
                "FeedBeast™ supports OpenSearch XML search descriptions. Just copy and paste" +
                " an opensearch description xml file into the Plugins/Search Modules" +
                " directory inside the FeedBeast™ application directory.\n\n" +
                "Please note that descriptors must include a Url element with type=\"application/rss+xml\"" +
                " or \"application/atom+xml\" to be usable with FeedBeast™ 1.5."
                );
        }

        private void item_listView_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // The Article menu follows the number of selected rows: 3 selected read "&Articles
            // (3)", 1 reads "&Article", and none disables the menu.
            int count = (itemListViewer1.ListViewer.TableModel.Selections.SelectedIndicies.Length);

            if (count > 1)
            {
                articleToolStripMenuItem.Text = "&Articles (" + count + ")";
                articleToolStripMenuItem.Enabled = true;
            }

            else
            {
                articleToolStripMenuItem.Text = "&Article";
            
                if (itemListViewer1.ListViewer.TableModel.Selections.SelectedIndicies.Length == 0)
                    articleToolStripMenuItem.Enabled = false;
                else
                    articleToolStripMenuItem.Enabled = true;
            }

            itemListViewer1.UpdateStatusBar();
        }

        private void SelectedItems_SignalListUpdate(LiveList<GardadexItem> sender, LiveList<GardadexItem>.ListUpdateEventArgs e)
        {
            // Does the same as the table selection handler, using the count of the live list of
            // selected items.
            int count = sender.Count;

            if (count > 1)
            {
                articleToolStripMenuItem.Text = "&Articles (" + count + ")";
                articleToolStripMenuItem.Enabled = true;
            }

            else
            {
                articleToolStripMenuItem.Text = "&Article";

                if (count == 0)
                    articleToolStripMenuItem.Enabled = false;
                else
                    articleToolStripMenuItem.Enabled = true;
            }

            // The status bar is refreshed after each change in the selection count.
            itemListViewer1.UpdateStatusBar();
        }

        private void MinimizeToTray()
        {
            // rectWindow is where the animation starts and rectTrayIcon is where it ends.
            Interop.RECT rectWindow = new Interop.RECT();
            Interop.RECT rectTrayIcon = new Interop.RECT();

            Interop.Win32.GetWindowRect(this.Handle, ref rectWindow);

            // default values if we fail to find the tray notification window

            int iTrayIconWidth = 150;
            // If no tray window is found, a 150 by 30 box in the bottom-right corner of the
            // working area stands in for the tray.
            int iTrayIconHeight = 30;

            // get a window handle to the tray window

            IntPtr hwndTrayWnd = Interop.Win32.FindWindow("Shell_TrayWnd", null);

            // When the taskbar exists, the target starts as the whole taskbar rectangle, and
            // FindTrayWindow narrows it in place through the ref parameter.
            if (System.IntPtr.Zero != hwndTrayWnd)
            {
                // set the coordinates based on the current tray window size

                Interop.Win32.GetWindowRect(hwndTrayWnd, ref rectTrayIcon);

                // find the notification window within the tray window

                Interop.EnumChildProc proc = new Interop.EnumChildProc(FindTrayWindow);

                // The delegate is held in a local that stays alive through the EnumChildWindows
                // call, which makes the callbacks.
                Interop.Win32.EnumChildWindows(hwndTrayWnd, proc, ref rectTrayIcon);
            }

            else
            {
                Rectangle workingArea = SystemInformation.WorkingArea;

                // Example: with a working area ending at right 1920 and bottom 1040, the target
                // box spans 1770 to 1920 across and 1010 to 1040 down.
                rectTrayIcon.right = workingArea.Right;
                rectTrayIcon.bottom = workingArea.Bottom;
                rectTrayIcon.left = workingArea.Right - iTrayIconWidth;
                rectTrayIcon.top = workingArea.Bottom - iTrayIconHeight;
            }

            Interop.Win32.DrawAnimatedRects(this.Handle, 3, ref rectWindow, ref rectTrayIcon);

            // The window is hidden after the animation is drawn.
            Hide();

            // The "still running" balloon is shown once; the setting is cleared right after, so
            // later minimizes stay quiet.
            if (Settings.Default.ShowTrayMessage)
            {
                // balloonAction is set before the balloon appears, so clicking it opens the
                // explanation.
                balloonAction = BalloonClickAction.StillRunningMessage;

                tray_icon.ShowBalloonTip(
                    8000, "FeedBeast™ is still running.",
                    "Click here for more information.",
                    ToolTipIcon.Info);

                Settings.Default.ShowTrayMessage = false;
            }

            // Memory is purged after the window has been hidden.
            GardadexApp.PurgeMemory();
        }

        public void RestoreState()
        { 
            ShowInTaskbar = true;

            // A minimized window goes back to the saved state, which the size, save and closing
            // handlers only ever set to Normal or Maximized.
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = Settings.Default.WindowState;
      

            Show();
            Activate();
        }

        public void ToggleState()
        {
            // A visible window is hidden; a hidden one goes through the full bring-forward path.
            if (Visible)
            {
                Hide();
                return;
            }
            
            BringToFront();
        }

        public void SaveState()
        {
            // The selected feed's data is written first, before the views save their own state.
            if (FeedView.SelectedFeed != null)
                FeedView.SelectedFeed.UpdateDb();

            FeedView.SaveState();
            ItemView.SaveState();

            // A minimized state is not saved, so the next restore does not reopen minimized.
            if (WindowState != FormWindowState.Minimized)
                Settings.Default.WindowState = WindowState;

            SaveTabState();
            // The selected tab index is saved after the tab list, so it refers to the list just
            // written.
            Settings.Default.SelectedTab = TabPanel.TabPages.SelectedIndex;

            CodeBlock.NewControlBlock(new BasicBlock(() =>
            {
                try
                {
                    // Any exception from Save is swallowed inside the block.
                    Settings.Default.Save();
                }

                catch { }
            })).Invoke();
        }

        public void SaveTabState()
        {
            // The array has one slot for each tab page. A tab that throws while being read leaves
            // no entry and index does not move on, so with 3 tabs and the second failing the
            // result is [first, third, null]. Readers of TabState must allow null slots.
            Settings.Default.TabState = new TabState[TabPanel.TabPages.Count];

            int index = 0;

            foreach (MdiTabControl.TabPage t in TabPanel.TabPages)
            {
                try
                {
                    TabState state = new TabState();

                    state.url = (t.Form as BrowserPane).UrlString;
                    state.title = (t.Form as BrowserPane).Text;

                    GardadexFeed feed = (t.Form as BrowserPane).TargetFeed;
                    GardadexItem item = (t.Form as BrowserPane).TargetItem;

                    // A feed id is stored only for a feed that still exists, and an item id only
                    // alongside a feed id.
                    if (feed != null && !feed.Deleted)
                    {
                        state.feed_id = feed.Id;

                        if (item != null)
                            state.item_id = item.Id;
                    }

                    Settings.Default.TabState[index++] = state;
                }

                catch { }
            }
        }


        // find and return the handle to the Windows notification area

        private bool FindTrayWindow(IntPtr hwnd, ref Interop.RECT lParam)
        {
            // buffer to hold class name of child window
        
            string strClassName = new String(' ', 256);

            // get child window's class name

            Interop.Win32.GetClassName(hwnd, strClassName, strClassName.Length - 1);

            // On the notification area, the target box becomes that window's rectangle and true
            // lets the enumeration go on to the other child windows.
            if (strClassName.StartsWith("TrayNotifyWnd"))
            {
                // get the dimensions of the notification area and exit

                Interop.Win32.GetWindowRect(hwnd, ref lParam);

                return true;
            }

            // If the clock is reached, the box is narrowed by the clock's position, and false
            // stops the enumeration.
            if (strClassName.StartsWith("TrayClockWClass"))
            {
                // if the taskbar's on the bottom or top of the screen, things are easy
                // just return the left edge of the clock.

                Interop.RECT rectClock = new Interop.RECT();

                Interop.Win32.GetWindowRect(hwnd, ref rectClock);

                // A clock whose bottom is more than 5 pixels above the box's bottom is treated as
                // sitting above the icons, so the box is moved to start under it. Otherwise the
                // box is cut off at the clock's left edge. Example: with box bottom 1080 and clock
                // bottom 1078, 1078 is not below 1075, so right becomes the clock's left.
                if (rectClock.bottom < lParam.bottom - 5)
                {
                    lParam.top = rectClock.bottom;
                }

                else
                {
                    lParam.right = rectClock.left;
                }

                return false;
            }

            // Any other child window is skipped and the enumeration goes on.
            return true;
        }

        private void FeedBrowser3_Shown(object sender, EventArgs e)
        {
            // After a crash recovery, only the bug-report balloon is shown; the return skips
            // starting in the tray and the welcome screen.
            if (GardadexApp.Recovering)
            {
                balloonAction = BalloonClickAction.SubmitBugReport;

                tray_icon.ShowBalloonTip(
                    30000, "FeedBeast™ has recovered from a crash.",
                    "The application has been restored to a prior state. If you have any information that may aid in the correction of this problem, please click here to submit a bug report.",
                    ToolTipIcon.None);

                return;
            }


            // Starting in the tray hides the window as soon as it is first shown.
            if (Settings.Default.StartUpInTray)
            {
                Hide();
                Settings.Default.InTray = false; //reset to normal state - i.e. next time 
                // we start, we _do_ want to show the windows!
            }

            // The welcome dialog opens when the app was started with the help argument or when the
            // setting asks for it.
            if (helpArgument || Settings.Default.ShowWelcomeScreen)
            {
                GardadexApp.WelcomeDialog.Show();

                GardadexApp.welcome_sound.Play();
                // .Play() will play the sound asynchronously
            }
        }

        private void feed_SignalUpdate(object sender, string message)
        {
            // Feed signals must arrive on the UI thread; a call from any other thread throws
            // before any control is touched.
            if (InvokeRequired)
            {
                throw new Exception("SignalUpdate called on a foreign thread; use SynchronizationContext to post.");
            }

            GardadexFeed feed = (GardadexFeed)sender;

            // The message string picks the action, and a message not listed here does nothing.
            switch (message)
            {
                case "NewItems":
                    UpdateTrayIcon();
                    UpdateFeedSummary(feed);
                    break;

                case "IsUpdating":

                    // The worker is started only when it is not already running, so several feeds
                    // updating at once share one spinner.
                    if (feed.IsUpdating)
                    {
                        if (!tray_worker.IsBusy)
                            tray_worker.RunWorkerAsync();
                    }

                    else
                    {
                        // The spinner is stopped only when the last updating feed finishes.
                        // UpdateTrayIcon then sets the still icon, and frames already queued by
                        // the worker check CancellationPending and do not replace it.
                        if (feedListViewer1.UpdatingFeeds.Count == 0)
                        {
                            tray_worker.CancelAsync();
                            UpdateTrayIcon();
                        }
                    }

                    break;

                case "Deleted":
                    if (feedListViewer1.UpdatingFeeds.Count == 0)
                        tray_worker.CancelAsync();

                    UpdateTrayIcon();

                    // If the deleted feed is on screen, the view goes back one step in history
                    // when there is one, and otherwise shows no feed.
                    if (feed == FeedView.SelectedFeed)
                    {
                        if (backHistory.First != null)
                            feedBack_button_ButtonClick(null, new EventArgs());

                        else FeedView.SelectFeed(null);
                    }

                    // The deleted feed is then taken out of both histories, and the back and
                    // forward buttons are refreshed to match.
                    if (backHistory.Contains(feed))
                        backHistory.Remove(feed);

                    if (forwardHistory.Contains(feed))
                        forwardHistory.Remove(feed);

                    UpdateHistoryButtons();
                    break;
                case "SiteIcon":
                    // The menu icon changes only for the selected feed; with no site icon it falls
                    // back to the stock feed icon.
                    if (feed == FeedView.SelectedFeed)
                    {
                        if (feed.SiteIcon != null)
                            feedToolStripMenuItem.Image = new Icon(feed.SiteIcon, 16, 16).ToBitmap();

                       else
                            feedToolStripMenuItem.Image = Resources.feed_icon;
                    }
                    break;

            }

            return;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The wheel position is turned into screen coordinates so it can be checked against
            // each child view.
            Point globalPoint = PointToScreen(e.Location);

            //If the items view contains the cursor

            Rectangle itemsView = itemListViewer1.Bounds;

            // The item list gets the wheel first, then the feed list. The event passed on carries
            // screen coordinates, not the form's own.
            if (itemsView.Contains(itemListViewer1.PointToClient(globalPoint)))
            {
                itemListViewer1.DoMouseWheel(new MouseEventArgs(e.Button, e.Clicks, globalPoint.X, globalPoint.Y, e.Delta));
                return;
            }

            //if the feeds view contains the cursor

            Rectangle feedsView = feedListViewer1.Bounds;

            if (feedsView.Contains(feedListViewer1.PointToClient(globalPoint)))
            {
                feedListViewer1.DoMouseWheel(new MouseEventArgs(e.Button, e.Clicks, globalPoint.X, globalPoint.Y, e.Delta));
                return;
            }

            // Over the browser, the wheel is not forwarded; the browser and its pane only take the
            // focus.
            if (CurrentBrowserPane != null)
            {
                if (CurrentBrowserPane.Browser.Bounds.Contains(CurrentBrowserPane.Browser.PointToClient(globalPoint)))
                {
                    CurrentBrowserPane.Browser.Focus();
                    CurrentBrowserPane.Select();
                }
            }
        }

        private void feedMeButton_Click(object sender, EventArgs e)
        {
            // The text is lowercased, so "DebugMode" and "debugmode" run the same command. Every
            // other text goes to the default branch.
            switch (address_textBox.Text.ToLower())
            {
                case "debugmode":
                    Settings.Default.DebugMode = !Settings.Default.DebugMode;
                    debugToolStripMenuItem.Visible = Settings.Default.DebugMode;
                    address_textBox.Clear();
                    break;
                case "control":
                    // The control window is made only once and shown again on later uses.
                    if (GardadexApp.control == null)
                    {
                        GardadexApp.control = new ControlWindow();
                    }

                    GardadexApp.control.Show();
                    address_textBox.Clear();
                    break;
                case "navsounds":
                	Settings.Default.NavSounds = !Settings.Default.NavSounds;
            		address_textBox.Clear();
            	break;
                case "datasounds":
                	Settings.Default.DataSounds = !Settings.Default.DataSounds;
            		address_textBox.Clear();
            	break;
                case "filtersounds":
                	Settings.Default.FilterSounds = !Settings.Default.FilterSounds;
            		address_textBox.Clear();
            	break;
               	case "resetprefs":
               		Settings.Default.Reset();
               		address_textBox.Clear();
            	break;
                case "monkeymonkeymonkey":
                    Settings.Default.MonkeyMode = !Settings.Default.MonkeyMode;

                    // Yes. It is a super-duper nasty hack but it works :-D
                    Icon ico = (Icon)new System.ComponentModel.ComponentResourceManager(typeof(FeedBrowser3)).GetObject("tray_icon.Icon");
                    if (Settings.Default.MonkeyMode) ico = Properties.Resources.monkey;

                    standardIcon = ico;
                    Icon = standardIcon;
                    tray_icon.Icon = standardIcon;
                    break;
            	case "painkiller":
                    NotePlayer.PlayPainkiller();
                    address_textBox.Text = "Thanks for using FeedBeast™. Hope you enjoyed the tune.";
                    break;
                default:
                    // Text that matches a known feed selects it; any other text is opened as a
                    // page.
                    GardadexFeed feed = GardadexApp.GetFeedFromUrl(address_textBox.Text);

                    if (feed != null)
                        feedListViewer1.SelectedFeed = feed;

                    else
                        Navigate(address_textBox.Text, address_textBox.Text, true);

                    break;
            }
        }

        private void ResetAddressText()
        {
            // A box the user is typing in is never overwritten.
            if (address_textBox.Focused)
                return;

            if (feedListViewer1.SelectedFeed != null)
                SetAddressText(feedListViewer1.SelectedFeed.Url);
            else
            {
                address_textBox.ForeColor = System.Drawing.Color.DarkGray;
                // With no selected feed, the gray placeholder text is shown.
                address_textBox.Text = kFeedBoxText;
            }
        }

        private void SetAddressText(string text)
        {
            // Empty text falls back to ResetAddressText, which shows the selected feed's URL or
            // the placeholder.
            if (String.IsNullOrEmpty(text))
            {
                ResetAddressText();
                return;
            }

            address_textBox.ForeColor = System.Drawing.Color.Black;
            address_textBox.Text = text;

            return;
        }

        private void feed_box_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    feedMe_button.PerformClick();
                    // SuppressKeyPress keeps the Enter key from reaching the text box after the
                    // click has been run.
                    e.SuppressKeyPress = true;

                    break;
            }
        }

        public void SearchGoogle(string text)
        {
            // The query is escaped before being placed in the URL, so "a b" becomes "q=a%20b".
            Navigate(String.Format("http://www.google.com/search?q={0}", Uri.EscapeDataString(text)), String.Format("{0} - Google Search", text), true, false, true);
        }

        private void updateAllFeeds_button_Click(object sender, EventArgs e)
        {
            GardadexApp.RefreshAllFeeds();
            return;
        }

        private void feed_box_Enter(object sender, EventArgs e)
        {
            // Entering the box clears the placeholder but keeps any real text.
            if (address_textBox.Text == kFeedBoxText)
                address_textBox.Text = "";

            address_textBox.ForeColor = System.Drawing.Color.Black;
        }

        private void feed_box_Leave(object sender, EventArgs e)
        {
            // On leaving, an emptied box gets back the feed URL or the placeholder.
            SetAddressText(address_textBox.Text);
        }

        private void FeedBrowser3_SizeChanged(object sender, EventArgs e)
        {
            // A minimized state is never stored, so RestoreState has a real state to return to.
            if (this.WindowState != FormWindowState.Minimized)
                Settings.Default.WindowState = this.WindowState;

            // The size is saved only in the Normal state, so a maximized size never replaces the
            // size the window goes back to.
            if (this.WindowState == FormWindowState.Normal)
                Settings.Default.WindowSize = this.Size;

            UpdateStatusBarToolTips();
        }

        private void UpdateStatusBarToolTips()
        {
            FeedView.feed_statusStrip.ShowItemToolTips = true;
            ItemView.item_statusStrip.ShowItemToolTips = true;

            // Tooltips are turned on first and then turned off only when maximized: the feed
            // status strip in Alternate or List mode, the item status strip in List mode.
            if (WindowState == FormWindowState.Maximized)
            {
                if (ViewMode == ViewModeOptions.Alternate || ViewMode == ViewModeOptions.List)
                    FeedView.feed_statusStrip.ShowItemToolTips = false;

                if (ViewMode == ViewModeOptions.List)
                    ItemView.item_statusStrip.ShowItemToolTips = false;
            }
        }

        private void FeedBrowser3_LocationChanged(object sender, EventArgs e)
        {
            // Like the size, the location is stored only in the Normal state.
            if (this.WindowState == FormWindowState.Normal)
                Settings.Default.WindowLocation = Location;
        }

        private void refreshFeedsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.RefreshAllFeeds();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.CreditsDialog.ShowDialog();
        }

        private void tray_icon_BalloonTipClicked(object sender, EventArgs e)
        {
            // balloonAction was set by whatever code showed the last balloon, and it decides what
            // this click does.
            switch (balloonAction)
            {
                case BalloonClickAction.StillRunningMessage:
                    MessageBox.Show(
                        "FeedBeast™ is configured by default to minimize itself to your system tray (the small icons to the right" +
                        " of the task bar) when its main window is closed. This allows FeedBeast™" +
                        " to run in the background and download new articles as they become available," +
                        " while at the same time not cluttering your task bar. To exit FeedBeast™," +
                        " you can select \"Exit\" from the File menu, or right-click the" +
                        " FeedBeast™ icon in the system tray. Or, you can disable this" +
                        " functionality in General Options.",
                        "Why is FeedBeast™ still running?",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Question);
                    break;

                case BalloonClickAction.SubmitBugReport:
                    // With debug mode on or Shift held, the saved exception is shown instead of
                    // the bug report.
                    if (lastException != null && 
                        (Settings.Default.DebugMode || ModifierKeys == Keys.Shift))
                    {
                        // Show the exception
                        MessageBox.Show(lastException.ToString(), lastException.Message);
                        break;
                    }
                    
                    reportABugToolStripMenuItem_Click(null, new EventArgs());
                    RestoreState();
                    break;

                case BalloonClickAction.NewVersionInfo:
                    AnnounceNewVersion();
                    break;

                case BalloonClickAction.ShowException:
                    // The default button is No, so pressing Enter only closes the box.
                    if (MessageBox.Show(lastException.ToString() + "\n\nWould you like to file a bug report?",
                        lastException.Message, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        reportABugToolStripMenuItem_Click(null, new EventArgs());
                        RestoreState();
                    }
                    break;
                case BalloonClickAction.ShowGoogleServices:
                    GardadexApp.OptionsDialog.Show("Google Integration");
                    break;
            }

            return;
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread and has the UI thread assign the tray icon. It cycles
        /// through ten frames, 0 to 9, about every 80 ms. That is roughly 1.25 turns a second,
        /// until CancelAsync sets CancellationPending. The Exiting check stops it from touching the
        /// icon once shutdown has begun.
        /// </summary>
        private void tray_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // CancellationPending is set by CancelAsync from feed_SignalUpdate when the last feed
            // stops updating or a feed is deleted.
            while (!tray_worker.CancellationPending)
            {
                if (!GardadexApp.Exiting)
                {
                    // The frame is set on the UI thread, and not once that thread has cancelled
                    // the spin and set the still icon.
                    Icon frame = spinFrames[spinFrame++];
                    BeginInvoke((MethodInvoker)delegate { if (!tray_worker.CancellationPending) tray_icon.Icon = frame; });
                }

                // After frame 9 is shown the index is 10 and is set back to 0, so only indexes 0
                // through 9 are read.
                if (spinFrame > 9) 
                    spinFrame = 0;

                System.Threading.Thread.Sleep(80);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exiting is set before Close so FormClosing runs the full shutdown instead of hiding
            // to the tray.
            GardadexApp.Exiting = true;
            Close();
        }

        private void FeedBrowser3_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user, with close-to-tray on and no exit under way, is
            // turned into hiding in the tray; closes for any other reason go on to shut down.
            if (!GardadexApp.Exiting && e.CloseReason == CloseReason.UserClosing && GardadexApp.CloseToTray)
            {
                if (WindowState != FormWindowState.Minimized)
                    Settings.Default.WindowState = this.WindowState;
                //Already being done in SizeChanged event

                MinimizeToTray();
                // Cancelling the close keeps the form and its tray icon alive.
                e.Cancel = true; //we didn't really close =-)
            }

            else
            {
                // InTray records whether the window was hidden, or set to start hidden, when the
                // app exited.
                if (!Visible || Settings.Default.StartUpInTray) //If its hidden or was started hidden
                    Settings.Default.InTray = true;					//keep InTray preference
                else												//Otherwise set explicitly
                    Settings.Default.InTray = false;

                if (GardadexApp.IsWelcomeDialogInstantiated)
                    GardadexApp.WelcomeDialog.Hide();
                //Prevent user from messing with preferences as we exit

                Hide();

                // Events are turned off before the final writes, so writing the feeds and items
                // back does not fire change handlers while the window is going away.
                GardadexApp.Db.FeedsTable.EventsEnabled = false;
                GardadexApp.Db.UpdateDb();

                foreach (GardadexFeed feed in GardadexApp.FeedsList)
                {
                    feed.ItemsTable.EventsEnabled = false;
                    feed.UpdateDb();
                }

                // The clean-up dialog is modal, so shutdown waits for it to finish.
                if (Settings.Default.CleanUpOnQuit)
                    GardadexApp.CleaningDialog.ShowDialog();

                tray_icon.Visible = false;

                tabPanel.BeginUpdate();

                // The selection is cleared just before SaveState, which is the last state saved.
                feedListViewer1.SelectedFeed = null;
                SaveState();
                //Should be the last call before closing -
                // maximum chance to get things right!!!

                try //Not all that happy about this, but ... meh
                {
                    // A value under the current user's Run key makes Windows start the app at
                    // logon; the path is quoted so spaces in it are kept.
                    using (Microsoft.Win32.RegistryKey key =
                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                    {
                        // DeleteValue with false does not throw when the value is missing. A
                        // failure to open the key or write to it shows a balloon with the
                        // exception.
                        if (GardadexApp.RunAtStartup)
                            key.SetValue("FeedBeast™", "\"" + Application.ExecutablePath + "\"");

                        else key.DeleteValue("FeedBeast™", false);
                    }

                }

                catch (Exception ex)
                {
                    BalloonException(ex, "Unable to register startup option.");
                }
            } 
        }

        private void purchaseThisApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
        	// The registration dialog is opened with false as its argument.
        	GardadexApp.ShowRegistrationDialog(false);
        }
    }
}
