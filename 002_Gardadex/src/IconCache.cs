/*
 * Returns an icon for a web address. It reads the bytes from the app's icons table when a row for
 * that address exists, and otherwise downloads them and adds a row so later calls skip the
 * network.
 */
using System;
using System.Net;
using System.IO;
using System.Data;
using System.Drawing;

namespace Gardadex
{
    static class IconCache
    {
        public static System.Drawing.Icon FromUrl(string url)
        {
            // Doubling single quotes keeps an address that contains a quote from closing the
            // filter's string literal early.
            DataRow[] icons = GardadexApp.Db.IconsTable.Select("url = '" + (url == null ? url : url.Replace("'", "''")) + "'");
            if (icons.Length == 0)
            {
                try
                {
                    byte[] ba = (new WebClient()).DownloadData(url);
                    // The Icon is built before the row is added, so bytes that fail to parse throw
                    // into the catch, yield null and are not stored.
                    Icon ret = new Icon(new MemoryStream(ba));
                    DataRow newRow = GardadexApp.Db.IconsTable.NewRow();
                    newRow.BeginEdit();
                    newRow["url"] = url;
                    newRow["icon"] = ba;
                    newRow["updated"] = DateTime.Now;
                    newRow.EndEdit();
                    GardadexApp.Db.IconsTable.Rows.Add(newRow);
                    return ret;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return new Icon(new MemoryStream((byte[])icons[0]["icon"]));
            }
        }
    }
}
