#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection; 
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Write Single EEPROM Block Command
    /// </summary>
    public class WriteSingleEEPROMBlockCommand:CommandBase,ICommand
    { 
                /// <summary>
        /// Initializes a new instance of the WriteSingleEEPROMBlockCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public WriteSingleEEPROMBlockCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
