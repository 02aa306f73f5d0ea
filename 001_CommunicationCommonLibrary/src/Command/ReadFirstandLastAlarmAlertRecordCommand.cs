#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read First and last Alarm and Alert Record Command.
    /// </summary>
    public class ReadFirstandLastAlarmAlertRecordCommand:CommandBase,ICommand
    {
             /// <summary>
        /// Initializes a new instance of the ReadFirstandLastAlarmAlertRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadFirstandLastAlarmAlertRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
      
    }
}
