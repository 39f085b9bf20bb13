/*
 * Drives the main FeedBrowser3 window through its menus, tool strips and private handlers. It
 * covers view modes, browser tabs and their restore, feed history and deletion, refresh schedules,
 * OPML import and export, web search, favorites, OpenSearch plugins and typed feed addresses. All
 * tests share one window through a static field, so each test sets up what it needs and leaves its
 * state behind for the next. UI work goes through UiHost.Run, items are found by name across the
 * menu and address bars, and private handlers are invoked by reflection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Gardadex.Properties;
using Xunit;

namespace Gardadex.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Created once when the class is first used. Every test acts on this same window.
        /// </summary>
        static readonly FeedBrowser3 w = UiHost.StartWindow();

        public WindowTests()
        {
            // Under Mono a modal dialog closed by an earlier test can leave the window disabled.
            UiHost.Run(() => w.Enabled = true);
        }

        /// <summary>
        /// Searches the menu bar and address bar, including all nested drop-down items, and returns
        /// the first item with the given name. First throws if nothing matches.
        /// </summary>
        static ToolStripItem Item(string name)
        {
            return new[] { "menuBar", "addressBar" }.SelectMany(s => All(((ToolStrip)w.Controls.Find(s, true)[0]).Items)).First(i => i.Name == name);
        }

        /// <summary>
        /// Flattens a tool strip item collection depth first. Each item is followed by its
        /// drop-down items, recursively, so a submenu entry comes right after its parent.
        /// </summary>
        static System.Collections.Generic.IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? All(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0]));
        }

        /// <summary>
        /// Looks only at the direct drop-down children, matching by display text, and returns null
        /// when there is no match.
        /// </summary>
        static ToolStripItem Child(ToolStripDropDownItem menu, string text)
        {
            return menu.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
        }

        /// <summary>
        /// Calls a FeedBrowser3 method, public or not, on the shared window. Exceptions thrown
        /// inside it surface wrapped in TargetInvocationException.
        /// </summary>
        static void Call(string method, params object[] args)
        {
            typeof(FeedBrowser3).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(w, args);
        }

        static string FeedFile(string name)
        {
            string file = Path.Combine(UiHost.DataPath, name + ".xml");
            File.WriteAllText(file, "<rss version=\"2.0\"><channel><title>" + name + "</title><link>http://127.0.0.1:1/</link><item><title>" + name + " news</title><link>http://127.0.0.1:1/" + name + "</link></item></channel></rss>");
            return file;
        }

        /// <summary>
        /// Encodes three collapse flags as letters, T for collapsed: splitter 1's Panel2, then
        /// splitter 3's Panel1 and Panel2. "FFT" means only splitter 3's second panel is hidden.
        /// </summary>
        static string Collapsed(SplitContainer s1, SplitContainer s3) { return (s1.Panel2Collapsed ? "T" : "F") + (s3.Panel1Collapsed ? "T" : "F") + (s3.Panel2Collapsed ? "T" : "F"); }

        [Fact]
        public void ViewModesMoveThePanes()
        {
            UiHost.Run(() =>
            {
                SplitContainer s1 = (SplitContainer)w.Controls.Find("liveSplitContainer1", true)[0], s3 = (SplitContainer)w.Controls.Find("liveSplitContainer3", true)[0];
                // Browser mode is set first, so each menu click below starts from a known mode.
                w.ViewMode = FeedBrowser3.ViewModeOptions.Browser;
                Item("standardToolStripMenuItem").PerformClick();
                Assert.Same(s1.Panel2, w.TabPanel.Parent);
                Assert.Equal("FFT", Collapsed(s1, s3));
                Item("alternateToolStripMenuItem").PerformClick();
                Assert.Same(s3.Panel2, w.TabPanel.Parent);
                Assert.Equal("TFF", Collapsed(s1, s3));
                Item("fullBrowserToolStripMenuItem").PerformClick();
                Assert.Same(s3.Panel2, w.TabPanel.Parent);
                Assert.Equal("TTF", Collapsed(s1, s3));
                // Full list collapses both of splitter 3's outer panels' partners ("TFT") and
                // checks its menu entry. LastDualMode still reports Alternate, the two-pane mode
                // clicked before the full modes.
                Item("fullListToolStripMenuItem").PerformClick();
                Assert.Equal("TFT", Collapsed(s1, s3));
                Assert.True(((ToolStripMenuItem)Item("fullListToolStripMenuItem")).Checked);
                Assert.Equal(FeedBrowser3.ViewModeOptions.Alternate, w.LastDualMode);
            });
        }

        [Fact]
        public void TabsOpenCloseAndAreRestoredFromTheSavedState()
        {
            string page = new Uri(Path.Combine(UiHost.DataPath, "tabpage.html")).AbsoluteUri;
            UiHost.Run(() =>
            {
                MdiTabControl.TabPageCollection tabs = w.TabPanel.TabPages;
                // Closing all tabs first gives a known count of zero. New tab adds one, and
                // Navigate with its last argument true adds a second, as the count of 2 shows.
                Item("closeAllTabsToolStripMenuItem").PerformClick();
                Assert.Equal(0, tabs.Count);
                Item("newTabToolStripMenuItem").PerformClick();
                w.Navigate(page, "Tab page", true);
                Assert.Equal(2, tabs.Count);
                Assert.Equal(page, w.CurrentBrowserPane.UrlString);
                Item("closeTabToolStripMenuItem").PerformClick();
                Assert.Equal(1, tabs.Count);
                Item("closeAllTabsToolStripMenuItem").PerformClick();
                Assert.Equal(0, tabs.Count);
                // With RestoreTabs enabled, the private RestoreTabs method reopens the two tabs
                // that were open before the close-all, including the navigated page.
                Settings.Default.RestoreTabs = true;
                Call("RestoreTabs");
                Assert.Equal(2, tabs.Count);
                Assert.Contains(tabs.Cast<MdiTabControl.TabPage>(), t => ((BrowserPane)t.Form).UrlString == page);
            });
        }

        [Fact]
        public void BackAndForwardReturnToTheFeedsVisited()
        {
            UiHost.Run(() =>
            {
                GardadexFeed a = GardadexApp.IdentifyFeed(FeedFile("HistoryA"), "History A", true, false);
                GardadexFeed b = GardadexApp.IdentifyFeed(FeedFile("HistoryB"), "History B", true, false);
                // Selecting a and then b builds the history. The back button must return to a, and
                // forward must return to b.
                w.FeedView.SelectedFeed = a;
                w.FeedView.SelectedFeed = b;
                ((ToolStripSplitButton)Item("feedBack_button")).PerformButtonClick();
                Assert.Same(a, w.FeedView.SelectedFeed);
                ((ToolStripSplitButton)Item("feedForward_button")).PerformButtonClick();
                Assert.Same(b, w.FeedView.SelectedFeed);
            });
        }

        [Fact]
        public void SwitchingBackToAFeedWithAnArticleSelectedKeepsTheArticleReadable()
        {
            UiHost.Run(() =>
            {
                GardadexFeed a = GardadexApp.IdentifyFeed(FeedFile("SwitchA"), "Switch A", true, false);
                GardadexFeed b = GardadexApp.IdentifyFeed(FeedFile("SwitchB"), "Switch B", true, false);
                a.Refresh();
                w.FeedView.SelectedFeed = a;
                GardadexItem held = a.GetAllItems()[0];
                w.ItemView.SelectItem(held);
                // Leaving a feed and returning to it while one of its articles is selected must
                // leave that article's title unchanged.
                w.FeedView.SelectedFeed = b;
                w.FeedView.SelectedFeed = a;
                Assert.Equal("SwitchA news", held.Title);
            });
        }

        [Fact]
        public void DeletingTheSelectedFeedWithAnArticleSelectedRemovesItAndStepsBack()
        {
            UiHost.Run(() =>
            {
                GardadexFeed a = GardadexApp.IdentifyFeed(FeedFile("KeepA"), "Keep A", true, false);
                GardadexFeed b = GardadexApp.IdentifyFeed(FeedFile("DropB"), "Drop B", true, false);
                b.Refresh();
                w.FeedView.SelectedFeed = a;
                w.FeedView.SelectedFeed = b;
                w.ItemView.SelectItem(b.GetAllItems()[0]);
                // The id is read before deletion so the feeds collection can be checked
                // afterwards. Deleting the selected feed must step the view back to a, the feed
                // selected before it.
                int id = b.Id;
                b.cmd_Delete.Execute();
                Assert.False(GardadexApp.Feeds.ContainsKey(id));
                Assert.Same(a, w.FeedView.SelectedFeed);
                // The status label must start with the new feed count and stay on the strip rather
                // than move into its overflow.
                ToolStripItem label = w.FeedView.feed_statusStrip.Items.Cast<ToolStripItem>().First(i => i.Name == "feedList_statusLabel");
                Assert.StartsWith(GardadexApp.Feeds.Count + " feed", label.Text);
                Assert.False(label.IsOnOverflow);
            });
        }

        [Fact]
        public void EveryRefreshScheduleEntrySetsTheSchedule()
        {
            UiHost.Run(() =>
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)Item("refreshScheduleToolStripMenuItem");
                // The drop-down is filled by its opening handler, so that handler is called before
                // the entries are clicked. Every non-separator entry is clicked in order, and the
                // last one must leave 1440 minutes, that is 1440 × 60000 milliseconds.
                Call("refreshScheduleToolStripMenuItem_DropDownOpening", menu, EventArgs.Empty);
                foreach (ToolStripItem entry in menu.DropDownItems.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).ToArray())
                    entry.PerformClick();
                Assert.Equal(1440 * 60000, Settings.Default.UpdateSchedule);
            });
        }

        [Fact]
        public void OpmlImportAddsItsFeedsOnceAndExportWritesTheSubscribedOnes()
        {
            string opml = Path.Combine(UiHost.DataPath, "import.opml"), export = Path.Combine(UiHost.DataPath, "export.opml");
            File.WriteAllText(opml, "<opml version=\"1.0\"><body><outline text=\"Group\"><outline type=\"rss\" text=\"Opml One\" xmlUrl=\"http://127.0.0.1:1/one.xml\"/>"
                + "<outline type=\"rss\" text=\"Opml Two\" xmlUrl=\"http://127.0.0.1:1/two.xml\"/></outline></body></opml>");
            UiHost.Run(() =>
            {
                int before = GardadexApp.Feeds.Count;
                // Importing the same file twice must add its two feeds only once, so the count
                // rises by exactly 2. Each feed keeps its outline's text as its title.
                Call("importOpml_dialog_FileOk", new OpenFileDialog { FileName = opml }, new CancelEventArgs());
                Call("importOpml_dialog_FileOk", new OpenFileDialog { FileName = opml }, new CancelEventArgs());
                Assert.Equal(before + 2, GardadexApp.Feeds.Count);
                Assert.Equal("Opml One", GardadexApp.GetFeedFromUrl("http://127.0.0.1:1/one.xml").Title);
                // A feed added with its third argument false must be left out of the export, while
                // the imported feeds are written.
                GardadexApp.IdentifyFeed("http://127.0.0.1:1/unsubscribed.xml", "Unsubscribed", false, false);
                Call("exportOpml_dialog_FileOk", new SaveFileDialog { FileName = export }, new CancelEventArgs());
            });
            XmlDocument doc = new XmlDocument();
            doc.Load(export);
            string[] urls = doc.SelectNodes("//outline[@type='rss']/@xmlUrl").Cast<XmlNode>().Select(n => n.Value).ToArray();
            Assert.Contains("http://127.0.0.1:1/two.xml", urls);
            Assert.DoesNotContain("http://127.0.0.1:1/unsubscribed.xml", urls);
            // An outline without a text attribute makes the import throw, seen here wrapped by
            // reflection. The feeds table must still raise TableChanged afterwards, so the failed
            // import leaves change notification working.
            File.WriteAllText(opml, "<opml><body><outline type=\"rss\" xmlUrl=\"http://127.0.0.1:1/untitled.xml\"/></body></opml>");
            UiHost.Run(() =>
            {
                Assert.Throws<TargetInvocationException>(() => Call("importOpml_dialog_FileOk", new OpenFileDialog { FileName = opml }, new CancelEventArgs()));
                int changed = 0;
                GardadexApp.Db.FeedsTable.TableChanged += delegate { changed++; };
                GardadexApp.IdentifyFeed("http://127.0.0.1:1/after-import.xml", "After", true, false);
                Assert.NotEqual(0, changed);
            });
        }

        [Fact]
        public void AGoogleSearchSendsTheWholeTextAsTheQuery()
        {
            UiHost.Run(() =>
            {
                // The whole text is percent-encoded into the q parameter: spaces become %20 and
                // the ampersand %26, so it is not split into a second parameter.
                w.SearchGoogle("fish & chips");
                Assert.Equal("http://www.google.com/search?q=fish%20%26%20chips", w.CurrentBrowserPane.UrlString);
            });
        }

        [Fact]
        public void FavoritesShowInTheBookmarksMenuAndBarAndOpen()
        {
            // When the system has no Favorites folder, the app's global data Favorites folder is
            // used. One shortcut goes in Links for the favorites bar, and one at the top level for
            // the bookmarks menu.
            string favorites = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            if (favorites.Length == 0) favorites = Path.Combine(GardadexApp.GlobalDataPath, "Favorites");
            string page = new Uri(Path.Combine(UiHost.DataPath, "bookmarked.html")).AbsoluteUri;
            Directory.CreateDirectory(Path.Combine(favorites, "Links"));
            File.WriteAllText(Path.Combine(favorites, "Links", "Bar Site.url"), "[InternetShortcut]\r\nURL=http://127.0.0.1:1/bar\r\n");
            File.WriteAllText(Path.Combine(favorites, "Menu Site.url"), "[InternetShortcut]\r\nURL=" + page + "\r\n");
            ToolStripMenuItem menu = (ToolStripMenuItem)Item("bookmarksToolStripMenuItem");
            // The menu entry may appear only after a delay, so the drop-down is opened, checked
            // and closed on the UI thread until "Menu Site" is present.
            Assert.True(UiHost.WaitFor(() =>
            {
                bool shown = false;
                UiHost.Run(() => { menu.ShowDropDown(); shown = Child(menu, "Menu Site") != null; menu.HideDropDown(); });
                return shown;
            }));
            UiHost.Run(() =>
            {
                ToolStrip bar = (ToolStrip)w.Controls.Find("favoritesBar", true)[0];
                Assert.Contains(bar.Items.Cast<ToolStripItem>(), i => i.Text == "Bar Site");
                Child(menu, "Menu Site").PerformClick();
                Assert.Equal(page, w.CurrentBrowserPane.UrlString);
            });
        }

        [Fact]
        public void AnOpenSearchModuleAddedToPluginsIsListedAndSearchesWithItsTemplate()
        {
            string plugins = Path.Combine(GardadexApp.Path, "Plugins"), file = Path.Combine(plugins, "window-test-search.xml");
            // The Plugins directory is removed at the end only if this test created it.
            bool made = !Directory.Exists(plugins);
            Directory.CreateDirectory(plugins);
            File.WriteAllText(file, "<OpenSearchDescription xmlns=\"http://a9.com/-/spec/opensearch/1.1/\"><ShortName>Local Search</ShortName><Description>Searches here</Description>"
                + "<Url type=\"application/rss+xml\" template=\"http://127.0.0.1:1/search?q={searchTerms}&amp;f=rss\"/><Image type=\"image/vnd.microsoft.icon\">" + file + ".ico</Image></OpenSearchDescription>");
            try
            {
                UiHost.Run(() =>
                {
                    Settings.Default.DefaultSearchModule = "";
                    // The default module is cleared, and the watcher handler is called directly as
                    // if the file had just been created, so the module is listed. Searching then
                    // substitutes the encoded terms into the template, giving
                    // q=red%20apples&f=rss, and the result becomes the selected feed.
                    Call("PluginDirectoryUpdated", null, new FileSystemEventArgs(WatcherChangeTypes.Created, plugins, Path.GetFileName(file)));
                    Assert.NotNull(Child((ToolStripDropDownButton)Item("searchModules_menu"), "Local Search"));
                    Item("search_textBox").Text = "red apples";
                    Item("search_button").PerformClick();
                    Assert.Equal("http://127.0.0.1:1/search?q=red%20apples&f=rss", w.FeedView.SelectedFeed.Url);
                });
            }
            finally
            {
                File.Delete(file);
                if (made) Directory.Delete(plugins);
            }
        }

        [Fact]
        public void AFeedAddressTypedInTheAddressBoxOpensAsAFeed()
        {
            string url = new Uri(FeedFile("Typed")).AbsoluteUri;
            UiHost.Run(() =>
            {
                Item("address_textBox").Text = url;
                // The key handler is called directly with Return. The feed opens later, so the
                // selected feed is polled until its Url matches the typed file URL.
                Call("feed_box_KeyDown", null, new KeyEventArgs(Keys.Return));
            });
            Assert.True(UiHost.WaitFor(() => w.FeedView.SelectedFeed != null && w.FeedView.SelectedFeed.Url == url));
        }
    }
}
