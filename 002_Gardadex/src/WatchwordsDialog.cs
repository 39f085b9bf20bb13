/*
 * Lists watchwords from the shared database set in an editable table and writes all changes back
 * when the window closes. Show(feed) chooses the table: watchwords_global for a null feed, or the
 * watchwords rows whose feed_id matches the feed. The add and remove buttons edit rows through
 * Watchword objects. OnFormClosing calls SaveWatchwords so that the edits persist.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LapDog.LiveObjects;
using XPTable.Models;

namespace Gardadex {
	/// <summary>
	/// Edits the global watchwords, or one feed's; the changes are saved to the database when the
	/// window closes.
	/// </summary>
	public partial class WatchwordsDialog : Form {
		private GardadexFeed feed;

		public WatchwordsDialog() {
			InitializeComponent();
			words_list.ListViewer.Mapper = new WatchwordsMapper();
			((ComboBox)words_list.ListViewer.ColumnModel.Columns[2].Editor.Control).Items.AddRange(Enum.GetNames(typeof(Watchword.PriorityValue)));
		}

		/// <summary>
		/// This method hides Form.Show, so a plain Show opens the global list. A call made through
		/// a Form reference still reaches the base method instead.
		/// </summary>
		public new void Show() {
			Show(null);
		}

		/// <summary>
		/// A null feed shows the global watchwords.
		/// </summary>
		public void Show(GardadexFeed feed) {
			this.feed = feed;
			Text = feed == null ? "Global Watchwords" : "Watchwords for " + feed.Title;
			// Clearing the list keeps rows from an earlier feed out when the window is reopened
			// for another feed.
			words_list.ListViewer.Items.Clear();
			foreach(DataRow row in GardadexApp.Db.WatchwordsSet.Tables[feed == null ? "watchwords_global" : "watchwords"].Rows) {
				// Deleted rows are skipped because reading a field of a DataRow in the Deleted
				// state throws.
				if(row.RowState != DataRowState.Deleted && (feed == null || Convert.ToInt32(row["feed_id"]) == feed.Id))
					words_list.ListViewer.Items.Add(new Watchword(row));
			}
			base.Show();
			Focus();
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// The save runs before the base handler on every close, whichever way the window is
			// closed.
			GardadexApp.Db.SaveWatchwords();
			base.OnFormClosing(e);
		}

		void words_list_AddButtonClick(object sender, EventArgs e) {
			ListViewer viewer = words_list.ListViewer;
			viewer.Items.Add(new Watchword(feed, "new watchword", Watchword.PriorityValue.Normal, true));
			// The new item is the last row, so this selects it and opens its column 1 cell for
			// editing.
			viewer.TableModel.Selections.SelectCell(viewer.TableModel.Rows.Count - 1, 0);
			viewer.EditCell(viewer.TableModel.Rows.Count - 1, 1);
		}

		void words_list_RemoveButtonClick(object sender, EventArgs e) {
			foreach(Row r in words_list.ListViewer.SelectedItems) {
				((Watchword)r.Tag).Delete();
				words_list.ListViewer.Items.Remove((ILiveObject)r.Tag);
			}
		}
	}
}
