using System.Windows.Forms;

namespace Gardadex
{
    /// <summary>
    /// The main window's split panes.
    /// </summary>
    public class LiveSplitContainer : SplitContainer
    {
    }
}
