#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Alarm Alert in Record Number Range Command.
    /// </summary>
    public class ReadLogAlarmAlertInRecordNumberRangeCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadLogAlarmAlertInRecordNumberRangeCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogAlarmAlertInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
