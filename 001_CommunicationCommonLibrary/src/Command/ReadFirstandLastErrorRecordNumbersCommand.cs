#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read First and last Error Record Number Command.
    /// </summary>
    public class ReadFirstandLastErrorRecordNumbersCommand:CommandBase,ICommand
    {  
               /// <summary>
        /// Initializes a new instance of the ReadFirstandLastErrorRecordNumbersCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadFirstandLastErrorRecordNumbersCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
