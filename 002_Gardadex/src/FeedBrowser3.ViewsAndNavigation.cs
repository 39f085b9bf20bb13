/*
 * Manages the main window's tabbed browser panes, its four layout modes and its saved preference
 * toggles, and routes feed, article and URL navigation into tabs. A change of selection in the
 * feed list drives the feed menu, an optional refresh, and then selecting an existing tab, showing
 * a summary page or starting a navigation. The Navigate overloads, NavigateItem and
 * ShowFeedSummary share one sequence: reuse a tab already showing the target via GetTabFromUrl,
 * otherwise take a pane from GetTabForNavigation, then call SaveTabState and leave List mode. Each
 * preference is a lazily created Live<bool> seeded from application settings, whose update handler
 * writes the value back and syncs menus and controls. Favorites are read from .url shortcut files
 * into a toolbar and a bookmarks dropdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using LapDog.LiveObjects;
using System.IO;
using Gardadex.Registration;
using Gardadex.com.feedbeast.www;
using Gardadex.CommandMappers;
using MdiTabControl;
using Lapdog.CodeBlocks;
using IfacesEnumsStructsClasses;
using SpeechLib;
using csExWB;

namespace Gardadex
{
    public partial class FeedBrowser3 : Form
    {

        #region Public Properties
        public FeedViewer FeedView { get { return feedListViewer1; } }
        public ItemListViewer ItemView { get { return itemListViewer1; } }

        /// <summary>
        /// True only when the form is visible and not minimized; a visible normal or maximized
        /// window counts as open.
        /// </summary>
        public bool WindowOpen
        {
            get
            {
                return ((this.Visible && WindowState != FormWindowState.Minimized));
            }
        }

        public MdiTabControl.TabControl TabPanel
        {
            get
            {
                return tabPanel;
            }
        }

        public MdiTabControl.TabPage CurrentTab
        {
            get
            {
                return tabPanel.TabPages.SelectedTab;
            }
        }

        /// <summary>
        /// Returns null when no tab is selected; otherwise it casts the selected tab's hosted form,
        /// so a tab hosting anything other than a BrowserPane would throw InvalidCastException
        /// here.
        /// </summary>
        public BrowserPane CurrentBrowserPane
        {
            get
            {
                if (CurrentTab != null)
                {
                    return ((BrowserPane)(CurrentTab.Form));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a new array sized to the current tab count and fills it in tab order, giving an
        /// empty array when no tabs exist. Because it is a separate array, callers such as
        /// HandleException can loop over it while panes change state.
        /// </summary>
        public BrowserPane[] OpenTabs
        {
            get
            {
                BrowserPane[] ret = new BrowserPane[tabPanel.TabPages.Count];
                int pos = 0;
                foreach (MdiTabControl.TabPage tab in tabPanel.TabPages)
                {
                    ret[pos++] = ((BrowserPane)(tab.Form));
                }
                return ret;
            }
        }

        /// <summary>
        /// Null both when no pane is selected and when the selected pane has no TargetFeed.
        /// </summary>
        public GardadexFeed CurrentTabFeed
        {
            get
            {
                if (CurrentBrowserPane != null)
                {
                    return CurrentBrowserPane.TargetFeed;
                }
                else
                {
                    return null;
                }
            }
        }
        

        /// <summary>
        /// The client is created on first access, and GenerateKeyCompleted is wired only at that
        /// moment, so the handler is attached once per instance. RegistrationDialogVisibleChanged
        /// goes through this property, so it can create the client just to cancel a call.
        /// </summary>
        public FeedBeastLive Live
        {
            get
            {
                if (live == null)
                {
                    live = new FeedBeastLive();
                    live.GenerateKeyCompleted += new GenerateKeyCompletedEventHandler(live_GenerateKeyCompleted);
                }
                return live;
            }
        }

        private Control FocusedControl
        {
            get
            {
                // Starts the focus search at the form itself.
                return FindFocus(this);
            }
        }

        public TextSizeWB BrowserTextSize
        {
            get
            {
                // The setting holds an int, so the getter casts it back to the enum.
                return (TextSizeWB)Properties.Settings.Default.BrowserTextSize;
            }
            set
            {
                // Every entry is unchecked first so that only the entry for the new size stays
                // checked; a value outside the five listed sizes leaves no entry checked but is
                // still stored and applied.
                foreach (ToolStripMenuItem item in browserTextSizeToolStripMenuItem.DropDownItems)
                {
                    item.Checked = false;
                }
                switch (value)
                {
                    case TextSizeWB.Largest:
                        largestToolStripMenuItem.Checked = true;
                        break;
                    case TextSizeWB.Larger:
                        largeToolStripMenuItem.Checked = true;
                        break;
                    case TextSizeWB.Medium:
                        normalToolStripMenuItem.Checked = true;
                        break;
                    case TextSizeWB.Smaller:
                        smallToolStripMenuItem.Checked = true;
                        break;
                    case TextSizeWB.Smallest:
                        smallestToolStripMenuItem.Checked = true;
                        break;
                }
                // The value is stored before being applied, and each open pane then reads it back
                // from settings, so every existing tab ends up with the same size.
                Properties.Settings.Default.BrowserTextSize = (int)value;
                foreach (MdiTabControl.TabPage tab in tabPanel.TabPages)
                {
                    ((BrowserPane)(tab.Form)).Browser.TextSize = (TextSizeWB)Properties.Settings.Default.BrowserTextSize;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs while the feed list moves from OldSelection to NewSelection. It clears new-item
        /// flags on the feed being left, records history unless historyNav is set, updates the feed
        /// menu, and for Action selections brings the feed's content into a tab. Either selection
        /// may be null.
        /// </summary>
        private void feedListViewer1_SelectedFeedChanging(FeedViewer sender, FeedViewer.SelectedFeedChangedEventArgs e)
        {
            // A deleted feed being left is skipped, so its flags are not cleared and the tray icon
            // is not updated.
            if (e.OldSelection != null && !e.OldSelection.Deleted)
            {
                e.OldSelection.ClearNewFlags();
                UpdateTrayIcon();
            }
            if (!historyNav)  UpdateFeedHistory(e.OldSelection, e.NewSelection);
            if (e.NewSelection != null)
            {                
                feedToolStripMenuItem.Enabled = true;
                feedToolStripMenuItem.ToolTipText = e.NewSelection.Title;
                if (e.NewSelection.SiteIcon != null)
                {
                    // The site icon is converted to a 16x16 bitmap for the menu; the using block
                    // disposes the intermediate Icon, while ToBitmap returns a new bitmap that the
                    // menu item keeps.
                    using (System.Drawing.Icon icon = new System.Drawing.Icon(e.NewSelection.SiteIcon, 16, 16))
                        feedToolStripMenuItem.Image = icon.ToBitmap();
                }
                else
                {
                    feedToolStripMenuItem.Image = Properties.Resources.feed_icon;
                }
                menuBar.Refresh();
                // When the preference is on, just selecting a feed refreshes it through
                // RefreshAuto(false).
                if (UpdateOnBrowse)
                {
                    e.NewSelection.RefreshAuto(false);
                }
                // Only Action selections open content; other selections just update the menu and
                // address bar. Browser mode is left for LastDualMode first so the feed list
                // becomes visible again.
                if (e.Action == FeedViewer.ActionType.Action)
                {
                    if (ViewMode == ViewModeOptions.Browser) ViewMode = LastDualMode;
                    // The feed remembers the pane it was last shown in, so that tab is simply
                    // selected.
                    if (e.NewSelection.Tab != null)
                    {
                        e.NewSelection.Tab.TabPage.Select();
                    }
                    else
                    {

                        // Otherwise it looks for a tab already showing the feed's Link, compared
                        // as a Uri built by GardadexApp.CreateUri. The first match is linked both
                        // ways (pane to feed and feed to pane) and selected. A feed with an empty
                        // Link never matches.
                        foreach (MdiTabControl.TabPage tab in tabPanel.TabPages)
                        {
                            if (!string.IsNullOrEmpty(e.NewSelection.Link) && ((BrowserPane)tab.Form).Url == GardadexApp.CreateUri(e.NewSelection.Link))
                            {
                                ((BrowserPane)tab.Form).TargetFeed = e.NewSelection;
                                e.NewSelection.Tab = (BrowserPane)tab.Form;
                                tab.Select();
                                break;
                            }
                        }
                        // no existing tab is open for this URL
                        if (e.NewSelection.Tab == null)
                        {
                            // When no tab matched, the summary setting wins over NavigateOnBrowse;
                            // with both off, nothing is opened and the feed's Tab stays null.
                            if (Properties.Settings.Default.ShowFeedSummary)
                            {
                                ShowFeedSummary(e.NewSelection);
                            }
                            else
                                if (NavigateOnBrowse)
                            {
                                e.NewSelection.Tab = Navigate(e.NewSelection.Link, e.NewSelection.Title, true);
                            }
                        }
                    }
                }
                // The address bar shows the feed's Url, not its Link, for any non-null selection,
                // including ones that opened nothing.
                SetAddressText(e.NewSelection.Url);
                addressBar.Refresh();
            }
            else
            {
                // With no new selection the feed menu is disabled and reset to the default icon
                // with an empty tooltip.
                feedToolStripMenuItem.Enabled = false;
                feedToolStripMenuItem.Image = Properties.Resources.feed_icon;
                feedToolStripMenuItem.ToolTipText = "";
            }
        }

        #region Layout

        public ViewModeOptions LastDualMode
        {
            get
            {
                // Stored as an int setting. The ViewMode setter writes it only for Standard and
                // Alternate, and Browser and List mode read it to return to a two-pane layout.
                // Example: Alternate, then Browser, then a feed Action restores Alternate.
                return (ViewModeOptions)Properties.Settings.Default.LastDualMode;
            }
            set
            {
                Properties.Settings.Default.LastDualMode = (int)value;
            }
        }

        public event System.EventHandler ViewModeChanged;

        public ViewModeOptions ViewMode
        {
            get
            {
                return (ViewModeOptions)Properties.Settings.Default.ViewMode;
            }
            set
            {
                // The new mode is stored before the layout work, so ViewMode already returns the
                // new value inside the switch and in ViewModeChanged handlers.
                ViewModeOptions previousMode = ViewMode;
                Properties.Settings.Default.ViewMode = (int)value;
                // Layout is suspended while panels are collapsed, reparented and resized, and
                // resumed once at the end.
                SuspendLayout();
                // All eight toolbar and menu toggles are cleared so that only the pair for the new
                // mode is checked afterwards.
                dualMode_button.Checked = false;
                altMode_button.Checked = false;
                browserMode_button.Checked = false;
                listMode_button.Checked = false;
                standardToolStripMenuItem.Checked = false;
                alternateToolStripMenuItem.Checked = false;
                fullBrowserToolStripMenuItem.Checked = false;
                fullListToolStripMenuItem.Checked = false;
                // The separator is on by default; only Browser mode turns it off.
                tabPanel.TopSeparator = true;
                switch (value)
                {
                    // Standard hosts the tab panel in the second panel of liveSplitContainer1 and
                    // restores the first two splitter distances from settings.
                    case ViewModeOptions.Standard:
                        LastDualMode = ViewModeOptions.Standard;
                        tabPanel.Parent = liveSplitContainer1.Panel2;
                        liveSplitContainer1.Panel1Collapsed = false;
                        liveSplitContainer1.Panel2Collapsed = false;
                        liveSplitContainer3.Panel1Collapsed = false;
                        liveSplitContainer3.Panel2Collapsed = true;
                        liveSplitContainer1.SplitterDistance = Properties.Settings.Default.Splitter1Distance;
                        liveSplitContainer2.SplitterDistance = Properties.Settings.Default.Splitter2Distance;
                        dualMode_button.Checked = true;
                        standardToolStripMenuItem.Checked = true;
                        menuBar.SendToBack();
                        showSearchBarToolStripMenuItem.Enabled = true;
                        break;
                    // Alternate moves the tab panel under the list pane in liveSplitContainer3 and
                    // collapses the second panel of liveSplitContainer1.
                    case ViewModeOptions.Alternate:
                        LastDualMode = ViewModeOptions.Alternate;
                        tabPanel.Parent = liveSplitContainer3.Panel2;
                        liveSplitContainer1.Panel2Collapsed = true;
                        liveSplitContainer3.Panel1Collapsed = false;
                        liveSplitContainer3.Panel2Collapsed = false;
                        liveSplitContainer2.SplitterDistance = Properties.Settings.Default.Splitter2Distance;
                        liveSplitContainer3.SplitterDistance = Properties.Settings.Default.Splitter3Distance;
                        altMode_button.Checked = true;
                        alternateToolStripMenuItem.Checked = true;
                        menuBar.SendToBack();
                        showSearchBarToolStripMenuItem.Enabled = true;
                        break;
                    // Browser collapses the list panel of liveSplitContainer3 so the tabs fill it,
                    // and disables the search bar menu. LastDualMode is not changed, so leaving
                    // Browser returns to the previous two-pane layout.
                    case ViewModeOptions.Browser:
                        tabPanel.TopSeparator = false;
                        tabPanel.Parent = liveSplitContainer3.Panel2;
                        liveSplitContainer1.Panel1Collapsed = false;
                        liveSplitContainer1.Panel2Collapsed = true;
                        liveSplitContainer2.Panel2Collapsed = false;
                        liveSplitContainer3.Panel1Collapsed = true;
                        liveSplitContainer3.Panel2Collapsed = false;
                        browserMode_button.Checked = true;
                        fullBrowserToolStripMenuItem.Checked = true;
                        menuBar.SendToBack();
                        showSearchBarToolStripMenuItem.Enabled = false;
                        break;
                    // List collapses both panels that can host the tab panel but does not reparent
                    // it, and leaves LastDualMode unchanged.
                    case ViewModeOptions.List:
                        liveSplitContainer1.Panel1Collapsed = false;
                        liveSplitContainer1.Panel2Collapsed = true;
                        liveSplitContainer3.Panel1Collapsed = false;
                        liveSplitContainer3.Panel2Collapsed = true;
                        liveSplitContainer2.SplitterDistance = Properties.Settings.Default.Splitter2Distance;
                        listMode_button.Checked = true;
                        fullListToolStripMenuItem.Checked = true;
                        menuBar.SendToBack();
                        showSearchBarToolStripMenuItem.Enabled = true;
                        break;
                }
                // After the layout change both list viewers hide any open tooltip and show their
                // selection again.
                feedListViewer1.ListViewer.HideToolTip();
                feedListViewer1.ListViewer.ShowSelection();
                itemListViewer1.ListViewer.HideToolTip();
                itemListViewer1.ListViewer.ShowSelection();
                UpdateStatusBarToolTips();
                ResumeLayout();
                // Raised after ResumeLayout so handlers see the final layout; the null check
                // covers the case with no subscribers.
                if (ViewModeChanged != null) ViewModeChanged(this, new System.EventArgs());
            }
        }

        #endregion

        #region Preferences

        public Live<bool> ShowFeedPane
        {
            get
            {
                // Created on first access from the saved setting, with the update handler attached
                // once at creation. The other preference properties below follow the same pattern.
                if (showFeedPane == null)
                {
                    showFeedPane = new Live<bool>(Properties.Settings.Default.ShowFeedPane);
                    showFeedPane.SignalUpdate += new UpdateDelegate(showFeedPane_SignalUpdate);
                }
                return showFeedPane;
            }
        }

        void showFeedPane_SignalUpdate(object sender, string message)
        {
            // Saves the state, syncs the menu check, collapses the feed panel when the state is
            // false, and lets the item view update its feed-pane button.
            Properties.Settings.Default.ShowFeedPane = showFeedPane.State;
            showFeedsToolStripMenuItem.Checked = showFeedPane.State;
            liveSplitContainer2.Panel1Collapsed = !showFeedPane.State;
            ItemView.UpdateShowFeedsButton();
        }

        public Live<bool> ShowAddressBar
        {
            get
            {
                if (showAddressBar == null)
                {
                    showAddressBar = new Live<bool>(Properties.Settings.Default.ShowAddressBar);
                    showAddressBar.SignalUpdate += new UpdateDelegate(showAddressBar_SignalUpdate);
                }
                return showAddressBar;
            }
        }

        void showAddressBar_SignalUpdate(object sender, string message)
        {
            // After the address bar is shown or hidden, the bars and the main split container are
            // brought to the front in this order. Windows Forms docks controls by z-order, so the
            // order of these calls decides how the remaining space is shared.
            Properties.Settings.Default.ShowAddressBar = showAddressBar.State;
            showAddressBarToolStripMenuItem.Checked = showAddressBar.State;
            addressBar.Visible = showAddressBar.State;
            addressBar.BringToFront();
            favoritesBar.BringToFront();
            liveSplitContainer1.BringToFront();
        }

        public Live<bool> ShowFavoritesBar
        {
            get
            {
                if (showFavoritesBar == null)
                {
                    showFavoritesBar = new Live<bool>(Properties.Settings.Default.ShowFavoritesBar);
                    showFavoritesBar.SignalUpdate += new UpdateDelegate(showFavoritesBar_SignalUpdate);
                }
                return showFavoritesBar;
            }
        }

        void showFavoritesBar_SignalUpdate(object sender, string message)
        {
            // The favorites are rebuilt only when the bar is being shown and reloadBookmarks is
            // set; hiding the bar never rebuilds it.
            if (showFavoritesBar.State && reloadBookmarks)
            {
                BuildFavoritesMenu();
            }
            Properties.Settings.Default.ShowFavoritesBar = showFavoritesBar.State;
            showFavoritesBarToolStripMenuItem.Checked = showFavoritesBar.State;
            favoritesBar.Visible = showFavoritesBar.State;
            favoritesBar.BringToFront();
            liveSplitContainer1.BringToFront();
        }

        public Live<bool> UpdateOnBrowse
        {
            get
            {
                if (updateOnBrowse == null)
                {
                    updateOnBrowse = new Live<bool>(Gardadex.Properties.Settings.Default.UpdateOnBrowse);
                    updateOnBrowse.SignalUpdate += new UpdateDelegate(updateOnBrowse_SignalUpdate);
                }
                return updateOnBrowse;
            }
        }

        void updateOnBrowse_SignalUpdate(object sender, string message)
        {
            // Persists the current state; unlike the view toggles, nothing else is updated.
            Properties.Settings.Default.UpdateOnBrowse = UpdateOnBrowse;
        }

        public Live<bool> NavigateOnBrowse
        {
            get
            {
                if (navigateOnBrowse == null)
                {
                    navigateOnBrowse = new Live<bool>(Gardadex.Properties.Settings.Default.NavigateOnBrowse);
                    navigateOnBrowse.SignalUpdate += new UpdateDelegate(navigateOnBrowse_SignalUpdate);
                }
                return navigateOnBrowse;
            }
        }

        void navigateOnBrowse_SignalUpdate(object sender, string message)
        {
            Properties.Settings.Default.NavigateOnBrowse = NavigateOnBrowse;
        }

        public Live<bool> OpenArticlesInNewTab
        {
            get
            {
                if (openArticlesInNewTab == null)
                {
                    openArticlesInNewTab = new Live<bool>(Gardadex.Properties.Settings.Default.OpenArticlesInNewTab);
                    // This handler reads the new state from the sending Live<bool> instead of from
                    // the field.
                    openArticlesInNewTab.SignalUpdate += new UpdateDelegate(delegate(object sender, string message)
                    {
                                Gardadex.Properties.Settings.Default.OpenArticlesInNewTab = ((Live<bool>)sender).State;
                    });
                }
                return openArticlesInNewTab;
            }
        }

        public Live<bool> ShowToolTips
        {
            get
            {
                if (showToolTips == null)
                {
                    showToolTips = new Live<bool>(Gardadex.Properties.Settings.Default.ShowToolTips);
                    showToolTips.SignalUpdate += new UpdateDelegate(showToolTips_SignalUpdate);
                }
                return showToolTips;
            }
        }

        void showToolTips_SignalUpdate(object sender, string message)
        {
            // Saves the setting and passes the same state to both list viewers and to the
            // application's notify window.
            Properties.Settings.Default.ShowToolTips = ShowToolTips;
            feedListViewer1.ListViewer.UseNewToolTips = ShowToolTips;
            itemListViewer1.ListViewer.UseNewToolTips = ShowToolTips;
            GardadexApp.NotifyWindow.ShowToolTips = ShowToolTips;
        }

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Read-only view of the lastActivated field.
        /// </summary>
        public DateTime LastActivated { get { return lastActivated; } }

        /// <summary>
        /// Ten icon frames shared by every instance and filled once by the static constructor.
        /// </summary>
        private static Icon[] spinFrames = new Icon[10];
        /// <summary>
        /// Loaded once from this form's resource manager under the "tray_icon.Icon" key.
        /// </summary>
        private static Icon standardIcon = (Icon)(new System.ComponentModel.ComponentResourceManager(typeof(FeedBrowser3)).GetObject("tray_icon.Icon"));
        

        /// <summary>
        /// Runs once per process before the type is first used, loading the ten frames in index
        /// order and registering one command mapper for each of three control types.
        /// </summary>
        static FeedBrowser3()
        {
            spinFrames[0] = Properties.Resources.gardadex3_rss0;
            spinFrames[1] = Properties.Resources.gardadex3_rss1;
            spinFrames[2] = Properties.Resources.gardadex3_rss2;
            spinFrames[3] = Properties.Resources.gardadex3_rss3;
            spinFrames[4] = Properties.Resources.gardadex3_rss4;
            spinFrames[5] = Properties.Resources.gardadex3_rss5;
            spinFrames[6] = Properties.Resources.gardadex3_rss6;
            spinFrames[7] = Properties.Resources.gardadex3_rss7;
            spinFrames[8] = Properties.Resources.gardadex3_rss8;
            spinFrames[9] = Properties.Resources.gardadex3_rss9;

            // Command Mappers are not thread-safe, so instantiation is pushed here
            // from within the constructor for FeedBrowser3.
            CommandMapper.CommandIndex.Add(typeof(TextBox), new TextBoxCommandMapper());
            CommandMapper.CommandIndex.Add(typeof(cEXWB), new WebBrowserCommandMapper());
            CommandMapper.CommandIndex.Add(typeof(ListViewer), new ListViewerCommandMapper());
        }

        public void HandleException(Exception x)
        {
            // In debug mode the exception is thrown again, and nothing below runs.
            if (Properties.Settings.Default.DebugMode) throw x;
            // Otherwise the tray balloon is set up so that clicking it offers a bug report for
            // this exception.
            balloonAction = BalloonClickAction.SubmitBugReport;
            lastException = x;
            if (x is OutOfMemoryException)
            {
                // For low memory, a 30-second warning balloon is shown and every pane except the
                // selected one is made passive.
                tray_icon.ShowBalloonTip(30000, "Low memory.", "FeedBeast™ is running low on memory and will attempt to unload your background tabs to free some up. If you continue to experience this warning, make sure virtual memory is turned on in the System control panel.", ToolTipIcon.Warning);
                foreach (BrowserPane b in OpenTabs)
                {
                    if (b != CurrentBrowserPane)
                    {
                        b.MakePassive();
                    }
                }
            }
            else
            {
                // Any other exception gets the generic balloon with this headline.
                BalloonException(x, "An unexpected condition has occurred.");
            }
            // Crash reports are sent for both branches when the setting allows it.
            if (Properties.Settings.Default.SubmitCrashReport)
            {
                GardadexApp.SubmitCrashReport(x);
            }
        }


        private void OptionsDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on both show and hide, but feeds are filtered again only when the options
            // dialog becomes hidden.
            if (!GardadexApp.OptionsDialog.Visible)
            {
                FeedView.FilterFeeds();
            }
        }

        public void RegistrationDialogVisibleChanged(bool visible)
        {
            // While the registration dialog is open, any pending async key generation tracked by
            // generateKeyState is cancelled, the token is cleared and the unlock timer stops. On
            // close, the timer restarts only if an unlock is still pending.
            if (visible)
            {
                Live.CancelAsync(generateKeyState);
                generateKeyState = null;
                unlock_timer.Stop();
            }
            else
            {
                if (Properties.Settings.Default.UnlockPending)
                {
                    unlock_timer.Start();
                }
            }
        }


        private void Verified_SignalUpdate(object sender, string message)
        {
            UpdateLicense();
        }

        private void UpdateLicense()
        {
            // The tooltip is rebuilt from the version each time, so the licence line is never
            // appended twice.
            feedBeastLogo.ToolTipText = "Version " + GardadexApp.kVersion.ToString();

            if (LicenseKey.Verified)
            {
                licensed_label.Text = "Licensed to:  " + LicenseKey.Registrant;
                licensed_label.Visible = true;
                feedBeastLogo.ToolTipText += "\nLicensed to: " + LicenseKey.Registrant;
            }
            else
            {
                // When unlicensed the label is hidden, even though its text is set to "Not
                // Licensed".
                licensed_label.Visible = false;
                licensed_label.Text = "Not Licensed";
                feedBeastLogo.ToolTipText += "\nNot Licensed";
            }
        }

        private void BrowserPane_IsBusy_SignalUpdate(object sender, string message)
        {
            // Shows the AppStarting cursor while any pane reports busy; setting null removes the
            // form's own cursor.
            if (BrowserPane.IsBusy)
            {
                Cursor = Cursors.AppStarting;
            }
            else
            {
                Cursor = null;
            }
        }

        private void ShowSearchBar_SignalUpdate(object sender, string message)
        {
            // Keeps the menu check in step with the item list's search bar state.
            showSearchBarToolStripMenuItem.Checked = itemListViewer1.ShowSearchBar;
        }


        #region TabPanel events

        private void TabsPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the tab strip opens a new tab.
            NewTab();
        }

        private void TabsPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowTabPanelMenu();
            }
        }

        private void ShowTabPanelMenu()
        {
            // The menu is created once and its items are rebuilt on each show; "New Tab" is bold
            // and always first, and "Close All" is added only when at least one tab exists.
            if (tabPanel_menu == null)
            {
                tabPanel_menu = new ContextMenuStrip();
            }
            tabPanel_menu.Items.Clear();
            tabPanel_menu.Items.Add("New Tab", Properties.Resources.tab, new EventHandler(newTabToolStripMenuItem_Click));
            tabPanel_menu.Items[0].Font = new Font(tabPanel_menu.Items[0].Font, FontStyle.Bold);
            if (TabPanel.TabPages.Count > 0)
                tabPanel_menu.Items.Add("Close All", null, new EventHandler(closeAllTabsToolStripMenuItem_Click));
            // The screen mouse position is converted to tab-panel client coordinates so the menu
            // opens under the pointer.
            tabPanel_menu.Show(TabPanel, TabPanel.PointToClient(MousePosition));
        }

        #endregion

        private void Voice_StartStream(int StreamNumber, object StreamPosition)
        {
            // While speech plays, the announce item is swapped for the stop item; the
            // end-of-stream handler swaps them back.
            announceRecentArticlesToolStripMenuItem.Visible = false;
            stopSpeakingToolStripMenuItem.Visible = true;
        }

        private void Voice_EndStream(int StreamNumber, object StreamPosition)
        {
            announceRecentArticlesToolStripMenuItem.Visible = true;
            stopSpeakingToolStripMenuItem.Visible = false;
        }

        #region Favorites

        private void LoadFavorites()
        {
            try
            {
                // The root folder comes from the path of favorites_watcher.
                string favoritesFolder = favorites_watcher.Path;
                DirectoryInfo objDir = new DirectoryInfo(favoritesFolder);
                // Only the bar is cleared here, and the recursive loader then adds folders and
                // links to both the bar and the bookmarks menu.
                favoritesBar.Items.Clear();

                LoadFavoriteMenuItems(objDir, bookmarksToolStripMenuItem);

                // "Configure" button
                ToolStripButton config_btn = new ToolStripButton("Configure", Properties.Resources.cog, new EventHandler(OrganizeBookmarksToolStripMenuItem_Click), "configure_button");
                // The configure button is image-only, sized 23x20 and right-aligned, and is added
                // after all links so it sits at the end of the bar.
                config_btn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                config_btn.Alignment = ToolStripItemAlignment.Right;
                config_btn.AutoSize = false;
                config_btn.Height = 20;
                config_btn.Width = 23;

                favoritesBar.Items.Add(config_btn);
            }
            catch
            {
                // Any failure while building is replaced by a generic exception with this message.
                throw new Exception("Unable to load favorites.");
            }
        }

        /// <summary>
        /// Walks the folder depth-first: each subfolder becomes a submenu filled by a recursive
        /// call, then each .url file in this folder becomes a dropdown entry. Files in any folder
        /// named "links", at any depth, also become favorites bar buttons.
        /// </summary>
        private void LoadFavoriteMenuItems(DirectoryInfo objDir, ToolStripMenuItem menuitem)
        {
            try
            {
                string text = string.Empty;
                string URL = string.Empty;

                DirectoryInfo[] dirs = objDir.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    ToolStripMenuItem mnuFolder = new ToolStripMenuItem(dir.Name, Properties.Resources.folder);
                    menuitem.DropDownItems.Add(mnuFolder);
                    LoadFavoriteMenuItems(dir, mnuFolder);
                }

                // The folder name is compared with "links" ignoring case.
                bool isRoot = objDir.Name.Equals("links", StringComparison.CurrentCultureIgnoreCase);

                FileInfo[] files = objDir.GetFiles("*.url");
                foreach (FileInfo fi in files)
                {
                    text = Path.GetFileNameWithoutExtension(fi.Name);
                    // The target URL is read from the shortcut file by
                    // cEXWB.ResolveInternetShortCut.
                    URL = cEXWB.ResolveInternetShortCut(fi.FullName);

                    Bitmap icon;
                    try
                    {
                        // If the shell icon can't be read, the generic HTML icon is used and the
                        // link is still added.
                        icon = FileIconGrabber.GetFileIcon(fi.FullName, true).ToBitmap();
                    }
                    catch
                    {
                        icon = Properties.Resources.text_html;
                    }

                    // root-level links go into the favorites bar
                    if (isRoot)
                    {
                        // Bar labels longer than 20 characters show the first 20 plus "..."; for
                        // example a 25-character name is cut to 20 characters, and its tooltip
                        // shows the full name, a newline, then the URL. Shorter names get just the
                        // URL as tooltip.
                        ToolStripButton btn = new ToolStripButton(text.Length > 20 ? text.Substring(0, 20) + "..." : text, icon);
                        btn.AutoToolTip = false;
                        if (text.Length > 20)
                        {
                            btn.ToolTipText = text + "\n";
                        }
                        else
                        {
                            btn.ToolTipText = "";
                        }
                        btn.ToolTipText += URL;
                        // The tag stores the URL and name joined by "|FB|", which the click
                        // handlers split again.
                        btn.Tag = URL + "|FB|" + text;
                        btn.Click += new EventHandler(btn_Click);
                        btn.ImageAlign = ContentAlignment.MiddleRight;
                        btn.TextAlign = ContentAlignment.MiddleRight;
                        // first_in_list
                        if (favoritesBar.Items.Count == 0)
                        {
                            // Only the first button on the bar gets a 2-pixel left margin.
                            btn.Margin = new Padding(2, 0, 0, 1);
                        }
                        else
                        {
                            btn.Margin = new Padding(0, 0, 0, 1);
                        }
                        favoritesBar.Items.Add(btn);
                    }

                    // all links go into the bookmarks dropdown
                    ToolStripMenuItem dropdown_item = new ToolStripMenuItem(text.Length > 80 ? text.Substring(0, 80) + "..." : text, icon);
                    // Dropdown entries use the same layout with an 80-character limit.
                    if (text.Length > 80)
                    {
                        dropdown_item.ToolTipText = text + "\n";
                    }
                    else
                    {
                        dropdown_item.ToolTipText = "";
                    }
                    dropdown_item.ToolTipText += URL;
                    dropdown_item.Tag = URL + "|FB|" + text;
                    dropdown_item.Click += new EventHandler(favorite_Click);
                    menuitem.DropDownItems.Add(dropdown_item);
                }
            }
            catch (Exception)
            {
                throw new Exception("Error building favorites menu.");
            }
        }

        void favorite_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // Splits the tag on "|FB|" and drops empty parts: "U|FB|T" gives URL U and title T,
            // while a link with an empty name gives "U|FB|", a single part, so U becomes the title
            // too.
            string[] tag = ((string)item.Tag).Split(new string[] { "|FB|" }, StringSplitOptions.RemoveEmptyEntries);
            string URL = tag[0];
            string title = (tag.Length > 1) ? tag[1] : tag[0];
            // Bookmarks open in a new tab only when OpenBookmarksInNewTab is set.
            Navigate(URL, title, Properties.Settings.Default.OpenBookmarksInNewTab);
        }

        void btn_Click(object sender, EventArgs e)
        {
            ToolStripButton item = (ToolStripButton)sender;
            // Same tag parsing as for dropdown entries, used for the favorites bar buttons.
            string[] tag = ((string)item.Tag).Split(new string[] { "|FB|" }, StringSplitOptions.RemoveEmptyEntries);
            string URL = tag[0];
            string title = (tag.Length > 1) ? tag[1] : tag[0];
            Navigate(URL, title, Properties.Settings.Default.OpenBookmarksInNewTab);
        }

        #endregion

        #region Search modules

        private void LoadExtensions()
        {
            try
            {
                // Every file under the plugin folder, including subfolders, is tried; an exception
                // at any point stops the scan and is swallowed, so files after it are not loaded.
                string[] files =
                    Directory.GetFiles(Path.Combine(GardadexApp.Path, kPluginDirectory), "*.*", SearchOption.AllDirectories);
                foreach (string file in files)
                    LoadExtension(file);
            }
            catch
            {
            }
        }


        private void LoadExtension(string path)
        {
            // Files that produce no search module (null) are skipped.
            SearchModule search_module = SearchModule.FromOpenSearchXmlFile(path);
            if (search_module != null)
            {
                searchModules.Add(search_module);
            }
        }
                        
        #endregion

        #endregion

        #region Public Methods

        public void SelectItem(GardadexItem item)
        {
            // The feed is assigned only when it differs, so the current selection isn't set again
            // before the item is selected.
            if (FeedView.SelectedFeed != item.ParentFeed)
            {
                FeedView.SelectedFeed = item.ParentFeed;
            }
            ItemView.SelectItem(item);
        }

        /// <summary>
        /// Selects the specified feed if it exists.
        /// </summary>
        public void SelectFeed(GardadexFeed feed, bool changeView)
        {
            
            // With changeView, Browser mode switches back to the last two-pane layout so the
            // selection can be seen.
            FeedView.SelectFeed(feed);
            if (changeView && ViewMode == ViewModeOptions.Browser) ViewMode = LastDualMode;
        }

        public GardadexFeed NavigateFeed(string url, string title, bool changeView)
        {
            // Identifies or creates the feed for the URL and title, selects it and returns it.
            GardadexFeed feed = GardadexApp.IdentifyFeed(url, title, false, true);
            FeedView.SelectedFeed = feed;
            if (changeView && ViewMode == ViewModeOptions.Browser) ViewMode = LastDualMode;
            return feed;
        }

        public void NavigateItem(GardadexItem item)
        {
            // Uses the saved new-tab and background-tab preferences.
            NavigateItem(item, OpenArticlesInNewTab, Gardadex.Properties.Settings.Default.OpenTabsInBackground);
        }

        public void NavigateItem(GardadexItem item, bool newTab, bool openBehind)
        {
            // The item's feed and the item are selected first, then a tab already showing the
            // item's Link is just selected and no navigation happens.
            SelectItem(item);
            BrowserPane b = GetTabFromUrl(item.Link);
            if (b != null)
            {
                b.TabPage.Select();
                return;
            }
            BrowserPane previousTab = CurrentBrowserPane;
            // Worked out before a pane is taken, because taking one may change the current pane.
            bool isSameFeed = (previousTab == null ? false : previousTab.TargetFeed == item.ParentFeed);
            b = GetTabForNavigation(newTab, false);
            // The pane is recorded as the feed's tab before navigating.
            item.ParentFeed.Tab = b;
            b.Navigate(item);
            if (previousTab != null)
            {
                // For background opening outside List mode, the previous tab is selected again,
                // but only if it showed the same feed.
                if (openBehind && ViewMode != ViewModeOptions.List)
                {
                    if (isSameFeed) previousTab.TabPage.Select();
                }
            }
            // MaximizeArticles switches to Browser mode; otherwise List mode returns to the last
            // two-pane layout.
            if (Properties.Settings.Default.MaximizeArticles)
            {
                ViewMode = ViewModeOptions.Browser;
            }
            else
            {
                if (ViewMode == ViewModeOptions.List) ViewMode = LastDualMode;
            }
            SaveTabState();
        }

        public BrowserPane Navigate(string url, string title)
        {
            // The shorter overloads pass false for each omitted flag.
            return Navigate(url, title, false, false);
        }

        public BrowserPane Navigate(string url, string title, bool newTab)
        {
            return Navigate(url, title, newTab, false);
        }

        public BrowserPane Navigate(string url, string title, bool newTab, bool passive)
        {
            return Navigate(url, title, newTab, passive, false);
        }

        public BrowserPane Navigate(string url, string title, bool newTab, bool passive, bool verified)
        {
            // An empty or null URL returns null without touching any tab.
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            // A tab already showing the URL is selected and returned as is; the title and flags
            // are not applied to it.
            BrowserPane b = GetTabFromUrl(url);
            if (b != null)
            {
                b.TabPage.Select();
                return b;
            }
            b = GetTabForNavigation(newTab, passive);
            // Otherwise a new or reused pane is navigated with the given flags, List mode is left,
            // and the tab state is saved.
            b.Navigate(url, title, verified, passive, true);
            if (ViewMode == ViewModeOptions.List) ViewMode = LastDualMode;
            SaveTabState();
            return b;
        }

        public void ShowFeedSummary(GardadexFeed feed)
        {
            if (feed == null) return;
            // A summary page is found by its temp file path, for example a feed with Id 42 maps to
            // TempFolder + "feed42.html".
            BrowserPane summary = GetTabFromUrl(GardadexApp.TempFolder + "feed" + feed.Id + ".html");
            if (summary != null)
            {
                feed.Tab = summary;
                feed.Tab.TabPage.Select();
            }
            else
            {
                // With no such tab, a new tab is always opened, the summary is built into it and
                // selected, and the tab state is saved.
                feed.Tab = GetTabForNavigation(true, false);
                BuildFeedSummary(feed, feed.Tab);
                feed.Tab.TabPage.Select();
                SaveTabState();
            }
            if (ViewMode == ViewModeOptions.List) ViewMode = LastDualMode;
        }



        public void UpdateFeedSummary(GardadexFeed feed)
        {
            if (feed == null) return;
            BrowserPane summary = null;
            // Finds the first tab that is a summary page for this feed; summary is reset to null
            // after each miss, so it is null after the loop when none matches.
            foreach (MdiTabControl.TabPage tab in TabPanel.TabPages)
            {
                summary = ((BrowserPane)(tab.Form));
                if (summary.TargetFeed == feed && summary.IsSummaryPage)
                {
                    break;
                }
                summary = null;
            }
            if (summary == null) return;
            // The summary is rebuilt in place, without selecting the tab or saving tab state.
            BuildFeedSummary(feed, summary);
        }

        #endregion

    }
}
