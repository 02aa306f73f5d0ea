#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Single Blood Glucose Record Command.
    /// </summary>
    public class ReadSingleBloodGlucoseDataRecordCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadSingleBloodGlucoseDataRecordCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadSingleBloodGlucoseDataRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
