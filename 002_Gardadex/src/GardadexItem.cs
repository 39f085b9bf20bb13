/*
 * Wraps one article's row: getters read columns with null taken as empty, false or none, and
 * setters go through Set. Set keeps this row and the feed's loaded table row in step, writes the
 * column to the database and, when given a message, recounts the feed and signals. The feed makes
 * items through Create and sets parent itself; otherwise ParentFeed looks the feed up by feed_id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LapDog.LiveObjects;

namespace Gardadex
{
	/// <summary>
	/// One row of the items table. Setters write the row and save the column at once.
	/// </summary>
	public class GardadexItem : ILiveObject
	{
		/// <summary>
		/// May be a row of the feed's items table, a copy left by UnloadTable, or a row of a
		/// temporary query table.
		/// </summary>
		internal DataRow row;
		internal GardadexFeed parent;

		public readonly Command cmd_Flag;
		public readonly Command cmd_Unflag;

		public event UpdateDelegate SignalUpdate;

		GardadexItem(DataRow row)
		{
			this.row = row;
			cmd_Flag = new Command(this) { ExecuteMethod = target => Flagged = true };
			cmd_Unflag = new Command(this) { ExecuteMethod = target => Flagged = false };
		}

		public static GardadexItem Create(DataRow row)
		{
			return new GardadexItem(row);
		}

		public int Id { get { return (int)row["id"]; } }
		public GardadexFeed ParentFeed
		{
			get
			{
				// Cached once found; when the feed is not in GardadexApp.Feeds it stays null and
				// the lookup runs again on the next call.
				if (parent == null) GardadexApp.Feeds.TryGetValue((int)row["feed_id"], out parent);
				return parent;
			}
		}
		/// <summary>
		/// False once the row is removed from its table or marked deleted.
		/// </summary>
		public bool Exists { get { return row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted; } }

		public string Title { get { return Text("title"); } }
		public string Description { get { return Text("description"); } }
		public string Content { get { return Text("content"); } }
		public string Author { get { return Text("author"); } }
		public string Link { get { return Text("link"); } }
		public string CommentsUrl { get { return Text("comments_url"); } }
		/// <summary>
		/// Falls back to the time received when no publish date is stored.
		/// </summary>
		public DateTime Published { get { return row["published"] is DateTime ? (DateTime)row["published"] : (DateTime)row["received"]; } }
		public int? NumComments { get { return row["num_comments"] is DBNull ? (int?)null : Convert.ToInt32(row["num_comments"]); } }

		public string Note
		{
			get { return Text("note"); }
			set { Set("note", value, "Note"); }
		}
		public bool HasNote { get { return Note.Length > 0; } }

		public bool IsNew
		{
			get { return Bool("is_new"); }
			set { Set("is_new", value, "IsNew"); }
		}
		public bool IsRead
		{
			get { return Bool("is_read"); }
			set
			{
				// first_read is stamped only the first time; last_read on every mark as read;
				// marking unread touches neither. Both stamps pass no message, so only the is_read
				// write recounts and signals.
				if (value && row["first_read"] is DBNull) Set("first_read", DateTime.Now, null);
				if (value) Set("last_read", DateTime.Now, null);
				Set("is_read", value, "IsRead");
			}
		}
		public bool Flagged
		{
			get { return Bool("flagged"); }
			set { Set("flagged", value, "Flagged"); }
		}
		public bool Deleted
		{
			get { return Bool("deleted"); }
			set
			{
				// date_deleted is stamped when deleted and cleared to DBNull when restored.
				Set("date_deleted", value ? (object)DateTime.Now : null, null);
				Set("deleted", value, "Deleted");
			}
		}
		public bool DontDelete
		{
			get { return Bool("dont_delete"); }
			set { Set("dont_delete", value, "DontDelete"); }
		}

		/// <summary>
		/// Watchwords found in the item when it arrived; stored one "word\tpriority" per line.
		/// </summary>
		public Watchword.Match[] Matches
		{
			get
			{
				List<Watchword.Match> matches = new List<Watchword.Match>();
				foreach (string line in Text("matches").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = line.Split('\t');
					// Each line splits at the tab, and the priority is parsed as an integer and
					// cast; for example "rust\t2" gives a match for "rust" with priority 2.
					matches.Add(new Watchword.Match(parts[0], (Watchword.PriorityValue)int.Parse(parts[1])));
				}
				return matches.ToArray();
			}
		}
		public int NumMatches { get { return Matches.Length; } }

		string Text(string column)
		{
			return row[column] as string ?? "";
		}

		bool Bool(string column)
		{
			// A null column counts as false.
			return !(row[column] is DBNull) && Convert.ToBoolean(row[column]);
		}

		/// <summary>
		/// Writes the column to this row, to the loaded items table of the feed and to the database,
		/// then signals the message (when given) to the item and the feed.
		/// </summary>
		void Set(string column, object value, string message)
		{
			int id = Id;
			GardadexFeed feed = ParentFeed;
			// The feed's loaded row for this id, if any, is written as well, but skipped when it
			// is this same row so it is not written twice.
			DataRow tableRow = feed != null && feed.TableLoaded ? feed.ItemsTable.Rows.Find(id) : null;
			foreach (DataRow r in new DataRow[] { row, tableRow == row ? null : tableRow })
			{
				if (r == null || r.RowState == DataRowState.Detached) continue;
				r[column] = value ?? DBNull.Value;
				// Accepting the change leaves no pending edit in the row, since the database is
				// written directly below.
				r.AcceptChanges();
			}
			// The column name goes into the SQL text; the value and id are parameters.
			GardadexFeed.Execute("update items set " + column + " = @value where id = @id", "@value", value, "@id", id);
			if (message == null) return;
			// Counts and signals follow only changes given a message; timestamp writes pass none.
			if (feed != null) feed.Recount();
			if (SignalUpdate != null) SignalUpdate(this, message);
		}
	}
}
