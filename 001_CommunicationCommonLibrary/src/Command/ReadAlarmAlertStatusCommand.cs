#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Alarm & Alert Status Command.
    /// </summary>
    public class ReadAlarmAlertStatusCommand:CommandBase,ICommand
    {  
             /// <summary>
        /// Initializes a new instance of the ReadAlarmAlertStatusCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadAlarmAlertStatusCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
      
    }
}
