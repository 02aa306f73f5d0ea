#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection; 

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Write Single Misc Event Record Command.
    /// </summary>
    public class WriteSingleMiscEventRecordCommand:CommandBase,ICommand
    {   
           /// <summary>
        /// Initializes a new instance of the WriteSingleMiscEventRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public WriteSingleMiscEventRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
      
    }
}
