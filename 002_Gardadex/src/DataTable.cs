/*
 * Gathers rows added to or changed in a System.Data.DataTable and passes them to TableChanged
 * handlers as arrays. OnRowChanging marks a still-detached row, OnRowChanged sorts each row into
 * the added or modified list, and RaiseTableChanged copies both lists, clears them and fires.
 * BeginUpdate and EndUpdate nest through a counter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Gardadex
{
	/// <summary>
	/// A System.Data.DataTable that reports added and changed rows through TableChanged, once per
	/// change or once per BeginUpdate/EndUpdate batch.
	/// </summary>
	public class DataTable : System.Data.DataTable
	{
		public delegate void TableChangedDelegate(DataTable sender, TableChangedEventArgs e);

		public class TableChangedEventArgs : EventArgs
		{
			public DataRow[] AddedRows;
			public DataRow[] ModifiedRows;

			public TableChangedEventArgs(DataRow[] addedRows, DataRow[] modifiedRows)
			{
				AddedRows = addedRows;
				ModifiedRows = modifiedRows;
			}
		}

		public event TableChangedDelegate TableChanged;

		List<DataRow> addedRows = new List<DataRow>();
		List<DataRow> modifiedRows = new List<DataRow>();
		int updateLevel;
		DataRow adding;
		bool eventsEnabled = true;

		public object Tag;

		public bool EventsEnabled
		{
			get { return eventsEnabled; }
			set { eventsEnabled = value; }
		}

		public DataTable()
		{
		}

		public DataTable(string tableName)
			: base(tableName)
		{
		}

		public void BeginUpdate()
		{
			updateLevel++;
		}

		public void EndUpdate()
		{
			if (--updateLevel == 0) RaiseTableChanged();
		}

		/// <summary>
		/// Loading a new row with a LoadOption reports ChangeCurrentAndOriginal, so a row that is
		/// still detached while changing counts as added.
		/// </summary>
		protected override void OnRowChanging(DataRowChangeEventArgs e)
		{
			adding = e.Row.RowState == DataRowState.Detached ? e.Row : null;
			base.OnRowChanging(e);
		}

		protected override void OnRowChanged(DataRowChangeEventArgs e)
		{
			base.OnRowChanged(e);
			// With events off, changes are not recorded, so they are not reported later either.
			if (!eventsEnabled) return;
			// A row already listed is not listed again, so a row added and then changed appears
			// only as added.
			if (e.Action == DataRowAction.Add || e.Row == adding)
				addedRows.Add(e.Row);
			else if ((e.Action == DataRowAction.Change || e.Action == DataRowAction.ChangeCurrentAndOriginal || e.Action == DataRowAction.ChangeOriginal)
				&& !addedRows.Contains(e.Row) && !modifiedRows.Contains(e.Row))
				modifiedRows.Add(e.Row);
			// Inside a batch the lists keep growing until EndUpdate brings the level back to zero.
			if (updateLevel == 0) RaiseTableChanged();
		}

		void RaiseTableChanged()
		{
			if (addedRows.Count == 0 && modifiedRows.Count == 0) return;
			// The lists are copied and cleared before the event fires, so rows changed by a
			// handler start a fresh report.
			TableChangedEventArgs args = new TableChangedEventArgs(addedRows.ToArray(), modifiedRows.ToArray());
			addedRows.Clear();
			modifiedRows.Clear();
			if (TableChanged != null) TableChanged(this, args);
		}
	}
}
