using System;

namespace Gardadex.CommandMappers{
    /// <summary>
    /// Routes the Edit menu's commands to a ListViewer: select all / none on its rows, the others to
    /// its Cut, Copy, Paste, Delete and Find events.
    /// </summary>
    public class ListViewerCommandMapper : CommandMapper{
        public override void ExecCommand ( object target, CommandMapper.CommandType command ){
            ListViewer viewer = (ListViewer)target;
            if ( command == CommandType.SelectAll ){
                if ( viewer.AllowSelectAll )
                    viewer.TableModel.Selections.SelectAll ();
            }
            else if ( command == CommandType.DeselectAll )
                viewer.TableModel.Selections.Clear ();
            else
                viewer.RaiseCommand ( command );
        }
    }
}
