#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Mark Patient Event Record as Deleted
    /// </summary>
    public class MarkPatientEventRecordasDeletedCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the MarkPatientEventRecordasDeletedCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public MarkPatientEventRecordasDeletedCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
