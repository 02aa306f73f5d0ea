#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection; 

#endregion


namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Misc Event in Record Number Range Command
    /// </summary>
    public class ReadLogMiscEventInRecordNumberRangeCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadLogMiscEventInRecordNumberRangeCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogMiscEventInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
