#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Math Model Parameters in Record Number Range Command.
    /// </summary>
    public class ReadLogMathModelParamInRecordNumberRangeCommand:CommandBase,ICommand
    {
           /// <summary>
        /// Initializes a new instance of the ReadLogMathModelParamInRecordNumberRangeCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogMathModelParamInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
