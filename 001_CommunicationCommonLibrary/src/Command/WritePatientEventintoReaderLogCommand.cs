#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Write Patient Event into Reader Log Command.
    /// </summary>
    public class WritePatientEventintoReaderLogCommand:CommandBase,ICommand
    {  
            /// <summary>
        /// Initializes a new instance of the WritePatientEventintoReaderLogCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public WritePatientEventintoReaderLogCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
