using System.Drawing;
using System.Windows.Forms;

namespace Gardadex
{
    public static class FileIconGrabber
    {
        /// <summary>
        /// The icon the system associates with the file, at the small icon size when small is set.
        /// </summary>
        public static Icon GetFileIcon(string path, bool small)
        {
            Icon icon = Icon.ExtractAssociatedIcon(path);
            return small ? new Icon(icon, SystemInformation.SmallIconSize) : icon;
        }
    }
}
