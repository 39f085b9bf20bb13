/*
 * Wraps one DataRow of the watchword tables, reading and writing the word, priority and enabled
 * columns straight through the row. The second constructor creates a row. When a feed is given,
 * the row goes into the per-feed table with that feed's id; otherwise it goes into the global
 * table. The row is added to its table at once.
 */
using System.Data;
using System.Runtime.CompilerServices;
using LapDog.LiveObjects;

namespace Gardadex {
	public class Watchword: ILiveObject {
		private DataRow row;

		public string Word {
			get { return (string) row["word"]; }
			set { row["word"] = value; }
		}

		public PriorityValue Priority {
			// The column value is unboxed as short before the enum cast, so the column must hold a
			// short.
			get { return (PriorityValue) (short) row["priority"]; }
			set { row["priority"] = (short) value; }
		}

		public bool Enabled {
			get { return (bool) row["enabled"]; }
			set { row["enabled"] = value; }
		}

		public Watchword(DataRow row) {
			this.row = row;
		}

		public Watchword(GardadexFeed targetFeed, string word, PriorityValue priority, bool enabled) {
			System.Data.DataTable table;

			if (targetFeed != null)
				table = GardadexApp.Db.WatchwordsSet.Tables["watchwords"];
			else
				table = GardadexApp.Db.WatchwordsSet.Tables["watchwords_global"];

			DataRow r = table.NewRow();

			if (targetFeed != null)
				r["feed_id"] = targetFeed.Id;

			r["word"] = word;
			r["priority"] = (int) priority;
			r["enabled"] = enabled;

			table.Rows.Add(r);

			row = r;
		}

		public void Delete() {
			// Any exception thrown by the deletion is discarded, so callers never see it.
			try {
				row.Delete();
			} catch {
			}
		}

		private UpdateDelegate signalUpdate;

		public event UpdateDelegate SignalUpdate {
			// Synchronized locks on this instance while the handler list is changed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { signalUpdate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { signalUpdate -= value; }
		}

		public class Match {
			public string word;
			public PriorityValue priority;

			public Match(string word, PriorityValue priority) {
				this.word = word;
				this.priority = priority;
			}
		}

		public enum PriorityValue {
			VeryLow = 1,
			Low = 2,
			Normal = 3,
			High = 4,
			VeryHigh = 5
		}
	}
}
