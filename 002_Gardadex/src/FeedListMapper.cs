/*
 * Turns a GardadexFeed into table cells: it supplies six columns and, for each feed and column,
 * the cell value, image, tooltip, padding, row font and color, plus reads and writes for the two
 * editable columns. Every per-cell method takes the target as an object, casts it to GardadexFeed
 * and switches on the column name. Display choices depend on subscription state (AllowUpdates),
 * errors, new or unread counts, and whether the feed is the one selected in the main window's feed
 * view. Application settings choose the font and decide whether counts are added to titles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using XPTable.Models;
using XPTable.Editors;
using RssLibrary;
using System.Drawing.Design;
using System.Resources;

namespace Gardadex
{
    /// <summary>
    /// Maps GardadexFeed objects to rows of the feed list: columns, cell text, icons, tooltips and
    /// edits.
    /// </summary>
    class FeedListMapper : ListMapper
    {
        /// <summary>
        /// Built once on first read of Columns and then returned as the same list on every later
        /// read.
        /// </summary>
        List<ColumnDef> cols;
        public override List<ColumnDef> Columns
        {
            get
            {
                if (cols == null)
                {
                    cols = new List<ColumnDef>(6);

                    ColumnDef flaggedCol = new ColumnDef(typeof(Image), "Flagged", 16);
                    flaggedCol.DisplayText = "";
                    flaggedCol.Sortable = false;
                    flaggedCol.ShowColumnTitle = false;
                    flaggedCol.CursorToolTips = true;
                    cols.Add(flaggedCol);

                    ColumnDef subscribeCol = new ColumnDef(typeof(Image), "Subscribe", 18);
                    subscribeCol.DisplayText = "";
                    subscribeCol.Sortable = false;
                    subscribeCol.CursorToolTips = true;
                    cols.Add(subscribeCol);

                    // Title and Search are the only editable columns and the only ones that show
                    // an image. Their 17-pixel editor left offset matches the 16-pixel tooltip
                    // offset that GetToolTipOffset gives these two columns.
                    cols.Add(new ColumnDef(typeof(string), "Title", 200) { ShowImage = true, CellEditor = new TextCellEditor(), EditorOffsetLeft = 17, Editable = true });

                    ColumnDef deleteCol = new ColumnDef(typeof(Image), "Delete", 18);
                    deleteCol.DisplayText = "";
                    deleteCol.Sortable = false;
                    deleteCol.CursorToolTips = true;
                    cols.Add(deleteCol);

                    cols.Add(new ColumnDef(typeof(DateTime), "Updated", 120));

                    cols.Add(new ColumnDef(typeof(string), "Search", 80) { ShowImage = true, CellEditor = new TextCellEditor(), EditorOffsetLeft = 17, Editable = true });
                }
                return cols;
            }
        }

        public FeedListMapper()
            : base(typeof(GardadexFeed))
        {

        }

        /// <summary>
        /// Flagged gets its own padding, and each other named column gets the same 1 in the second
        /// argument. Any unnamed column falls to the default of 2.
        /// </summary>
        public override XPTable.Models.CellPadding GetPadding(object target, string columnName)
        {
            switch (columnName)
            {
                case "Flagged":
                    return new XPTable.Models.CellPadding(2, 2, 0, 0);
                case "Subscribe":
                case "Delete":
                    return new XPTable.Models.CellPadding(0, 1, 0, 0);
                case "Title":
                case "Search":
                    return new XPTable.Models.CellPadding(0, 1, 0, 0);
                default:
                    return new XPTable.Models.CellPadding(0, 2, 0, 0);
            }
        }

        /// <summary>
        /// A new RowStyle and font are built on each call, and the font depends on the Chinese
        /// character setting.
        /// </summary>
        public override XPTable.Models.RowStyle GetRowStyle(object in_object)
        {
            GardadexFeed feed = (GardadexFeed)in_object;

            XPTable.Models.RowStyle style = new XPTable.Models.RowStyle();

            //get the font to show it in
            Font rowFont;
            if (Properties.Settings.Default.ChineseCharacterMode)
            {
                rowFont = GardadexApp.kChineseFont;
            }
            else
            {
                rowFont = new Font("Tahoma", 8.25f);
            }

            //if the feed has items which haven't been displayed, make it bold as a notice
            if (feed.HasNew && GardadexApp.MainWindow.FeedView.SelectedFeed != feed)
            {
                // The bold copy keeps the family and size of the base font. A feed that has new
                // items but is currently selected stays in regular weight.
                rowFont = new Font(rowFont, FontStyle.Bold);
            }

            // Feeds that are not subscribed are drawn in gray; subscribed feeds keep the style's
            // default fore color.
            if (!(bool)feed.AllowUpdates)
            {
                style.ForeColor = Color.DarkGray;
            }

            style.Font = rowFont;
            return style;
        }
        
        /// <summary>
        /// Columns not handled here, including the image-only Flagged, Subscribe and Delete, get an
        /// empty string.
        /// </summary>
        public override object GetAttribute(object in_object, string in_column_name)
        {
            GardadexFeed feed = (GardadexFeed)in_object;

            switch (in_column_name)
            {
                case "Title":

                    // Line breaks in a title become spaces so the text stays on one row.
                    string feedTitle = feed.Title.Replace("\n", " ");

                    if (Properties.Settings.Default.ShowFeedItemCount)
                    {
                        int numNew = feed.NumNew;
                        // The new count wins over the unread count, but only for a feed that is
                        // not selected. For example, a title of "News" with NumNew 3 on an
                        // unselected feed becomes "News [3 new]". If that feed is selected, or
                        // NumNew is 0, and NumUnread is 5, the result is "News [5 unread]". With
                        // both at 0 nothing is appended.
                        if (numNew > 0 && GardadexApp.MainWindow.FeedView.SelectedFeed != feed)
                        {
                            feedTitle += " [" + numNew + " new]";
                        }
                        else
                        {
                            int numUnread = feed.NumUnread;
                            if (numUnread > 0)
                            {
                                feedTitle += " [" + numUnread + " unread]";
                            }
                        }
                    }

                    return feedTitle;

                case "Search":

                    return feed.Search;

                case "Updated" :

                    return feed.LastChange;


            }
            return "";
        }

        /// <summary>
        /// Editing starts from the plain Title without count suffixes, even though SetEditAttribute
        /// writes the edited Title back to Name.
        /// </summary>
        public override object GetEditAttribute(object target, string columnName)
        {
            GardadexFeed feed = (GardadexFeed)target;

            switch (columnName)
            {
                case "Title":
                    return feed.Title;

                case "Search":
                    return feed.Search;
            }

            // Reached for every column except Title and Search.
            throw new Exception("Unsupported editable column.");
        }

        public override void SetEditAttribute(object target, string columnName, object value)
        {
            GardadexFeed feed = (GardadexFeed)target;

            switch (columnName)
            {
                case "Title":
                    // An empty edited title stores null in Name rather than an empty string.
                    if (((string)value).Length > 0)
                    {
                        feed.Name = (string)value;
                    }
                    else
                    {
                        feed.Name = null;
                    }
                    break;

                case "Search":
                    feed.Search = (string)value;
                    break;

                default:
                    throw new Exception("Unsupported editable column.");
            }
        }

        /// <summary>
        /// Returns null for columns and states that should show no image.
        /// </summary>
        public override System.Drawing.Image GetImage(object in_object, string in_column_name)
        {
            GardadexFeed feed = (GardadexFeed)in_object;
            switch (in_column_name)
            {
                    case "Flagged":
                        if (feed.HasFlags)
                        {
                            // The flag is colored when at least one flagged item is unread and
                            // gray when all flagged items are read.
                            return feed.HasUnreadFlags ? Properties.Resources.flag : Properties.Resources.flag_gray;
                        }
                        else
                        {
                            return null;
                        }

                    case "Subscribe":
                        // Subscribe and Delete show their icons only for feeds that are not
                        // subscribed, so subscribed rows have empty cells in both columns.
                        return (bool)feed.AllowUpdates ? null : Properties.Resources.add;

                    case "Title":
                        if (feed.Errors.Count > 0)
                        {
                            return Properties.Resources.dialog_warning;
                        }
                        else
                        {
                            // Any failure to build a 16x16 icon from SiteIcon falls back to the
                            // generic feed icon. The using block disposes the Icon after ToBitmap
                            // has produced a separate bitmap.
                            try
                            {
                                using (Icon icon = new Icon(feed.SiteIcon, 16, 16))
                                    return icon.ToBitmap();
                            }
                            catch
                            {
                                return Properties.Resources.feed_icon;
                            }
                        }

                    case "Delete":
                        return (bool)feed.AllowUpdates ? null : Properties.Resources.x_small;

                    case "Search":
                        // The search icon appears only when the feed has a non-empty search
                        // string.
                        return (feed.Search.Length > 0) ? Properties.Resources.system_search : null;

                    default :
                        return null;
            }
        }

        public override string GetToolTip(object in_object, string in_column_name)
        {
            GardadexFeed feed = (GardadexFeed)in_object;

            //if there are errors, show no tooltip so that the errors tooltip can show
            if (feed.Errors.Count > 0)
            {
                return null;
            }

            switch (in_column_name)
            {
                case "Subscribe" :
                    return (bool)feed.AllowUpdates ? "" : "Click to subscribe to this feed.";

                case "Title" :
                    // The query runs on every tooltip request for the Title column, before the
                    // checks that decide whether its items are used.
                    List<GardadexItem> newItems = feed.Query("is_new = 1", "received desc");
                    // The list of new items is shown only for a feed that is neither selected nor
                    // has its table loaded; otherwise the description is shown.
                    if (!feed.Selected && !feed.TableLoaded && newItems.Count > 0)
                    {
                        String toolTip = "";

                        int i = 0;
                        foreach (GardadexItem item in newItems)
                        {
                            // The counter is increased before the comparison, so the first 15
                            // items each add a bullet line and the 16th adds an ellipsis and
                            // stops. With 20 new items the tooltip has 15 lines plus "   ...".
                            if (++i <= 15)
                            {
                                toolTip += "• " + item.Title + "\n";
                            }
                            else
                            {
                                toolTip += "   ...";
                                break;
                            }
                        }

                        // TrimEnd removes the trailing newline left after the last bullet when
                        // there are 15 or fewer items.
                        return toolTip.TrimEnd();
                    }
                    else
                    {
                        return (bool)feed.AllowUpdates ? feed.Description : feed.Description + "\nYou are not subscribed to this feed. To subscribe, click the green plus symbol.";
                    }
                case "Delete" :
                    return (bool)feed.AllowUpdates ? null : "Click to delete this feed.";

                case "Search" :
                    return feed.Search;

                case "Updated":
                    // The format gives the weekday, month name, day, four-digit year and a 12-hour
                    // time with seconds and AM/PM; a null LastChange gives an empty string.
                    return feed.LastChange != null ? feed.LastChange.Value.ToString("dddd, MMMM d, yyyy, h:mm:ss tt") : "";

                default :
                    return "";
            }

        }

        public override System.Drawing.Point GetToolTipOffset(object target, string columnName)
        {
            switch (columnName)
            {
                case "Title":
                    return new Point(16, 0);
                case "Search":
                    return new Point(16, 0);
                default:
                    return new Point();
            }
        }

        #region Dataset members

        /// <summary>
        /// The feed's own Id serves as the row identifier, and a null target throws instead of
        /// being given an id.
        /// </summary>
        public override int GetIdentifier(object target)
        {
            if (target == null)
            {
                throw new Exception("Null target exception.");
            }
            return ((GardadexFeed)target).Id;
        }
        #endregion
    }
}
