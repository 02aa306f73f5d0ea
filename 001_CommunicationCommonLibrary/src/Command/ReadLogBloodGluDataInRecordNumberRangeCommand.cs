#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Blood Glucose Data in Record Number Range Command.
    /// </summary>
    public class ReadLogBloodGluDataInRecordNumberRangeCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadLogBloodGluDataInRecordNumberRangeCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogBloodGluDataInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
