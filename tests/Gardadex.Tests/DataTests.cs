/*
 * Tests of the data layer: database creation, feed parsing and the batched change events of a
 * table. They run against the app that UiHost starts, in a fresh temporary folder that the static
 * constructor creates once. Each feed is registered by the file URI of a file in that folder, and
 * the test then writes the file and calls the feed's own Refresh on the UI host, so the file's
 * contents decide what each fetch sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

namespace Gardadex.Tests
{
    public class DataTests
    {
        /// <summary>
        /// A GUID in the name keeps each run's files apart from the files of earlier runs.
        /// </summary>
        static readonly string dir = Path.Combine(Path.GetTempPath(), "gardadex-data-" + Guid.NewGuid().ToString("N"));

        static DataTests()
        {
            UiHost.StartApp();
            Directory.CreateDirectory(dir);
        }

        static GardadexFeed Feed(string name)
        {
            GardadexFeed feed = null;
            // The feed is registered unsubscribed and before its file exists, so it is fetched
            // only by this class's explicit Refresh calls.
            UiHost.Run(() => feed = GardadexApp.IdentifyFeed(new Uri(Path.Combine(dir, name)).AbsoluteUri, name, false, false));
            return feed;
        }

        static List<GardadexItem> Refresh(GardadexFeed feed)
        {
            List<GardadexItem> items = null;
            UiHost.Run(() => items = feed.Refresh());
            return items;
        }

        [Fact]
        public void DatabaseIsCreatedUpgradedAndOpenedAgain()
        {
            string folder = Path.Combine(dir, "db");
            // The first constructor creates the database file; the second opens the existing one,
            // and the version table must then report version 1.
            UiHost.Run(() => new GardadexDb(folder, "test.sdf", ""));
            GardadexDb db = null;
            UiHost.Run(() => db = new GardadexDb(folder, "test.sdf", ""));
            Assert.Equal(1, db.Scalar<int>("select max(version) from version"));
        }

        [Fact]
        public void RefreshParsesRssAndAtomAddsOnlyNewLinksAndMatchesWatchwords()
        {
            // A high-priority watchword makes the item titled "About zebrafish" count one match,
            // while "Other" counts none.
            UiHost.Run(() => new Watchword(null, "zebrafish", Watchword.PriorityValue.High, true));
            GardadexFeed feed = Feed("mixed.xml");
            File.WriteAllText(Path.Combine(dir, "mixed.xml"), "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>Rss&nbsp;feed</title>"
                + "<item><title>About zebrafish</title><link>http://127.0.0.1:1/1</link></item><item><title>Other</title><link>http://127.0.0.1:1/2</link></item></channel></rss>");
            List<GardadexItem> items = Refresh(feed);
            Assert.Equal(2, items.Count);
            Assert.Equal(1, items.Find(i => i.Link == "http://127.0.0.1:1/1").NumMatches);
            Assert.Equal(0, items.Find(i => i.Link == "http://127.0.0.1:1/2").NumMatches);

            // The Atom rewrite repeats link /2 and adds /3, so the second refresh returns only /3,
            // the feed holds three items and its title follows the new document.
            File.WriteAllText(Path.Combine(dir, "mixed.xml"), "<feed xmlns=\"http://www.w3.org/2005/Atom\"><title>Atom feed</title>"
                + "<entry><title>Other</title><link href=\"http://127.0.0.1:1/2\"/></entry><entry><title>Third</title><link href=\"http://127.0.0.1:1/3\"/></entry></feed>");
            items = Refresh(feed);
            Assert.Equal("http://127.0.0.1:1/3", Assert.Single(items).Link);
            Assert.Equal(3, feed.GetAllItems().Count);
            Assert.Equal("Atom feed", feed.Title);
        }

        [Fact]
        public void AFetchStoresItsArticlesOldestFirstSoTheNewestAreListedFirst()
        {
            GardadexFeed feed = Feed("dated.xml");
            // Item i is dated i hours ago, so Item 1 is the newest, and the refresh must return
            // the items in the order Item 1, Item 2, Item 3.
            File.WriteAllText(Path.Combine(dir, "dated.xml"), "<rss version=\"2.0\"><channel><title>Dated</title>" + string.Concat(Enumerable.Range(1, 3).Select(i =>
                "<item><title>Item " + i + "</title><link>http://127.0.0.1:1/dated/" + i + "</link><pubDate>" + DateTime.UtcNow.AddHours(-i).ToString("r") + "</pubDate></item>")) + "</channel></rss>");
            Assert.Equal(new[] { "Item 1", "Item 2", "Item 3" }, Refresh(feed).Select(i => i.Title));
        }

        [Fact]
        public void FetchErrorIsRecordedInErrors()
        {
            // missing.xml is never written, so the fetch fails; the refresh returns an empty list
            // and records exactly one error.
            GardadexFeed feed = Feed("missing.xml");
            Assert.Empty(Refresh(feed));
            Assert.Single(feed.Errors);
        }

        [Fact]
        public void BatchRaisesOneTableChanged()
        {
            DataTable table = new DataTable("t");
            table.Columns.Add("id", typeof(int));
            List<DataTable.TableChangedEventArgs> raised = new List<DataTable.TableChangedEventArgs>();
            table.TableChanged += (sender, e) => raised.Add(e);
            // The add before BeginUpdate raises its own event, while the two adds and the edit
            // inside the batch come as one event with two added rows and one modified row.
            table.Rows.Add(1);
            table.BeginUpdate();
            table.Rows.Add(2);
            table.Rows.Add(3);
            table.Rows[0]["id"] = 4;
            table.EndUpdate();
            Assert.Equal(2, raised.Count);
            Assert.Equal(2, raised[1].AddedRows.Length);
            Assert.Single(raised[1].ModifiedRows);
        }
    }
}
