using System.Drawing;
using System.Windows.Forms;

namespace Gardadex.UserControls
{
    /// <summary>
    /// Hosts an AdPane on a ToolStrip and sizes it by sharing the strip's free width.
    /// </summary>
    internal class ToolStripAdPane : ToolStripControlHost
    {
        public ToolStripAdPane(BrowserPane parent)
            : base(new AdPane(parent))
        {
        }

        /// <summary>
        /// Shares the toolstrip's remaining width among the ad panes on it.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            //if this item isn't part of a toolstrip, isn't on the overflow menu, or is
            //part of a vertical stack, use the default mechanism for sizing it.
            if (this.Owner == null ||
                this.IsOnOverflow ||
                this.Owner.Orientation == Orientation.Vertical)
            {
                return this.DefaultSize;
            }

            // Example: width 800, overflow button hidden, other items taking 300 including
            // margins, and two ad panes with margins of 4 each. That gives (800 - 300 - 8) / 2 =
            // 246 per pane.
            int availableWidth = this.Owner.DisplayRectangle.Width;

            if (this.Owner.OverflowButton.Visible)
            {
                availableWidth = availableWidth - this.Owner.OverflowButton.Width - this.Owner.OverflowButton.Margin.Horizontal;
            }

            int numAdPanes = 0;
            foreach (ToolStripItem item in this.Owner.Items)
            {
                if (!item.IsOnOverflow && item.Available)
                {
                    // An ad pane subtracts only its margin, because its width is the share being
                    // computed.
                    if (item is ToolStripAdPane)
                    {
                        numAdPanes++;
                        availableWidth -= item.Margin.Horizontal;
                    }
                    else
                    {
                        availableWidth = availableWidth - item.Width - item.Margin.Horizontal;
                    }
                }
            }
            // Integer division drops any remainder.
            availableWidth /= numAdPanes; 
            // The height is always 60, whatever the constraint.
            return new Size(availableWidth, 60);
        }
    }
}
