using System.Windows.Forms;
using System.Drawing;

namespace Gardadex
{
	/// <summary>
	/// Status-bar label whose preferred width is an equal share of whatever width the other visible
	/// items leave free.
	/// </summary>
	public class ToolStripSpringLabel : ToolStripLabel
	{
		/// <summary>
		/// The result can be negative when the fixed items already exceed the display width.
		/// </summary>
		public override Size GetPreferredSize(Size constrainingSize)
		{
			// Use the default size if the item is on the overflow menu 
			// or on a vertical ToolStrip. 
			if ((this.Owner == null)
				|| (this.IsOnOverflow)
				|| (this.Owner.Orientation == Orientation.Vertical))
				return DefaultSize;

			// Declare a variable to store the total available width as 
			// it is calculated, starting with the display width of the 
			// owning ToolStrip. 
			int width = this.Owner.DisplayRectangle.Width;

			// Subtract the width of the overflow button if it is displayed. 
			if (this.Owner.OverflowButton.Visible)
			{
				width = width - this.Owner.OverflowButton.Width - this.Owner.OverflowButton.Margin.Horizontal;
			}

			// Declare a variable to maintain a count of ToolStripSpringLabel 
			// objects currently displayed in the owning ToolStrip. 
			int springItemsCount = 0;

			// Subtract the width of the visible ToolStripItem objects; 
			// if the item is a ToolStripSpringLabel, increment the count. 
			foreach(ToolStripItem item in this.Owner.Items)
			{
				if (!item.IsOnOverflow && item.Available)
				{
					if (item is ToolStripSpringLabel)
					{
						springItemsCount++;
						// Only the margin is subtracted, since spring labels share the leftover
						// width rather than consuming a fixed amount.
						width-=item.Margin.Horizontal;
					}   
					else
					{
						// Items on the overflow menu or unavailable are skipped because they take
						// no room on the strip.
						width = width - item.Width - item.Margin.Horizontal;
					}
				}
			}

			// If there are ToolStripSpringLabel objects visible, divide the 
			// remaining width by the number of ToolStripSpringLabel objects. 
			if (springItemsCount > 0)
				width/=springItemsCount;

			// Return the calculated width as the preferred size for the 
			// ToolStripSpringLabel in the ToolStrip. Use the default height. 
			return new Size(width,DefaultSize.Height);
		}
	}

	class TitleBarStrip : ToolStripControlHost
	{
		public TitleBarStrip() : base( new Button() )
		{
		}
	}
}
