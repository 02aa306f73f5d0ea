#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Single Patient Event Record Command.
    /// </summary>
    public class ReadSinglePatientEventRecordCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadSinglePatientEventRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadSinglePatientEventRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
