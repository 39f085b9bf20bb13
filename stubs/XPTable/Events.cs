// Stands in for the XPTable table library's event types.
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Events
{
    public delegate void CellMouseEventHandler(object sender, CellMouseEventArgs e);

    public class CellMouseEventArgs : MouseEventArgs
    {
        public CellMouseEventArgs(Cell cell, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Cell = cell;
            CellPos = new CellPos(cell.Row.Index, cell.Index);
        }

        public Cell Cell { get; private set; }
        public CellPos CellPos { get; private set; }
        public int Column { get { return Cell.Index; } }
    }

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public class SelectionEventArgs : System.EventArgs
    {
    }
}
