/*
 * Carries out a generic edit command on a text box by calling the matching TextBoxBase member.
 */
using System;
using System.Windows.Forms;

namespace Gardadex.CommandMappers{
    /// <summary>
    /// Edit menu commands on a focused text box.
    /// </summary>
    public class TextBoxCommandMapper : CommandMapper{
        public override void ExecCommand ( object target, CommandMapper.CommandType command ){
            // Throws InvalidCastException when the target is not a TextBoxBase; command values
            // without a case here are ignored.
            TextBoxBase box = (TextBoxBase)target;
            switch ( command ){
                case CommandType.Undo: box.Undo (); break;
                case CommandType.Cut: box.Cut (); break;
                case CommandType.Copy: box.Copy (); break;
                case CommandType.Paste: box.Paste (); break;
                // Replacing the selection with an empty string deletes it without touching the
                // clipboard.
                case CommandType.Delete: box.SelectedText = ""; break;
                case CommandType.SelectAll: box.SelectAll (); break;
                case CommandType.DeselectAll: box.SelectionLength = 0; break;
            }
        }
    }
}
