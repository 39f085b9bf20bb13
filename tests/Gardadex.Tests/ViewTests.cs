/*
 * Covers the feed and article views. A feed built from a generated local RSS file is listed in the
 * article list and narrowed by the flag and search filters. A new article from an automatic
 * refresh reaches the notification popup, and a watchword mapper writes edits back to its data
 * row. NewFeed gives every call its own temporary directory and distinct links, so feeds from
 * different tests do not collide.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Gardadex.Properties;
using Xunit;

namespace Gardadex.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Builds an RSS 2.0 file with one item per title and registers it on the UI thread through
        /// IdentifyFeed. Each link drops the spaces from its title and appends the directory's hash
        /// code, so "Apple pie" becomes Applepie followed by that number. Titles are inserted
        /// unescaped and must be valid XML text.
        /// </summary>
        private static GardadexFeed NewFeed(params string[] titles)
        {
            string dir = Path.Combine(Path.GetTempPath(), "gardadex-views-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            UiHost.StartApp();
            string file = Path.Combine(dir, "feed.xml");
            string items = "";
            foreach (string title in titles) items += "<item><title>" + title + "</title><link>http://127.0.0.1/" + title.Replace(" ", "") + dir.GetHashCode() + "</link></item>";
            File.WriteAllText(file, "<rss version=\"2.0\"><channel><title>Views</title><link>http://127.0.0.1/</link>" + items + "</channel></rss>");
            GardadexFeed feed = null;
            UiHost.Run(() => feed = GardadexApp.IdentifyFeed(file, "Views", true, false));
            return feed;
        }

        [Fact]
        public void SelectingAFeedListsItsArticlesAndTheFiltersNarrowThem()
        {
            FeedViewer feeds = UiHost.StartWindow().FeedView;
            UiHost.Run(() =>
            {
                GardadexFeed feed = NewFeed("Apple pie", "Banana split", "Cherry tart");
                feed.Refresh();
                ItemListViewer articles = feeds.ItemList;
                feeds.SelectedFeed = feed;
                Assert.Equal(3, articles.ListViewer.Items.Count);

                // Flagging one item and then filtering all items by AllFlagged must leave only
                // that item. The two filter changes sit between BeginFilter and EndFilter, and the
                // list is checked after EndFilter.
                feed.GetAllItems().Find(i => i.Title == "Banana split").cmd_Flag.Execute();
                articles.BeginFilter();
                articles.FilterAll = true;
                articles.FlagFilter = ItemListViewer.FlagFilterOptions.AllFlagged;
                articles.EndFilter();
                Assert.Equal("Banana split", ((GardadexItem)articles.ListViewer.Items[0]).Title);
                Assert.Single(articles.ListViewer.Items);

                // The search filter takes its text from the feed's Search property. Once the feed
                // is targeted and the search bar is shown, only "Cherry tart" must remain.
                articles.FilterAll = false;
                feed.Search = "tart";
                articles.TargetFeed = feed;
                articles.ShowSearchBar.State = true;
                Assert.Equal("Cherry tart", ((GardadexItem)articles.ListViewer.Items[0]).Title);
                Assert.Single(articles.ListViewer.Items);
            });
        }

        [Fact]
        public void ANewArticleOfARefreshedFeedReachesThePopup()
        {
            GardadexFeed feed = NewFeed("Fresh news");
            Settings.Default.ShowPopupNotifications = true;
            IList popupItems = null;
            UiHost.StartWindow();
            UiHost.Run(() =>
            {
                // The popup's list is a private field read by reflection. Its Items list is kept
                // so it can be polled from outside the UI thread after the automatic refresh.
                ListViewer list = (ListViewer)typeof(NotifyPopup).GetField("listView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GardadexApp.NotifyWindow);
                popupItems = list.Items;
                GardadexApp.NotifyWindow.ClearItems();
                feed.RefreshAuto(true);
            });
            // An earlier test's refresh may still add its article, so the popup is searched.
            Func<bool> listed = () =>
            {
                for (int i = 0; i < popupItems.Count; i++)
                    if (popupItems[i] is GardadexItem item && item.Title == "Fresh news") return true;
                return false;
            };
            Assert.True(UiHost.WaitFor(listed));
            Settings.Default.ShowPopupNotifications = false;
        }

        [Fact]
        public void AWatchwordEditIsKept()
        {
            // The table's three columns match what the Watchword wraps: the word, a priority
            // stored as short, and an enabled flag.
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("word", typeof(string));
            table.Columns.Add("priority", typeof(short));
            table.Columns.Add("enabled", typeof(bool));
            Watchword watchword = new Watchword(table.Rows.Add("news", (short)3, true));
            ListMapper mapper = new WatchwordsMapper();
            Assert.Contains(mapper.Columns, c => c.ColumnName == "Priority");
            mapper.SetEditAttribute(watchword, "Enabled", false);
            // Priority is set from its display text "High" and must come back as the enum value
            // High.
            mapper.SetEditAttribute(watchword, "Priority", "High");
            Assert.False(watchword.Enabled);
            Assert.Equal(Watchword.PriorityValue.High, watchword.Priority);
        }
    }
}
