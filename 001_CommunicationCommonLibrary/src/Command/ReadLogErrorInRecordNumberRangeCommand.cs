#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Error In Record Number Range Command.
    /// </summary>
    public class ReadLogErrorInRecordNumberRangeCommand:CommandBase,ICommand
    {   
             /// <summary>
        /// Initializes a new instance of the ReadLogErrorInRecordNumberRangeCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogErrorInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
      
    }
}
