#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Blood Glucose Data in Record Number Range Old Command.
    /// </summary>
    public class ReadLogBloodGluDataInRecordNumberRangeOldCommand:CommandBase,ICommand
    {
        /// <summary>
        /// Initializes a new instance of the ReadLogBloodGluDataInRecordNumberRangeOldCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogBloodGluDataInRecordNumberRangeOldCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
