/*
 * Maps notification items onto a three-column table (Flag, Watchwords, Title), supplying per-row
 * style, per-cell text, images, tooltips, padding and identifiers to the base mapper. A null row
 * object stands for the trailing "More..." row shown when results were truncated, and each method
 * returns placeholder values for it. Watchword matches drive both the row colour and the
 * Watchwords cell, while flag and read state pick the flag icon.
 */
using System;
using System.Collections.Generic;
using XPTable.Editors;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Sorting;
using System.Drawing;

namespace Gardadex
{
    internal class NotifyMapper : ListMapper
    {
        /// <summary>
        /// Built on first access to Columns and reused afterwards.
        /// </summary>
        private List<ColumnDef> cols;

        public override List<ColumnDef> Columns
        {
			get
			{
                // The list is created once, so later reads return the same instance and its column
                // order: Flag, Watchwords, Title.
                if (cols == null)
                {
                    cols = new List<ColumnDef>(3);
                    ColumnDef col_flag = new ColumnDef(typeof(Image), "Flag", 16);
                    col_flag.CursorToolTips = true;
                    cols.Add(col_flag);
                    ColumnDef col_watch = new ColumnDef(typeof(string), "Watchwords", 25);
                    col_watch.ShowImage = true;
                    cols.Add(col_watch);
                    ColumnDef col_title = new ColumnDef(typeof(string), "Title", 250);
                    col_title.ShowImage = true;
                    cols.Add(col_title);
                }
                return cols;
			}
        }

        public NotifyMapper()
            : base(typeof(GardadexItem))
        { }


        /// <summary>
        /// Picks the font from the Chinese character mode setting and colours each row by how many
        /// watchwords matched.
        /// </summary>
        public override RowStyle GetRowStyle(object in_object)
        {
            RowStyle style = new RowStyle();
            Font font;
            GardadexItem item = in_object as GardadexItem;


            // Outside Chinese mode a new Tahoma font is created on every call rather than shared.
            if (Properties.Settings.Default.ChineseCharacterMode)
                font = GardadexApp.kChineseFont;
            else
                font = new Font("Tahoma", 8.25f);

            // Blue deepens with match count, saturating at four: 1 match gives (int)(255*0.25)=63,
            // 2 give 127, and 4 or more give 255 after Math.Min. The null "More..." row is drawn
            // dark gray instead.
            if (in_object == null)
                style.ForeColor = Color.DarkGray;
            else
                style.ForeColor = Color.FromArgb(0, 0, 
                    Math.Min(255, (int)(255 * (((double)item.Matches.Length) / (double)4))));
            style.Font = font;

            return style;
        }

        public override XPTable.Models.CellPadding GetPadding(object target, string columnName)
        {

            // Flag cells get 2 units of padding on their first two sides; text columns get 1 on
            // the second side only.
            switch (columnName)
            {
                case "Flag":
                    return new CellPadding(2, 2, 0, 0);
                case "Title":
                case "Watchwords":
                    return new CellPadding(0, 1, 0, 0);
            }
            return new CellPadding(0, 0, 0, 0);
        }

        public override object GetAttribute(object in_object, string in_column_name)
        {
            GardadexItem item = (GardadexItem)in_object;
            // The Flag column has no text and falls through to an empty string, as does any
            // unknown column.
            switch (in_column_name)
            {
                case "Watchwords":
                    if (in_object == null)
                        return "";
                    else
                    {
                        int num = item.NumMatches;
                        // A zero count shows an empty cell rather than "0".
                        if (num > 0)
                            return num.ToString();
                        else
                            return "";
                    }
                case "Title":
                    if (in_object == null)
                        return "More...";
                    else
                        return item.Title.Replace("\n", " ");
            }
            return "";
        }

        public override Image GetImage(object in_object, string in_column_name)
        {
            GardadexItem item = (GardadexItem)in_object;

            if (in_object == null) return null;
            // The Watchwords icon appears only when there is at least one match; otherwise it
            // breaks out and returns null.
            switch (in_column_name)
            {
                case "Watchwords":
                    if (item.NumMatches > 0)
                        return Properties.Resources.layer_visible;
                    else
                        break;
                case "Flag":
                    if (in_object == null)
                        return null;
                    else
                        if (!item.Flagged)
                            return Properties.Resources.flag_shadow;
                        else if (!item.IsRead)
                            return Properties.Resources.flag;
                        else
                            return Properties.Resources.flag_gray;
                case "Title":
                    // The feed's site icon is scaled to a 16x16 bitmap; the temporary Icon is
                    // disposed by the using block, while the returned bitmap is a separate object.
                    if (item.ParentFeed.SiteIcon != null)
                        using (Icon icon = new Icon(item.ParentFeed.SiteIcon,
                            16, 16))
                            return icon.ToBitmap();
                    else
                        return Properties.Resources.feed_icon;
            }
            return null;
        }

        public override string GetToolTip(object in_object, string in_column_name)
        {
            GardadexItem item = in_object as GardadexItem;

            if (in_object == null)
                return "Previous results have been truncated.\nClick to view all new articles.";

            switch (in_column_name)
            {
                case "Flag":
                    string flagText;

                    if (!item.Flagged)
                        flagText = "Click to flag this article for later.";
                    else
                        flagText = "";

                    return flagText;

                case "Watchwords":
                    string s = "";
                    // Each matched word goes on its own line; TrimEnd drops the final newline.
                    foreach (Watchword.Match m in item.Matches)
                        s += m.word + "\n";
                    return s.TrimEnd();

                case "Title":
                    string descr = item.Description;
                    if (String.IsNullOrEmpty(descr))
                        return "<no description>";
                    else
                        return descr;
            }
            return "";
        }

        public override Point GetToolTipOffset(object target, string columnName)
        {
            switch (columnName)
            {
                case "Title":
                case "Watchwords":
                    return new Point(16, 0);
            }
            return new Point(0, 0);
        }

        /// <summary>
        /// The "More..." row gets -1; other rows use the item's Id.
        /// </summary>
        public override int GetIdentifier(object target)
        {
            if (target == null)
                return -1;
            return (target as GardadexItem).Id;
        }

    }
}
