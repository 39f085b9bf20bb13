/*
 * Wraps one feed's database row and its articles: properties read and write that row, each Live
 * toggle saves its column when it changes, and each Command binds a user action to a method here.
 * Articles come from Query, GetItem or GetAllItems, which hand out one shared GardadexItem per id
 * while the items table is loaded and fresh objects otherwise. RefreshAuto runs Download on a pool
 * thread, which inserts unseen articles straight into the database. Finish is then posted back to
 * the captured context, where it copies channel fields into the row, reloads the table, collects
 * unreported articles and recounts. Every SQL call opens its own connection and takes its values
 * as name, value pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LapDog.LiveObjects;
using RssLibrary;

namespace Gardadex
{
	/// <summary>
	/// One row of the feeds table with its articles. Refreshing fetches and parses the feed off the
	/// UI thread; rows and signals change on the UI thread only.
	/// </summary>
	public class GardadexFeed : ILiveObject, IComparable<GardadexFeed>
	{
		/// <summary>
		/// The feed's row in the feeds table; every property reads it, and setters write into it
		/// before saving through GardadexApp.Db.
		/// </summary>
		DataRow row;
		/// <summary>
		/// Holds rows only between LoadTable and UnloadTable; its Tag points back to this feed.
		/// </summary>
		DataTable itemsTable = new DataTable("items");
		/// <summary>
		/// Item objects keyed by id, only for rows of itemsTable, so repeated lookups of a loaded
		/// article return the same object.
		/// </summary>
		Dictionary<int, GardadexItem> items = new Dictionary<int, GardadexItem>();
		/// <summary>
		/// Problems from the last refresh; Finish clears it each time a refresh completes.
		/// </summary>
		Dictionary<string, Error> errors = new Dictionary<string, Error>();
		/// <summary>
		/// Decoded on first use from the site_icon bytes; Finish resets it to null when new bytes
		/// are stored.
		/// </summary>
		Icon siteIcon;
		/// <summary>
		/// Set by RefreshAuto and cleared by Finish; while true, RefreshAuto returns at once.
		/// </summary>
		bool isUpdating;
		bool deleted;

		public readonly Live<bool> AllowUpdates;
		public readonly Live<bool> AnnounceArticles;
		public readonly Live<bool> AllowCleanup;
		public readonly Live<bool> DailyDigest;
		public readonly Live<bool> EmailNotification;

		public readonly Command cmd_Update;
		public readonly Command cmd_Subscribe;
		public readonly Command cmd_Unsubscribe;
		public readonly Command cmd_MarkAllAsRead;
		public readonly Command cmd_MarkAllAsUnread;
		public readonly Command cmd_ClearAllFlags;
		public readonly Command cmd_RemoveDeletedArticles;
		public readonly Command cmd_EditWatchwords;
		public readonly Command cmd_ResetName;
		public readonly Command cmd_GoToFeedURL;
		public readonly Command cmd_ShowSummary;
		public readonly Command cmd_CopyFeedURL;
		public readonly Command cmd_ViewRawFeed;
		public readonly Command cmd_Delete;

		public event UpdateDelegate SignalUpdate;

		/// <summary>
		/// Each toggle starts from its column, or from the given default when the column is null.
		/// Only AllowUpdates has a callback, which signals "Subscribed" or "Unsubscribed" after the
		/// change is saved.
		/// </summary>
		public GardadexFeed(DataRow row)
		{
			this.row = row;
			itemsTable.Tag = this;
			AllowUpdates = LiveColumn("allow_updates", false, () => Signal((bool)AllowUpdates ? "Subscribed" : "Unsubscribed"));
			AnnounceArticles = LiveColumn("speak_articles", true, null);
			AllowCleanup = LiveColumn("allow_cleanup", true, null);
			DailyDigest = LiveColumn("daily_digest", false, null);
			EmailNotification = LiveColumn("email_notification", false, null);

			cmd_Update = NewCommand(() => RefreshAuto(true));
			cmd_Subscribe = NewCommand(() => AllowUpdates.State = true);
			cmd_Unsubscribe = NewCommand(() => AllowUpdates.State = false);
			cmd_MarkAllAsRead = NewCommand(() => ChangeItems("is_read = 1, is_new = 0", "is_read = 0"));
			cmd_MarkAllAsUnread = NewCommand(() => ChangeItems("is_read = 0", "is_read = 1"));
			cmd_ClearAllFlags = NewCommand(() => ChangeItems("flagged = 0", "flagged = 1"));
			cmd_RemoveDeletedArticles = NewCommand(RemoveDeletedArticles);
			cmd_EditWatchwords = NewCommand(() => GardadexApp.WatchwordsDialog.Show(this));
			cmd_ResetName = NewCommand(() => Name = null);
			// Reset Name is enabled only while the row holds a user-given name.
			cmd_ResetName.EvaluateMethod = dependencies => !(row["name"] is DBNull);
			cmd_GoToFeedURL = NewCommand(() => GardadexApp.MainWindow.Navigate(Link, Title, true));
			cmd_ShowSummary = NewCommand(() => GardadexApp.MainWindow.ShowFeedSummary(this));
			cmd_CopyFeedURL = NewCommand(() => Clipboard.SetText(Url));
			cmd_ViewRawFeed = NewCommand(() => GardadexApp.MainWindow.Navigate(Url, Title + " [Source]", true));
			cmd_Delete = NewCommand(Delete);
		}

		/// <summary>
		/// The command's target argument is ignored; the action runs as given.
		/// </summary>
		Command NewCommand(Action action)
		{
			return new Command(this) { ExecuteMethod = target => action() };
		}

		/// <summary>
		/// On every change the new state is written to the row and saved before changed runs, so
		/// the callback always sees the saved value.
		/// </summary>
		Live<bool> LiveColumn(string column, bool defaultValue, Action changed)
		{
			Live<bool> live = new Live<bool>(row[column] is DBNull ? defaultValue : Convert.ToBoolean(row[column]));
			live.SignalUpdate += (sender, message) =>
			{
				SetRow(column, live.State);
				GardadexApp.Db.UpdateDb();
				if (changed != null) changed();
			};
			return live;
		}

		#region Row values

		public int Id { get { return (int)row["id"]; } }
		public string Url { get { return Text("url"); } }
		public string Link { get { return Text("link"); } }
		public string Description { get { return Text("description"); } }

		public string Title
		{
			get
			{
				// The user's name wins over the feed's title; if the result is empty, the URL is
				// shown instead.
				string title = Name ?? Text("title");
				return title.Length > 0 ? title : Url;
			}
			set
			{
				SetRow("title", value);
				GardadexApp.Db.UpdateDb();
				Signal("Title");
			}
		}

		/// <summary>
		/// The user's own name for the feed; null shows the feed's title again.
		/// </summary>
		public string Name
		{
			get { return row["name"] as string; }
			set
			{
				SetRow("name", value);
				GardadexApp.Db.UpdateDb();
				Signal("Name");
			}
		}

		public string Search
		{
			get { return Text("active_query"); }
			set
			{
				SetRow("active_query", value);
				GardadexApp.Db.UpdateDb();
			}
		}

		public DateTime? LastChange { get { return row["last_publish"] as DateTime?; } }

		public int NumNew { get { return Int("num_new"); } }
		public int NumUnread { get { return Int("num_unread"); } }
		public bool HasNew { get { return NumNew > 0; } }
		public bool HasFlags { get { return Int("has_flagged") > 0; } }
		public bool HasUnreadFlags { get { return Int("has_unread_flagged") > 0; } }
		public bool HasDeleted { get { return Int("has_deleted") > 0; } }

		public Icon SiteIcon
		{
			get
			{
				// A failed decode is swallowed and leaves siteIcon null, so decoding is tried
				// again on the next read.
				if (siteIcon == null && row["site_icon"] is byte[])
				{
					try { siteIcon = new Icon(new MemoryStream((byte[])row["site_icon"])); }
					catch { }
				}
				return siteIcon;
			}
		}

		string Text(string column)
		{
			return row[column] as string ?? "";
		}

		int Int(string column)
		{
			// A null column counts as zero.
			return row[column] is DBNull ? 0 : Convert.ToInt32(row[column]);
		}

		/// <summary>
		/// Writes the column only when the value differs, so unchanged values raise no table events.
		/// </summary>
		bool SetRow(string column, object value)
		{
			value = value ?? DBNull.Value;
			// Null is stored as DBNull, so clearing an already null column returns false; Finish
			// uses the result to decide which signals to raise.
			if (row[column].Equals(value)) return false;
			row[column] = value;
			return true;
		}

		#endregion

		#region State

		public Dictionary<string, Error> Errors { get { return errors; } }
		public BrowserPane Tab;
		public bool Selected;
		public bool TableLoaded;

		public bool IsUpdating
		{
			get { return isUpdating; }
			// Finish clears the field directly and signals "IsUpdating" only after the row is
			// saved.
			private set
			{
				isUpdating = value;
				Signal("IsUpdating");
			}
		}

		public bool Deleted
		{
			get { return deleted; }
			set
			{
				// Setting the same value does nothing; true removes the feed from
				// GardadexApp.Feeds by id, while false adds nothing back.
				if (deleted == value) return;
				deleted = value;
				if (deleted) GardadexApp.Feeds.Remove(Id);
				Signal("Deleted");
			}
		}

		void Signal(string message)
		{
			if (SignalUpdate != null) SignalUpdate(this, message);
		}

		public int CompareTo(GardadexFeed other)
		{
			// Sorts by the displayed title, ignoring case under the current culture.
			return string.Compare(Title, other.Title, StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		#region Items

		/// <summary>
		/// The feed's articles while the feed is shown; Tag is the feed.
		/// </summary>
		public DataTable ItemsTable { get { return itemsTable; } }

		public void LoadTable()
		{
			// The flag goes first because UpdateTable does nothing while it is false.
			TableLoaded = true;
			UpdateTable();
		}

		public void UnloadTable()
		{
			TableLoaded = false;
			// Articles still held elsewhere (a list's selection, the popup) keep a copy of their row.
			System.Data.DataTable copies = itemsTable.Clone();
			foreach (GardadexItem item in items.Values) item.row = copies.Rows.Add(item.row.ItemArray);
			// The cache is emptied too, so the next load builds new item objects for the new rows.
			itemsTable.Clear();
			items.Clear();
		}

		/// <summary>
		/// Reloads the items table from the database; new rows arrive as one TableChanged batch.
		/// </summary>
		public void UpdateTable()
		{
			// Does nothing unless LoadTable was called; callers may use it freely after database
			// changes.
			if (!TableLoaded) return;
			itemsTable.BeginUpdate();
			Fill(itemsTable, "select * from items where feed_id = @feed_id", "@feed_id", Id);
			// The key is set after the first fill; GetItem, Query and GardadexItem.Set use it with
			// Rows.Find to locate loaded rows by id.
			if (itemsTable.PrimaryKey.Length == 0) itemsTable.PrimaryKey = new DataColumn[] { itemsTable.Columns["id"] };
			itemsTable.EndUpdate();
		}

		/// <summary>
		/// Saves the feed's row; the articles are saved as they change.
		/// </summary>
		public void UpdateDb()
		{
			GardadexApp.Db.UpdateDb();
		}

		/// <summary>
		/// Looks first in the cache, then in the loaded table, then in the database; returns null
		/// when the id is not an article of this feed.
		/// </summary>
		public GardadexItem GetItem(int id)
		{
			GardadexItem item;
			if (items.TryGetValue(id, out item)) return item;
			DataRow itemRow = TableLoaded ? itemsTable.Rows.Find(id) : null;
			if (itemRow != null) return Item(itemRow);
			List<GardadexItem> found = Query("id = @id", null, "@id", id);
			return found.Count > 0 ? found[0] : null;
		}

		public List<GardadexItem> GetAllItems()
		{
			// When nothing is loaded, every article of the feed is read from the database as new
			// objects.
			if (!TableLoaded) return Query("1 = 1");
			List<GardadexItem> all = new List<GardadexItem>(itemsTable.Rows.Count);
			foreach (DataRow itemRow in itemsTable.Rows) all.Add(Item(itemRow));
			return all;
		}

		public List<GardadexItem> Query(string where)
		{
			return Query(where, null);
		}

		public List<GardadexItem> Query(string where, string orderBy)
		{
			return Query(where, orderBy, new object[0]);
		}

		List<GardadexItem> Query(string where, string orderBy, params object[] args)
		{
			System.Data.DataTable table = new System.Data.DataTable();
			List<object> allArgs = new List<object>(args) { "@feed_id", Id };
			Fill(table, "select * from items where feed_id = @feed_id and (" + where + ")" + (orderBy == null ? "" : " order by " + orderBy), allArgs.ToArray());
			List<GardadexItem> result = new List<GardadexItem>(table.Rows.Count);
			foreach (DataRow itemRow in table.Rows)
			{
				// A loaded row is preferred, so the result shares the cached object and the
				// table's current values.
				DataRow loaded = TableLoaded ? itemsTable.Rows.Find(itemRow["id"]) : null;
				result.Add(Item(loaded ?? itemRow));
			}
			return result;
		}

		public int CountQuery(string where)
		{
			return Convert.ToInt32(Scalar("select count(id) from items where feed_id = @feed_id and (" + where + ")", "@feed_id", Id));
		}

		GardadexItem Item(DataRow itemRow)
		{
			GardadexItem item;
			// Only rows of itemsTable are cached; a row from a temporary query table gets a new
			// object each time, bound to that table.
			if (itemRow.Table == itemsTable && items.TryGetValue((int)itemRow["id"], out item)) return item;
			item = GardadexItem.Create(itemRow);
			// Setting parent spares ParentFeed a lookup in GardadexApp.Feeds.
			item.parent = this;
			if (itemRow.Table == itemsTable) items[item.Id] = item;
			return item;
		}

		/// <summary>
		/// Stores the article counts and flags in the feed's row.
		/// </summary>
		internal void Recount()
		{
			// Articles marked deleted are left out of every count except has_deleted. The values
			// go only into the row; callers save with UpdateDb.
			SetRow("num_new", CountQuery("is_new = 1 and deleted = 0"));
			SetRow("num_unread", CountQuery("is_read = 0 and deleted = 0"));
			SetRow("has_flagged", CountQuery("flagged = 1 and deleted = 0") > 0);
			SetRow("has_unread_flagged", CountQuery("flagged = 1 and is_read = 0 and deleted = 0") > 0);
			SetRow("has_deleted", CountQuery("deleted = 1") > 0);
		}

		void ChangeItems(string set, string where)
		{
			// The database changes first, then the loaded table is refilled to match, then counts
			// are redone and saved. For example, Mark All As Read sets is_read to 1 and is_new to
			// 0 on every row that has is_read = 0.
			Execute("update items set " + set + " where feed_id = @feed_id and " + where, "@feed_id", Id);
			UpdateTable();
			Recount();
			UpdateDb();
		}

		public void ClearNewFlags()
		{
			ChangeItems("is_new = 0", "is_new = 1");
		}

		void RemoveDeletedArticles()
		{
			// Removes the rows from the database first, then the same rows from the loaded table
			// and cache, so both agree. Select returns an array, so rows can be removed while
			// looping over it.
			Execute("delete from items where feed_id = @feed_id and deleted = 1", "@feed_id", Id);
			if (TableLoaded)
			{
				foreach (DataRow itemRow in itemsTable.Select("deleted = 1"))
				{
					items.Remove((int)itemRow["id"]);
					itemsTable.Rows.Remove(itemRow);
				}
			}
			Recount();
			UpdateDb();
		}

		void Delete()
		{
			// Marking Deleted first removes the feed from GardadexApp.Feeds, and any refresh that
			// finishes later returns without touching the row.
			Deleted = true;
			UnloadTable();
			row.Delete();
			GardadexApp.Db.UpdateDb();
		}

		#endregion

		#region Refresh

		/// <summary>
		/// Refreshes in the background unless already refreshing; without force, a feed refreshed
		/// in the last minute is left alone. New articles are announced when they arrive.
		/// </summary>
		public void RefreshAuto(bool force)
		{
			// Returns when a refresh is running, the feed is deleted, or, without force, the last
			// update is under a minute old; for example, updated 30 seconds ago with force false
			// does nothing.
			if (isUpdating || deleted || (!force && row["updated"] is DateTime && DateTime.Now - (DateTime)row["updated"] < TimeSpan.FromMinutes(1)))
				return;
			IsUpdating = true;
			// Finish must run where the row lives; a caller on a thread without a context falls
			// back to GardadexApp.GlobalContext.
			SynchronizationContext ui = SynchronizationContext.Current ?? GardadexApp.GlobalContext;
			// The URL is read before queueing, so the pool thread gets a fixed string.
			string url = Url;
			ThreadPool.QueueUserWorkItem(state =>
			{
				Dictionary<string, object> channel = null;
				Exception error = null;
				// Any failure is caught here and handed to Finish as an error instead of escaping
				// on the pool thread.
				try { channel = Download(url); }
				catch (Exception e) { error = e; }
				// Finish and Announce run on the captured context, not on the pool thread.
				ui.Post(s => Announce(Finish(channel, error)), null);
			});
		}

		/// <summary>
		/// Refreshes on the calling thread and returns the new articles.
		/// </summary>
		public List<GardadexItem> Refresh()
		{
			Dictionary<string, object> channel = null;
			Exception error = null;
			try { channel = Download(Url); }
			catch (Exception e) { error = e; }
			return Finish(channel, error);
		}

		void Announce(List<GardadexItem> newItems)
		{
			// Nothing is signalled, shown or spoken when no article is new.
			if (newItems.Count == 0) return;
			Signal("NewItems");
			if (Properties.Settings.Default.ShowPopupNotifications) GardadexApp.NotifyWindow.Show(newItems);
			if (AnnounceArticles) GardadexApp.Announce_Speech(newItems);
		}

		List<GardadexItem> Finish(Dictionary<string, object> channel, Exception error)
		{
			List<GardadexItem> newItems = new List<GardadexItem>();
			// The field is cleared without the property's signal; "IsUpdating" is signalled once
			// the row is saved.
			isUpdating = false;
			// A feed deleted during the download gets no changes and an empty list.
			if (deleted) return newItems;
			errors.Clear();
			if (error != null)
			{
				// On failure the channel fields and counts keep their old values, but "updated" is
				// still stamped below, so an unforced refresh waits a minute before retrying.
				errors["Refresh"] = new Error(-1, Error.DefaultIcon, "Unable to update this feed.", error.Message, null);
			}
			else
			{
				// Only keys Download produced are copied; site_icon is present only when an icon
				// was fetched this time.
				foreach (string column in new string[] { "title", "link", "description", "site_icon", "last_publish" })
				{
					if (channel.ContainsKey(column) && SetRow(column, channel[column]))
					{
						if (column == "title") Signal("Title");
						if (column == "last_publish") Signal("LastPublish");
						if (column == "site_icon") { siteIcon = null; Signal("SiteIcon"); }
					}
				}
				UpdateTable();
				// Download inserts articles with notified = 0, so this finds the ones not yet
				// reported, newest received first, then marks them so the next refresh does not
				// report them again.
				newItems = Query("notified = 0", "received desc");
				Execute("update items set notified = 1 where feed_id = @feed_id and notified = 0", "@feed_id", Id);
				Recount();
			}
			// Stamped on success and on failure alike; RefreshAuto's one-minute rule reads it.
			SetRow("updated", DateTime.Now);
			UpdateDb();
			Signal("IsUpdating");
			return newItems;
		}

		/// <summary>
		/// Fetches and parses the feed and stores the articles whose links are not stored yet.
		/// Returns the channel's title, link, description, latest publish date and, when first found,
		/// its site icon.
		/// </summary>
		Dictionary<string, object> Download(string url)
		{
			RssDocument doc = RssDocument.FromXml(Fetch(url));
			XmlElement root = doc.DocumentElement;
			// An Atom root element is itself the channel; RSS keeps channel under the root.
			bool atom = root.LocalName == "feed";
			XmlNode channel = atom ? root : Child(root, "channel");
			if (channel == null) throw new Exception("The document is not an RSS or Atom feed.");
			Dictionary<string, object> info = new Dictionary<string, object>();
			info["title"] = Value(channel, "title");
			info["link"] = LinkOf(channel);
			info["description"] = Value(channel, "description", "subtitle", "tagline");

			List<string[]> watchwords = Watchwords();
			// Only an "rss" root holds its items inside channel; for any other root the items are
			// read from the root.
			XmlNode itemsParent = root.LocalName == "rss" ? channel : root;
			// Articles are stored oldest first, so received rises with the published date within a fetch too.
			Func<XmlNode, DateTime> publishedOf = n => ParseDate(Value(n, "pubDate", "date", "published", "updated", "issued", "modified"));
			// Every child is ordered, including non-article nodes, which the loop then skips.
			foreach (XmlNode node in itemsParent.ChildNodes.Cast<XmlNode>().OrderBy(publishedOf))
			{
				if (node.LocalName != "item" && node.LocalName != "entry") continue;
				string link = LinkOf(node);
				// Without a link, guid or id stands in; this value is the key for spotting already
				// stored articles.
				if (link == "") link = Value(node, "guid", "id");
				DateTime published = publishedOf(node);
				// last_publish becomes the latest date over all entries, stored ones included.
				if (!info.ContainsKey("last_publish") || published > (DateTime)info["last_publish"]) info["last_publish"] = published;
				// An article already stored under the same link for this feed is not inserted
				// again.
				if (Convert.ToInt32(Scalar("select count(id) from items where feed_id = @feed_id and link = @link", "@feed_id", Id, "@link", link)) > 0)
					continue;
				string title = Value(node, "title");
				// Titles are cut to GardadexDb.kMaxTitleLength characters.
				if (title.Length > GardadexDb.kMaxTitleLength) title = title.Substring(0, GardadexDb.kMaxTitleLength);
				string description = Value(node, "description", "summary", "content");
				string comments = "";
				object numComments = null;
				// A comments element with numeric text gives the count, any other text gives the
				// comments URL; when several appear, the last of each kind wins.
				foreach (XmlNode c in node.ChildNodes)
				{
					int n;
					if (c.LocalName != "comments") continue;
					if (int.TryParse(c.InnerText.Trim(), out n)) numComments = n;
					else comments = c.InnerText.Trim();
				}
				StringBuilder matches = new StringBuilder();
				foreach (string[] w in watchwords)
				{
					// Culture-aware, case-insensitive substring search over title and description;
					// each hit is stored as "word\tpriority\n", the form GardadexItem.Matches
					// reads back.
					if (CultureInfo.CurrentCulture.CompareInfo.IndexOf(title + "\n" + description, w[0], CompareOptions.IgnoreCase) >= 0)
						matches.Append(w[0] + "\t" + w[1] + "\n");
				}
				// Matched by local name, so any namespace prefix on creator is accepted. A name
				// child, when present, gives the author; otherwise the element's whole text is
				// used.
				XmlNode author = Child(node, "author") ?? Child(node, "creator");
				// New articles start new, unread, unflagged, not deleted and not yet notified.
				Execute("insert into items (feed_id, title, link, description, author, received, published, is_new, is_read, flagged, deleted, notified, content, matches, comments_url, num_comments)" +
					" values (@feed_id, @title, @link, @description, @author, @received, @published, 1, 0, 0, 0, 0, @content, @matches, @comments_url, @num_comments)",
					"@feed_id", Id, "@title", title, "@link", link, "@description", description,
					"@author", author == null ? "" : Value(author, "name") != "" ? Value(author, "name") : author.InnerText.Trim(),
					"@received", DateTime.Now, "@published", published,
					"@content", Value(node, "encoded", "content"), "@matches", matches.ToString(), "@comments_url", comments, "@num_comments", numComments);
			}

			string site = info["link"] as string;
			// An icon is fetched only when none is stored and the channel link is an absolute
			// address starting with "http" (https too); it is read from /favicon.ico at the site
			// root, and failures are ignored.
			if (row["site_icon"] is DBNull && Uri.IsWellFormedUriString(site, UriKind.Absolute) && site.StartsWith("http"))
			{
				try { info["site_icon"] = new WebClient().DownloadData(new Uri(new Uri(site), "/favicon.ico")); }
				catch { }
			}
			return info;
		}

		/// <summary>
		/// Reads an http(s) or file URL or a local path, decoding by the XML declaration's encoding.
		/// </summary>
		static string Fetch(string url)
		{
			byte[] data;
			using (WebClient client = new WebClient())
				data = client.DownloadData(url);
			// Decoded as UTF-8 unless a byte order mark says otherwise. If the first 200
			// characters declare another encoding, such as encoding="ISO-8859-1", the raw bytes
			// are decoded again with it; an unknown name keeps the first result.
			string text = new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
			Match declared = Regex.Match(text.Substring(0, Math.Min(200, text.Length)), "encoding=[\"']([^\"']+)");
			if (declared.Success && !declared.Groups[1].Value.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
			{
				try { text = Encoding.GetEncoding(declared.Groups[1].Value).GetString(data); }
				catch (ArgumentException) { }
			}
			return text;
		}

		/// <summary>
		/// The enabled global watchwords and this feed's own, as { word, priority }.
		/// </summary>
		List<string[]> Watchwords()
		{
			List<string[]> words = new List<string[]>();
			// Tables with a feed_id column hold per-feed words and keep only this feed's rows;
			// tables without one are global. Deleted and disabled rows are skipped, and priority
			// is stored as its integer text.
			foreach (System.Data.DataTable table in GardadexApp.Db.WatchwordsSet.Tables)
			{
				foreach (DataRow w in table.Rows)
				{
					if (w.RowState == DataRowState.Deleted || !Convert.ToBoolean(w["enabled"])) continue;
					if (table.Columns.Contains("feed_id") && Convert.ToInt32(w["feed_id"]) != Id) continue;
					words.Add(new string[] { (string)w["word"], Convert.ToInt32(w["priority"]).ToString() });
				}
			}
			return words;
		}

		/// <summary>
		/// Returns the first direct child with that local name, ignoring any namespace, or null.
		/// </summary>
		static XmlNode Child(XmlNode node, string localName)
		{
			foreach (XmlNode child in node.ChildNodes)
				if (child.LocalName == localName) return child;
			return null;
		}

		/// <summary>
		/// Returns the trimmed text of the first listed child that is not blank, or "" when none
		/// is; for example, an empty description and a summary "x" give "x".
		/// </summary>
		static string Value(XmlNode node, params string[] localNames)
		{
			foreach (string name in localNames)
			{
				XmlNode child = Child(node, name);
				if (child != null && child.InnerText.Trim() != "") return child.InnerText.Trim();
			}
			return "";
		}

		/// <summary>
		/// An RSS link's text, or the href of an Atom link that is the alternate page.
		/// </summary>
		static string LinkOf(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName != "link") continue;
				XmlElement link = (XmlElement)child;
				if (!link.HasAttribute("href")) return link.InnerText.Trim();
				if (link.GetAttribute("rel") == "" || link.GetAttribute("rel") == "alternate") return link.GetAttribute("href");
			}
			return "";
		}

		/// <summary>
		/// First parses as given. If that fails, a trailing zone abbreviation such as " EST" is
		/// stripped and the rest read as UTC. If both fail, the current time is used, so an undated
		/// article counts as published on arrival.
		/// </summary>
		static DateTime ParseDate(string text)
		{
			DateTimeOffset date;
			if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date)
				|| DateTimeOffset.TryParse(Regex.Replace(text, @"\s+[A-Z]{3,4}$", ""), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date))
				return date.LocalDateTime;
			return DateTime.Now;
		}

		#endregion

		#region Database

		/// <summary>
		/// args alternate name and value and must have even length; a null value is sent as DBNull.
		/// </summary>
		static SqlCeCommand NewSqlCommand(SqlCeConnection conn, string sql, object[] args)
		{
			SqlCeCommand cmd = new SqlCeCommand(sql, conn);
			for (int i = 0; i < args.Length; i += 2)
				cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
			return cmd;
		}

		/// <summary>
		/// Runs a statement with its values given as name, value pairs.
		/// </summary>
		internal static int Execute(string sql, params object[] args)
		{
			using (SqlCeConnection conn = GardadexApp.Db.CreateConnection())
				return NewSqlCommand(conn, sql, args).ExecuteNonQuery();
		}

		static object Scalar(string sql, params object[] args)
		{
			using (SqlCeConnection conn = GardadexApp.Db.CreateConnection())
				return NewSqlCommand(conn, sql, args).ExecuteScalar();
		}

		static void Fill(System.Data.DataTable table, string sql, params object[] args)
		{
			using (SqlCeConnection conn = GardadexApp.Db.CreateConnection())
				new SqlCeDataAdapter(NewSqlCommand(conn, sql, args)).Fill(table);
		}

		#endregion
	}
}
