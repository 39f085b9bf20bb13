/*
 * Looks up a handler object by runtime type and passes it an editing command. InvokeCommand climbs
 * from the target's own type through its base types until CommandIndex holds an entry. It then
 * calls that mapper's ExecCommand. If no type in the chain is registered, the command is silently
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gardadex.CommandMappers{
    #region CommandMapper class: announces commands
    public class CommandMapper{
        /// <summary>
        /// Backing field for CommandIndex; it stays null until the property is first read.
        /// </summary>
        static Dictionary<Type, CommandMapper> commandIndex = null;
        public static Dictionary<Type, CommandMapper> CommandIndex{
            get{
                if ( commandIndex == null )
                    commandIndex = new Dictionary<Type, CommandMapper>();
                return commandIndex;
            }
        }
        public static void InvokeCommand ( object target, CommandMapper.CommandType command ){
            CommandMapper mapper;
            Type type = target.GetType ();
            // Example: if only Control is registered and the target is a TextBox, the lookup tries
            // TextBox, then TextBoxBase, then Control.
            while ( !CommandIndex.TryGetValue ( type, out mapper ) ){
                type = type.BaseType;
                if ( type == null )
                    return;
            }

            mapper.ExecCommand ( target, command );
        }
        #region type CommandType: contains all commands
        public enum CommandType : int
        {
            Undo = 0,
            Redo = 1,

            Cut = 2,
            Copy = 3,
            Paste = 4,
            Delete = 5,

            SelectAll = 6,
            DeselectAll = 7,
            Find = 8
        }
        #endregion

        /// <summary>
        /// The base mapper does nothing; a registered mapper must override this to act on the
        /// command.
        /// </summary>
        public virtual void ExecCommand ( object target, CommandMapper.CommandType command ) {}
    }
    #endregion
}
