// Stands in for the XPTable table library's cell editors.
using System;
using System.Windows.Forms;

namespace XPTable.Editors
{
    /// <summary>How a cell edit starts; with None and Custom only the code starts it (Table.EditCell).</summary>
    public enum EditStartAction
    {
        None,
        DoubleClick,
        Custom
    }

    /// <summary>A control the table lays over a cell while it is edited.</summary>
    public interface ICellEditor
    {
        Control Control { get; }
        object Value { get; set; }
    }

    public class TextCellEditor : ICellEditor
    {
        private readonly TextBox box = new TextBox { AutoSize = false, BorderStyle = BorderStyle.FixedSingle };

        public Control Control { get { return box; } }

        public object Value
        {
            get { return box.Text; }
            set { box.Text = Convert.ToString(value); box.SelectAll(); }
        }
    }

    public class ComboBoxCellEditor : ICellEditor
    {
        private readonly ComboBox box = new ComboBox();

        public Control Control { get { return box; } }

        public object Value
        {
            get { return box.SelectedItem ?? box.Text; }
            set { box.Text = Convert.ToString(value); }
        }
    }
}
