#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Reader Battery EVents In Record Number Range Command.
    /// </summary>
    public class ReadLogReaderBatteryEventsInRecordNumberRangeCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadLogReaderBatteryEventsInRecordNumberRangeCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogReaderBatteryEventsInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
