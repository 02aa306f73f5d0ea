#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read First and last Misc Event Record Numbers Command.
    /// </summary>
    public class ReadFirstandLastMiscEventRecordNumbersCommand:CommandBase,ICommand
    {
                   /// <summary>
        /// Initializes a new instance of the ReadFirstandLastMiscEventRecordNumbersCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadFirstandLastMiscEventRecordNumbersCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
