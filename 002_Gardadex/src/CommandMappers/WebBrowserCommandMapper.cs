using System;
using System.Windows.Forms;
using csExWB;

namespace Gardadex.CommandMappers{
    /// <summary>
    /// Edit menu commands on the browser: the page has no selection, so Copy takes its whole text.
    /// </summary>
    public class WebBrowserCommandMapper : CommandMapper{
        public override void ExecCommand ( object target, CommandMapper.CommandType command ){
            string text = ( (cEXWB)target ).DocumentSource;
            if ( command == CommandType.Copy && !String.IsNullOrEmpty ( text ) )
                Clipboard.SetText ( text );
        }
    }
}
