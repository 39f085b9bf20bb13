 /*
  * Maps GardadexItem objects onto an XPTable list by supplying column definitions, row styles,
  * cell values, icons, padding, tooltips and a row identifier. Every override switches on a column
  * name, so the names created in Columns must match the case labels in the other methods; an
  * unknown name falls through to empty text, a null image or a zero offset. Each method casts its
  * object argument straight to GardadexItem, so any other type throws InvalidCastException. The
  * column list is built on first read and then reused.
  */
 using System;
using System.Collections.Generic;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Renderers;

namespace Gardadex
{
	internal class ItemListMapper : ListMapper
	{
        /// <summary>
        /// These icons are loaded from resources once for the whole type, and every row shares
        /// them; GetImage hands back these same instances rather than copies.
        /// </summary>
        private static System.Drawing.Image newIcon = Gardadex.Properties.Resources.new_item;
        private static System.Drawing.Image flagIcon = Gardadex.Properties.Resources.flag;
        private static System.Drawing.Image grayFlagIcon = Gardadex.Properties.Resources.flag_gray;
        private static System.Drawing.Image shadowFlagIcon = Gardadex.Properties.Resources.flag_shadow;
        private static System.Drawing.Image watchwordIcon = Gardadex.Properties.Resources.layer_visible;
        private static System.Drawing.Image deleteIcon = Gardadex.Properties.Resources.mail_mark_junk;
        private static System.Drawing.Image lockedIcon = Gardadex.Properties.Resources.item_locked;
        private static System.Drawing.Image itemIcon = Gardadex.Properties.Resources.item_icon;
        private static System.Drawing.Image commentsIcon = Gardadex.Properties.Resources.comments;
        private static System.Drawing.Image commentsDimmedIcon = Gardadex.Properties.Resources.comments_dimmed;
        private static System.Drawing.Image noteIcon = Gardadex.Properties.Resources.note_12;
        private static System.Drawing.Image noteGrayIcon = Gardadex.Properties.Resources.note_shadow_12;
        private static System.Drawing.Image googleSearchIcon = Gardadex.Properties.Resources.google1;
		/// <summary>
		/// Cached column list; it stays null until Columns is first read.
		/// </summary>
		private List<ColumnDef> cols = null;

		public override List<ColumnDef> Columns
		{
			get {
                // The list is built only on the first read, and later reads return the same
                // instance, so any change a caller makes to it persists.
                if (cols == null)
                {
                    // The capacity of 7 is only a starting size: nine columns are added below, so
                    // the list grows past it.
                    cols = new List<ColumnDef>(7);
                    // Holds the watchword match count as text, drawn next to the watchword icon,
                    // with a blank header.
                    ColumnDef coldef = new ColumnDef(typeof(string), "Watchwords", 32);
                    coldef.DisplayText = "";
                    coldef.ShowImage = true;
                    coldef.Sortable = true;
                    coldef.ShowColumnTitle = false;
                    cols.Add(coldef);
                    // Flag, Note and Google Search are icon-only columns: 16 wide, unsortable,
                    // with no title and with CursorToolTips set.
                    coldef = new ColumnDef(typeof(System.Drawing.Image), "Flag", 16);
                    coldef.DisplayText = "";
                    coldef.Sortable = false;
                    coldef.ShowColumnTitle = false;
                    coldef.CursorToolTips = true;
                    cols.Add(coldef);
                    coldef = new ColumnDef(typeof(System.Drawing.Image), "Note", 16);
                    coldef.DisplayText = "";
                    coldef.Sortable = false;
                    coldef.ShowColumnTitle = false;
                    coldef.CursorToolTips = true;
                    cols.Add(coldef);
                    coldef = new ColumnDef(typeof(string), "Title", 200);
                    coldef.ShowImage = true;
                    cols.Add(coldef);
                    coldef = new ColumnDef(typeof(System.Drawing.Image), "Google Search", 16);
                    coldef.DisplayText = "";
                    coldef.Sortable = false;
                    coldef.ShowColumnTitle = false;
                    coldef.CursorToolTips = true;
                    cols.Add(coldef);
                    // Author and Comments start hidden.
                    coldef = new ColumnDef(typeof(string), "Author", 120);
                    coldef.InitiallyVisible = false;
                    cols.Add(coldef);
                    coldef = new ColumnDef(typeof(string), "Comments", 50);
                    coldef.InitiallyVisible = false;
                    coldef.ShowImage = true;
                    coldef.DisplayText = "";
                    coldef.CursorToolTips = true;
                    coldef.ShowColumnTitle = false;
                    cols.Add(coldef);
                    cols.Add(new ColumnDef(typeof(DateTime), "Published", 120));
                    cols.Add(new ColumnDef(typeof(string), "Summary", 400));
                }
				return cols;
			}
		}

		/// <summary>
		/// Passes GardadexItem to the base class as the type of object this mapper handles.
		/// </summary>
		public ItemListMapper()
			: base(typeof(GardadexItem))
		{}

		public override RowStyle GetRowStyle(object in_object)
		{
			RowStyle style = new RowStyle();

            // In Chinese character mode the shared GardadexApp.kChineseFont is used. Otherwise a
            // new 8.25pt Tahoma is created for each row style.
            global::System.Drawing.Font stockFont;
            if (Gardadex.Properties.Settings.Default.ChineseCharacterMode)
            {
               stockFont  =GardadexApp.kChineseFont;
            }
            else
            {
                stockFont = new global::System.Drawing.Font("Tahoma", 8.25F);
            }
            
            
            GardadexItem item = (GardadexItem)in_object;

            // Unread items get a bold copy of whichever font was picked above.
            if (!item.IsRead)
                stockFont = new System.Drawing.Font(stockFont, System.Drawing.FontStyle.Bold);

			style.Font = stockFont;

            // A deleted item is always dark gray, whatever its matches; otherwise the match count
            // sets the text colour.
            if (item.Deleted )
                style.ForeColor = System.Drawing.Color.DarkGray;
            else
                style.ForeColor = System.Drawing.Color.FromArgb(0,0, Math.Min(255, (int) (255.0 * ((double) item.Matches.Length / 4.0))) );

			return style;
		}


		public override CellPadding GetPadding(object target, string columnName)
		{
			// The Comments case and the default case return the same padding; Title and Watchwords
			// share a narrower one.
			switch (columnName)
			{
				case "Note":
					return new CellPadding(1, 4, 1, 2);
				case "Flag":
					return new CellPadding(2, 2, 0, 0);
				case "Title":
				case "Watchwords":
					return new CellPadding(0, 1, 0, 0);
                case "Comments":
                    return new CellPadding(0, 2, 0, 0);
				default:
					return new CellPadding(0, 2, 0, 0);
			}
		}


        public override object GetAttribute(object in_object, string in_column_name)
        {
            GardadexItem item = (GardadexItem)in_object;
            int num;
            switch (in_column_name)
            {
                case "Watchwords":
                    // A count of zero or less shows empty text, so no "0" appears beside the
                    // missing icon.
                    num = item.NumMatches;
                    if (num > 0)
                        return num.ToString();
                    else
                        return "";
                case "Title":
                    // Newlines become spaces so a title spanning several lines fits in one cell;
                    // the Title tooltip returns the text unchanged.
                    return item.Title.Replace("\n", " ");
                case "Author":
                    return item.Author;
                case "Comments":
                    // A null count shows as empty, while a count of 0 still shows "0".
                    int? numComments = item.NumComments;
                    if (numComments == null)
                        return "";
                    return numComments.ToString();
                case "Published":
                    // Returns the DateTime itself, matching the DateTime type declared for this
                    // column.
                    return item.Published ;
                case "Summary":
                    return item.Description.Replace("\n", " ") ;
                default:
                    return "";
            }
        }


		public override System.Drawing.Image GetImage(object in_object, string in_column_name)
		{
			GardadexItem item = (GardadexItem)in_object;

            switch (in_column_name)
            {
                case "Note":
                    // The gray note icon stays visible as a click target when there is no note.
                    if (item.HasNote)
                        return noteIcon;
                     else
                        return noteGrayIcon;
                case "Flag":
                    // A flagged item shows the gray flag once read and the full flag while unread;
                    // an unflagged item shows the shadow flag.
                    if (item.Flagged)
                    {
                        if (item.IsRead)
                            return grayFlagIcon;
                        else
                            return flagIcon;
                    }
                    else
                    {
                        return shadowFlagIcon;
                    }
                case "Watchwords":
                    if (item.NumMatches > 0)
                    {
                        return watchwordIcon;
                    }
                    else
                        return null;
                case "Title":
                    // The checks go in order: Deleted, then DontDelete, then IsNew. An item that
                    // is both deleted and locked therefore shows the delete icon.
                    if (item.Deleted)
                        return deleteIcon;
                    else if (item.DontDelete)
                        return lockedIcon;
                    else if (item.IsNew)
                        return newIcon;
                    else
                        return itemIcon;

                case "Google Search":
                    return googleSearchIcon;

                case "Comments":
                    // A non-empty comments URL shows the full icon; a known count without a URL
                    // shows the dimmed icon; with neither, the cell has no image.
                    if (item.CommentsUrl != null && item.CommentsUrl != "")
                        return commentsIcon;
                    else if (item.NumComments != null)
                        return commentsDimmedIcon;
                    else
                        return null ;

                default:
                    return null;
            }
 		}


		public override string GetToolTip(object in_object, string in_column_name)
		{
        	GardadexItem item = (GardadexItem)in_object;

			switch( in_column_name )
			{
			case "Note":
    			if (item.HasNote)
                    return item.Note ;
                else
				    return "Click to add a note.";

			case "Flag":
    			// A flagged item gets no tooltip. An unflagged one gets a hint, which matches the
    			// shadow flag drawn by GetImage.
    			if (item.Flagged)
                    return "";
                else
			       return "Click to flag this article for later.";

			case "Watchwords":
                string matches_text = "";
                // Puts each matched word on its own line. TrimEnd removes the final newline, and
                // an item with no matches gives an empty string.
                foreach (Watchword.Match match in item.Matches)
                {
                    matches_text = matches_text + match.word + "\n";
                }
				return matches_text.TrimEnd();

			case "Title":
                return item.Title;

            case "Google Search":
                return "Click to find related web pages.";

			case "Author":
                return item.Author ;

            case "Comments":
                // This uses the same non-empty URL test as GetImage, so the hint appears only
                // beside the full comments icon.
                if (item.CommentsUrl != null && item.CommentsUrl != "")
                    return "Click to view this article's comments feed.";
                else
                    return "";

            case "Published":
                // The current culture supplies the day and month names in this long date-time
                // form.
                return item.Published.ToString("dddd, MMMM d, yyyy, h:mm:ss tt");

            case "Summary":
                return item.Description ;
            default:
                return "";

			}
		}


		public override System.Drawing.Point GetToolTipOffset(object target, string columnName)
		{
			System.Drawing.Point offset = new System.Drawing.Point();

			switch (columnName)
			{
			// Title and Watchwords both draw an icon, so their tooltips move 16 units along X.
			// Every other column keeps the default (0, 0).
			case "Title":
			case "Watchwords":
				offset.X = 16;
				offset.Y = 0;
				break;
			}

			return offset;
		}


		public override int GetIdentifier(object target)
		{
            GardadexItem item = (GardadexItem)target;
			// The item's Id serves as the row identifier.
			return item.Id;
		}
	}
}
