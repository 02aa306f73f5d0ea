#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection; 
#endregion


namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Single Error Record Command.
    /// </summary>
    public class ReadSingleErrorRecordCommand:CommandBase,ICommand
    {  
                  /// <summary>
        /// Initializes a new instance of the ReadSingleErrorRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadSingleErrorRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
