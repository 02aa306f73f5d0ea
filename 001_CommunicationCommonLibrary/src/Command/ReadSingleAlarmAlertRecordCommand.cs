#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Single Alarm Alert Record Command.
    /// </summary>
    public class ReadSingleAlarmAlertRecordCommand:CommandBase,ICommand
    {
        /// <summary>
        /// Initializes a new instance of the ReadSingleAlarmAlertRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadSingleAlarmAlertRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
