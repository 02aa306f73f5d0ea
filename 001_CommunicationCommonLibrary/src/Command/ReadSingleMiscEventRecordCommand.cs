#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Single Misc Event Record Command.
    /// </summary>
    public class ReadSingleMiscEventRecordCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadSingleMiscEventRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadSingleMiscEventRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
