/*
 * Holds the settings for one table column: value type, name, width, and flags and offsets for
 * editing, images, titles, tooltips, sorting, selection and visibility. The mappers build these
 * objects and return them from their Columns lists. The constructor sets only type, name and
 * width, so every other setting starts at its initializer or its type default until a caller
 * assigns it.
 */
using System;
using XPTable.Editors;

namespace Gardadex
{
    public class ColumnDef
    {
        private Type column_type;
        private string column_name;
        private int column_width;
        private bool editable;
        /// <summary>
        /// Four settings default to true rather than false: column title shown, sortable,
        /// selectable and initially visible. A column that should lack one of these must turn it
        /// off explicitly.
        /// </summary>
        private bool show_column_title = true;
        private bool show_image;
        private ICellEditor cellEditor;
        private int editorOffsetTop;
        private int editorOffsetLeft;
        private int editorOffsetBottom;
        private int editorOffsetRight;
        private bool sortable = true;

        /// <summary>
        /// DisplayText is not initialized, so it stays null unless set; the image columns set it to
        /// an empty string.
        /// </summary>
        public string DisplayText;
        public string ToolTipText = "";
        public bool IsComboBox;
        public bool AllowSelection = true;
        public bool CursorToolTips;
        public bool InitiallyVisible = true;

        public Type ColumnType
        {
            get { return column_type; }
            set { column_type = value; }
        }
        public string ColumnName
        {
            get { return column_name; }
            set { column_name = value; }
        }
        public int ColumnWidth
        {
            get { return column_width; }
            set { column_width = value; }
        }
        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }
        public bool ShowColumnTitle
        {
            get { return show_column_title; }
            set { show_column_title = value; }
        }
        public bool ShowImage
        {
            get { return show_image; }
            set { show_image = value; }
        }
        public ICellEditor CellEditor
        {
            get { return cellEditor; }
            set { cellEditor = value; }
        }
        public int EditorOffsetTop
        {
            get { return editorOffsetTop; }
            set { editorOffsetTop = value; }
        }
        public int EditorOffsetLeft
        {
            get { return editorOffsetLeft; }
            set { editorOffsetLeft = value; }
        }
        public int EditorOffsetBottom
        {
            get { return editorOffsetBottom; }
            set { editorOffsetBottom = value; }
        }
        public int EditorOffsetRight
        {
            get { return editorOffsetRight; }
            set { editorOffsetRight = value; }
        }
        public bool Sortable
        {
            get { return sortable; }
            set { sortable = value; }
        }

        /// <summary>
        /// The remaining settings, including editor offsets and the cell editor, keep their
        /// defaults of zero, false or null until assigned after construction.
        /// </summary>
        public ColumnDef(Type in_col_type, string in_col_name, int in_col_width)
        {
            this.column_type = in_col_type;
            this.column_name = in_col_name;
            this.column_width = in_col_width;
        }

    }
}
