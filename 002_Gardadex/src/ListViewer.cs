/*
 * Keeps a table's rows in step with the live list Items: each object gets one row keyed by the
 * mapper's integer identifier, built by AddRow and filled cell by cell from the mapper. List
 * updates remove rows for removed objects and add rows for added ones, while a Clear or a new
 * Mapper rebuilds every row. The mapper also answers, per column name, for edit values, row
 * styles, images and tool tips, and the column definitions set the editor insets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Gardadex.CommandMappers;
using LapDog.LiveObjects;
using XPTable.Models;

namespace Gardadex
{
	/// <summary>
	/// A table showing one row per object in Items (row.Tag = the object), laid out, drawn and edited
	/// through Mapper. A null object is the "More..." row, identifier -1.
	/// </summary>
	public class ListViewer : Table
	{
		private ListMapper mapper;
		/// <summary>
		/// Column definitions in display order; a cell's position in a row indexes this list, so
		/// each row needs exactly one cell per entry.
		/// </summary>
		private List<ColumnDef> columns = new List<ColumnDef>();
		private readonly LiveList<ILiveObject> items = new LiveList<ILiveObject>();
		/// <summary>
		/// One entry per row in TableModel, keyed by identifier; AddRow checks it so no identifier
		/// is shown twice.
		/// </summary>
		private readonly Dictionary<int, Row> rows = new Dictionary<int, Row>();

		public event EventHandler Cut, Copy, Paste, Delete, Find;

		public ListViewer()
		{
			items.SignalListUpdate += items_SignalListUpdate;
		}

		/// <summary>Whether the Edit menu's Select All selects every row.</summary>
		public bool AllowSelectAll { get; set; }
		public bool FocusOnMouseWheel { get; set; }
		public bool FocusOnToolTip { get; set; }
		/// <summary>Clicks and keys leave the selection alone; the owner selects (SelectIdentifier).</summary>
		public bool ManualSelection { get; set; }
		public bool ShowFocusRectangle { get; set; }
		/// <summary>Outlines the whole row of FocusedCell, e.g. while its context menu is open.</summary>
		public bool DrawLargeFocusRectangle { get; set; }
		public bool LiveResizing { get; set; }
		public int ToolTipDelay { get { return HoverTime; } set { HoverTime = value; } }
		public bool UseNewToolTips { get { return EnableToolTips; } set { EnableToolTips = value; } }

		public LiveList<ILiveObject> Items { get { return items; } }
		public bool HasSelection { get { return TableModel.Selections.Count > 0; } }

		public ListMapper Mapper
		{
			get { return mapper; }
			set
			{
				mapper = value;
				// A null mapper leaves an empty column list, so the table shows no columns and no
				// rows.
				columns = value == null ? new List<ColumnDef>() : value.Columns;
				ColumnModel.Columns.Clear();
				foreach (ColumnDef def in columns)
				{
					// The header falls back to ColumnName when DisplayText is null; menu text is
					// set only for columns that show their title.
					ColumnModel.Columns.Add(new Column(def.DisplayText ?? def.ColumnName, def.ColumnWidth) {
						MenuText = def.ShowColumnTitle ? def.ColumnName : null, Visible = def.InitiallyVisible, Sortable = def.Sortable,
						Selectable = def.AllowSelection, Editable = def.Editable, Editor = def.CellEditor });
				}
				// Existing rows were built for the old column list, so all are dropped and rebuilt
				// from Items.
				Rebuild();
			}
		}

		protected override bool SelectsOnInput { get { return !ManualSelection; } }

		private int Identify( object item )
		{
			// Null stands for the More... row, which always gets -1 without asking the mapper.
			return item == null ? -1 : mapper.GetIdentifier( item );
		}

		private void Rebuild()
		{
			BeginUpdate();
			rows.Clear();
			TableModel.Rows.Clear();
			if (mapper != null) foreach (ILiveObject item in items) AddRow( item, TableModel.Rows.Count );
			EndUpdate();
		}

		private void items_SignalListUpdate( LiveList<ILiveObject> sender, LiveList<ILiveObject>.ListUpdateEventArgs e )
		{
			// Without a mapper no rows can be built, so list changes are ignored until Mapper is
			// set.
			if (mapper == null) return;
			if (e.Operation == LiveList<ILiveObject>.ListUpdateOperation.Clear)
			{
				Rebuild();
				return;
			}
			// Only inserts keep list order; items added by any other operation are appended after
			// the last row.
			bool insert = e.Operation == LiveList<ILiveObject>.ListUpdateOperation.Insert || e.Operation == LiveList<ILiveObject>.ListUpdateOperation.InsertRange;
			BeginUpdate();
			// A null removed or added collection counts as empty; a removed object with no row is
			// skipped.
			foreach (ILiveObject item in e.RemovedItems ?? new ILiveObject[0])
			{
				int id = Identify( item );
				Row row = LookupRow( id );
				if (row == null) continue;
				rows.Remove( id );
				TableModel.Rows.Remove( row );
			}
			foreach (ILiveObject item in e.AddedItems ?? new ILiveObject[0])
			{
				// The list index is clamped to the row count, since rows can be fewer than items
				// when duplicates were skipped: an item at list index 5 with only 4 rows goes in
				// at 4, the end.
				AddRow( item, insert ? Math.Min( items.IndexOf( item ), TableModel.Rows.Count ) : TableModel.Rows.Count );
			}
			EndUpdate();
		}

		private void AddRow( object item, int index )
		{
			int id = Identify( item );
			// A second object whose identifier is already shown gets no row.
			if (rows.ContainsKey( id )) return;
			Row row = new Row { Tag = item };
			foreach (ColumnDef def in columns) row.Cells.Add( new Cell() );
			Fill( row );
			rows.Add( id, row );
			TableModel.Rows.Insert( index, row );
		}

		private void Fill( Row row )
		{
			row.RowStyle = mapper.GetRowStyle( row.Tag );
			for (int i = 0; i < columns.Count; i++)
			{
				ColumnDef def = columns[i];
				Cell cell = row.Cells[i];
				cell.Padding = mapper.GetPadding( row.Tag, def.ColumnName );
				// Image columns carry no data, only an image; other columns get their attribute,
				// plus an image only when ShowImage is set.
				cell.Data = def.ColumnType == typeof( Image ) ? null : mapper.GetAttribute( row.Tag, def.ColumnName );
				cell.Image = def.ColumnType == typeof( Image ) || def.ShowImage ? mapper.GetImage( row.Tag, def.ColumnName ) : null;
			}
		}

		public Row LookupRow( int identifier )
		{
			Row row;
			return rows.TryGetValue( identifier, out row ) ? row : null;
		}

		public void SelectIdentifier( int identifier )
		{
			Row row = LookupRow( identifier );
			if (row != null) TableModel.Selections.SelectCell( row.Index, 0 );
		}

		public void UpdateIdentifier( int identifier )
		{
			Row row = LookupRow( identifier );
			if (row != null) Fill( row );
		}

		public void UpdateItem( object item )
		{
			UpdateIdentifier( Identify( item ) );
		}

		public void UpdateAllItems()
		{
			BeginUpdate();
			foreach (Row row in rows.Values) Fill( row );
			EndUpdate();
		}

		/// <summary>Removes the item with this identifier from Items; false when none has it.</summary>
		public bool RemoveIdentifier( int identifier )
		{
			Row row = LookupRow( identifier );
			// Changes only Items and touches no row here; an identifier with no row returns false
			// without touching the list.
			return row != null && items.Remove( (ILiveObject)row.Tag );
		}

		/// <summary>Sorts again by the column and order last sorted by.</summary>
		public void SortItems()
		{
			// SortingColumn is negative when nothing has been sorted, and then nothing happens.
			if (SortingColumn >= 0) Sort( SortingColumn, ColumnModel.Columns[SortingColumn].SortOrder, true );
		}

		public int FindColumn( string name )
		{
			return columns.FindIndex( def => def.ColumnName == name );
		}

		public void ShowSelection()
		{
			if (HasSelection) EnsureVisible( TableModel.Selections.SelectedIndicies[0], 0 );
			Invalidate();
		}

		public void HideToolTip()
		{
			CancelToolTip();
		}

		/// <summary>Scrolls as the mouse wheel does over the list.</summary>
		public void MouseScroll( MouseEventArgs e )
		{
			if (FocusOnMouseWheel) Focus();
			OnMouseWheel( e );
		}

		internal void RaiseCommand( CommandMapper.CommandType command )
		{
			// Commands other than these five, and events with no subscribers, give a null handler
			// and nothing is raised.
			EventHandler handler = command == CommandMapper.CommandType.Cut ? Cut : command == CommandMapper.CommandType.Copy ? Copy
				: command == CommandMapper.CommandType.Paste ? Paste : command == CommandMapper.CommandType.Delete ? Delete
				: command == CommandMapper.CommandType.Find ? Find : null;
			if (handler != null) handler( this, EventArgs.Empty );
		}

		protected override object GetEditValue( Cell cell )
		{
			return mapper.GetEditAttribute( cell.Row.Tag, columns[cell.Index].ColumnName );
		}

		protected override void SetEditValue( Cell cell, object value )
		{
			mapper.SetEditAttribute( cell.Row.Tag, columns[cell.Index].ColumnName, value );
			// Refills the row so it shows what the mapper now reports, not the raw edited value.
			UpdateItem( cell.Row.Tag );
		}

		protected override Rectangle GetEditorBounds( Cell cell )
		{
			ColumnDef def = columns[cell.Index];
			Rectangle r = base.GetEditorBounds( cell );
			// Insets the base bounds by the column's offsets: base (10,20)-(110,40) with left 2,
			// top 1, right 3, bottom 1 gives (12,21)-(107,39).
			return Rectangle.FromLTRB( r.Left + def.EditorOffsetLeft, r.Top + def.EditorOffsetTop, r.Right - def.EditorOffsetRight, r.Bottom - def.EditorOffsetBottom );
		}

		protected override void OnCellToolTip( Cell cell, Rectangle bounds )
		{
			ColumnDef def = columns[cell.Index];
			string text = mapper.GetToolTip( cell.Row.Tag, def.ColumnName );
			if (string.IsNullOrEmpty( text )) return;
			Point offset = mapper.GetToolTipOffset( cell.Row.Tag, def.ColumnName );
			int x = def.CursorToolTips ? PointToClient( Cursor.Position ).X : bounds.Left + offset.X;
			if (FocusOnToolTip) Focus();
			// The tip sits 2 pixels under the cell plus the y offset, so a cell whose bottom is 40
			// with offset y 3 shows it at 45.
			ToolTip.Show( text, this, x, bounds.Bottom + 2 + offset.Y );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			CellPos focus = FocusedCell;
			// FocusedCell can point past rows or columns that no longer exist, so out-of-range
			// positions draw nothing.
			if (focus.Row < 0 || focus.Row >= TableModel.Rows.Count || focus.Column >= ColumnModel.Columns.Count) return;
			// The whole-row outline is drawn even without keyboard focus; the single-cell outline
			// needs focus, ShowFocusRectangle and a real column.
			if (DrawLargeFocusRectangle) ControlPaint.DrawFocusRectangle( e.Graphics, RowBounds( focus.Row ) );
			else if (ShowFocusRectangle && Focused && focus.Column >= 0) ControlPaint.DrawFocusRectangle( e.Graphics, CellBounds( focus.Row, focus.Column ) );
		}
	}
}
