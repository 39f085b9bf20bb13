// Stands in for the XPTable table library's cell renderers.
using System;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Renderers
{
    public static class CellRenderer
    {
        /// <summary>Draws a cell inside its padding: a bool as a check box, else its image, then its text.</summary>
        public static void Draw(Graphics g, Cell cell, Rectangle bounds, Font font, Color color)
        {
            CellPadding p = cell.Padding;
            Rectangle r = Rectangle.FromLTRB(bounds.Left + p.Left, bounds.Top + p.Top, bounds.Right - p.Right, bounds.Bottom - p.Bottom);
            if (r.Width <= 0 || r.Height <= 0) return;
            if (cell.Data is bool)
            {
                ControlPaint.DrawCheckBox(g, r.X, r.Y, 13, 13, (bool)cell.Data ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                return;
            }
            if (cell.Image != null)
            {
                g.DrawImageUnscaledAndClipped(cell.Image, new Rectangle(r.X, r.Y, Math.Min(cell.Image.Width, r.Width), Math.Min(cell.Image.Height, r.Height)));
                r = Rectangle.FromLTRB(r.Left + 17, r.Top, r.Right, r.Bottom);
            }
            string text = cell.Data is DateTime ? ((DateTime)cell.Data).ToString("g") : Convert.ToString(cell.Data);
            TextRenderer.DrawText(g, text, font, r, color, TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }
}
