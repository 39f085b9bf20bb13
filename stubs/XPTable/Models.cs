// Stands in for the XPTable table library's models: columns, rows, cells and the selection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XPTable.Editors;

namespace XPTable.Models
{
    public class ColumnModel
    {
        public int HeaderHeight { get; set; } = 18;
        public List<Column> Columns { get; } = new List<Column>();
    }

    public class Column
    {
        public Column(string text, int width)
        {
            Text = text;
            Width = width;
        }

        /// <summary>The header text.</summary>
        public string Text { get; set; }
        /// <summary>The name listed in the header's context menu; null keeps the column out of it.</summary>
        public string MenuText { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
        public SortOrder SortOrder { get; set; }
        public bool Sortable { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool Editable { get; set; }
        public ICellEditor Editor { get; set; }
    }

    public class TableModel
    {
        internal Table Table;

        public TableModel()
        {
            Rows = new RowCollection(this);
            Selections = new Selections(this);
        }

        public int RowHeight { get; set; } = 18;
        public RowCollection Rows { get; private set; }
        public Selections Selections { get; private set; }

        internal void Changed()
        {
            if (Table != null) Table.ModelChanged();
        }
    }

    public class RowCollection : Collection<Row>
    {
        private readonly TableModel model;

        internal RowCollection(TableModel model)
        {
            this.model = model;
        }

        protected override void InsertItem(int index, Row item)
        {
            base.InsertItem(index, item);
            item.TableModel = model;
            Reindex(index);
        }

        protected override void RemoveItem(int index)
        {
            model.Selections.Drop(this[index]);
            this[index].TableModel = null;
            base.RemoveItem(index);
            Reindex(index);
        }

        protected override void ClearItems()
        {
            model.Selections.Drop(null);
            foreach (Row row in this) row.TableModel = null;
            base.ClearItems();
            model.Changed();
        }

        /// <summary>Stable sort: rows that compare equal keep their order.</summary>
        internal void Sort(Comparison<Row> comparison)
        {
            List<Row> sorted = Items.OrderBy(r => r, Comparer<Row>.Create(comparison)).ToList();
            Items.Clear();
            foreach (Row row in sorted) Items.Add(row);
            Reindex(0);
        }

        private void Reindex(int from)
        {
            for (int i = from; i < Count; i++) this[i].Index = i;
            model.Changed();
        }
    }

    public class Row
    {
        internal TableModel TableModel;

        public Row()
        {
            Cells = new CellCollection(this);
        }

        public int Index { get; internal set; } = -1;
        public object Tag { get; set; }
        public CellCollection Cells { get; private set; }
        public RowStyle RowStyle { get; set; }
    }

    public class CellCollection : Collection<Cell>
    {
        private readonly Row row;

        internal CellCollection(Row row)
        {
            this.row = row;
        }

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            item.Row = row;
            item.Index = index;
        }
    }

    public class Cell
    {
        private object data;
        private Image image;

        public Row Row { get; internal set; }
        public int Index { get; internal set; }
        public CellPadding Padding { get; set; }

        /// <summary>The value shown: text, a DateTime, or a bool drawn as a check box.</summary>
        public object Data
        {
            get { return data; }
            set { data = value; Changed(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Changed(); }
        }

        private void Changed()
        {
            if (Row != null && Row.TableModel != null) Row.TableModel.Changed();
        }
    }

    public class RowStyle
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
    }

    public struct CellPadding
    {
        public readonly int Left, Top, Right, Bottom;

        public CellPadding(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>A cell's position; new CellPos() is no cell (-1, -1).</summary>
    public class CellPos
    {
        public CellPos() : this(-1, -1) { }

        public CellPos(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }

        public static bool operator ==(CellPos a, CellPos b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return ReferenceEquals(a, b);
            return a.Row == b.Row && a.Column == b.Column;
        }

        public static bool operator !=(CellPos a, CellPos b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj as CellPos; }
        public override int GetHashCode() { return Row * 397 ^ Column; }
    }

    public class Selections
    {
        private readonly TableModel model;
        private readonly HashSet<Row> rows = new HashSet<Row>();

        internal Selections(TableModel model)
        {
            this.model = model;
        }

        public int Count { get { return rows.Count; } }
        public int[] SelectedIndicies { get { return rows.Select(r => r.Index).OrderBy(i => i).ToArray(); } }
        internal Row[] SelectedItems { get { return rows.OrderBy(r => r.Index).ToArray(); } }

        internal bool Contains(Row row) { return rows.Contains(row); }

        public void SelectCell(int row, int column) { Set(new[] { model.Rows[row] }, row, column); }
        public void SelectAll() { Set(model.Rows, -1, -1); }
        public void Clear() { Set(new Row[0], -1, -1); }

        /// <summary>Replaces the selection, moves the focused cell (unless row is -1) and raises SelectionChanged.</summary>
        internal void Set(IEnumerable<Row> selected, int row, int column)
        {
            rows.Clear();
            rows.UnionWith(selected);
            Table table = model.Table;
            if (table == null) return;
            if (row >= 0) table.FocusedCell = new CellPos(row, column);
            table.OnSelectionChanged();
        }

        internal void Toggle(Row row, int column)
        {
            if (!rows.Remove(row)) rows.Add(row);
            Set(rows.ToArray(), row.Index, column);
        }

        /// <summary>Forgets a row leaving the table; null forgets all.</summary>
        internal void Drop(Row row)
        {
            if (row == null) rows.Clear();
            else rows.Remove(row);
        }
    }
}
