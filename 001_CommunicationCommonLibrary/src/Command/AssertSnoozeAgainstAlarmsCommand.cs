#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion  


namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Assert Snooze Against Alarms Command.
    /// </summary>
    public class AssertSnoozeAgainstAlarmsCommand:CommandBase,ICommand
    {  
           /// <summary>
        /// Initializes a new instance of the AssertSnoozeAgainstAlarmsCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public AssertSnoozeAgainstAlarmsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
