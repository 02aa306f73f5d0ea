#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Single EEPROM Block Command.
    /// </summary>
    public class ReadSingleEEPROMBlockCommand:CommandBase,ICommand
    {
                  /// <summary>
        /// Initializes a new instance of the ReadSingleEEPROMBlockCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadSingleEEPROMBlockCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
      
    }
}
