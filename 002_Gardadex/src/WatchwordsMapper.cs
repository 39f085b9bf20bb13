/*
 * Turns Watchword objects into three table columns: an enabled checkbox, the word text and a
 * priority shown as an image and edited through a combo box. Cell values, writes and images are
 * chosen by switching on the column name. GetIdentifier gives each watchword a number from a
 * counter and remembers it, so repeated requests for the same key get the same number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using XPTable.Models;
using XPTable.Editors;
using RssLibrary;
using System.Resources;

namespace Gardadex
{
    class WatchwordsMapper : ListMapper
    {
        //columns
        public override List<ColumnDef> Columns
        {
            // A new list and new editor objects are built on every read of Columns.
            get
            {
                List<ColumnDef> cols = new List<ColumnDef>();

                ColumnDef enabledCol = new ColumnDef(typeof(bool), "Enabled", 20);
                enabledCol.DisplayText = "";
                enabledCol.Editable = true;
                enabledCol.CursorToolTips = true;
                cols.Add(enabledCol);

                cols.Add(new ColumnDef(typeof(String), "Watchword", 440) { CellEditor = new TextCellEditor(), EditorOffsetLeft = 1, Editable = true });

                ColumnDef priorityCol = new ColumnDef(typeof(Image), "Priority", 80);
                priorityCol.DisplayText = "";
                // Priority is declared with the Image type and also carries a combo box editor.
                // GetAttribute returns the enum value for it, and GetImage returns the matching
                // icon.
                priorityCol.CellEditor = new ComboBoxCellEditor();
                priorityCol.Editable = true;
                priorityCol.IsComboBox = true;
                cols.Add(priorityCol);

                return cols;
            }
        }

	    /// <summary>
	    /// Next identifier to give out. It starts at 0 and only grows.
	    /// </summary>
	    private int counter;
        /// <summary>
        /// Maps each watchword key to its identifier; entries are added in GetIdentifier and never
        /// removed in this class.
        /// </summary>
        private Dictionary<Watchword, int> index = new Dictionary<Watchword,int>();

        public WatchwordsMapper()
            : base(typeof(Watchword))
        {

        }
        public override object GetAttribute(object in_object, string in_column_name)
        {
            switch (in_column_name)
            {
                case "Enabled":
                    return ((Watchword)in_object).Enabled;

                case "Watchword":
                    return ((Watchword)in_object).Word;

                case "Priority":
                    return ((Watchword)in_object).Priority;

                default :
                    return "";
            }
        }

        /// <summary>
        /// Column names not listed here are ignored without error.
        /// </summary>
        public override void SetEditAttribute(object target, string columnName, object value)
        {
            switch (columnName)
            {
                case "Watchword":
                    (((Watchword)target)).Word = (string)value;
                    break;
                case "Enabled":
                    ((Watchword)target).Enabled = (bool)value;
                    break;
                case "Priority":
                    // Typed text that names no priority is ignored.
                    Watchword.PriorityValue priority;
                    // TryParse ignores case, so "high" sets High. The IsDefined check is needed
                    // because TryParse also accepts numeric text such as "99" that matches no
                    // member; such input leaves the priority unchanged.
                    if (Enum.TryParse(Convert.ToString(value), true, out priority) && Enum.IsDefined(typeof(Watchword.PriorityValue), priority))
                        ((Watchword)target).Priority = priority;
                    break;
            }
        }

        public override Image GetImage(object in_object, string in_column_name)
        {
            Watchword watchword = (Watchword)in_object;
            switch (in_column_name)
            {
                case "Priority":

                    switch (watchword.Priority)
                    {
                        case Watchword.PriorityValue.VeryHigh :
                            return Properties.Resources.rank_very_high;
                        case Watchword.PriorityValue.High :
                            return Properties.Resources.rank_high;
                        case Watchword.PriorityValue.Normal:
                            return Properties.Resources.rank_normal;
                        case Watchword.PriorityValue.Low:
                            return Properties.Resources.rank_low;
                        case Watchword.PriorityValue.VeryLow:
                            return Properties.Resources.rank_very_low;
                        default :
                            // Any priority outside the five named values throws instead of
                            // returning an image.
                            throw new Exception("Priority value not recognized.");
                    }
                default :
                    return null;
            }
        }

        public override CellPadding GetPadding(object target, string columnName)
        {
            switch (columnName)
            {
                case "Enabled":
                    return new CellPadding(3, 1, 0, 0);

                case "Watchword":
                    return new CellPadding(0, 2, 0, 0);

                default :
                    return new CellPadding();
            }
        }

        public override string GetToolTip(object in_object, string in_column_name)
        {
            switch (in_column_name)
            {
                case "Enabled":
                    return "Enabled";

                default:
                    return "";
            }
        }

        #region Dataset members

        /// <summary>
        /// Identifiers follow first-request order. The first watchword asked about gets 0 and the
        /// second gets 1, and asking about the first again returns 0 from the dictionary.
        /// </summary>
        public override int GetIdentifier(object target)
        {
            int id;
            if (this.index.TryGetValue((Watchword)target, out id))
            {
                return id;
            }
            else
            {
                // The post-increment stores the current counter value as the id and then advances
                // it for the next new key.
                id = this.counter++;
                this.index.Add((Watchword)target, id);
                return id;
            }
        }

        #endregion
    }
}
