#region NameSpaces.
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection; 
#endregion


namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read All EEPROM Block Command.
    /// </summary>
    public class ReadAllEEPROMBlocksCommand:CommandBase,ICommand
    {  
           /// <summary>
        /// Initializes a new instance of the ReadAllEEPROMBlocksCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadAllEEPROMBlocksCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
