using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using LapDog.LiveObjects;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Gardadex.Properties;
using Gardadex.Interop;


namespace Gardadex
{
    /// <summary>
    /// ToolStripTextBox which is able to grow as wide as possible within a ToolStrip with a given LayoutStyle.
    /// Copied from http://stackoverflow.com/questions/537812/how-to-make-a-textbox-fill-available-space-on-toolstrip
    /// </summary>
	public class ToolStripSpringTextBox : ToolStripTextBox
	{
		/// <summary>
		/// Shares the ToolStrip's leftover width equally among all visible spring text boxes. For
		/// example, with a 500 px wide strip, other items taking 120 px including margins, and two
		/// spring boxes with 4 px margins each, each box gets (500 - 120 - 8) / 2 = 186 px.
		/// </summary>
		public override Size GetPreferredSize(Size constrainingSize)
		{
			if (Owner == null || IsOnOverflow ||
				Owner.Orientation == Orientation.Vertical)
				// if this item is on the overflow menu,
				// or if the ToolStrip grows vertically,
				// do not size it dynamically
				return DefaultSize;

			// calculate remaining available space 
			int width = Owner.DisplayRectangle.Width;
			if (Owner.OverflowButton.Visible)
			{
				// take overflow button into account if visible
				width = width - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
			}

			// subtract width of all other items on the ToolStrip, except spring textboxes
			int numSpringTextBoxes = 0;
			foreach (ToolStripItem item in Owner.Items)
			{
				// Overflowed or unavailable items take no room on the strip, so they are left out
				// of the sum.
				if (!item.IsOnOverflow && item.Available)
				{
					if (item is ToolStripSpringTextBox)
					{
						// do not substract the Width property of spring text boxes,
						// but increment the counter of spring text boxes instead
						numSpringTextBoxes++;
						width -= item.Margin.Horizontal; // still subtract the margin, though
					}
					else
					{
						width = width - item.Width - item.Margin.Horizontal;
					}
				}
			}
			// divide remaining space by the number of spring text boxes
			if (numSpringTextBoxes > 0)
				width /= numSpringTextBoxes;
			// use the remaining space as new width, but preserve the DefaultSize's Height
			return new Size(width, DefaultSize.Height);
		}
	}
}
