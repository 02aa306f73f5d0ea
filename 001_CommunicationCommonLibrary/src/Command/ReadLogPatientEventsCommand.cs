#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Log Patient Events Command
    /// </summary>
    public class ReadLogPatientEventsCommand:CommandBase,ICommand
    {
              /// <summary>
        /// Initializes a new instance of the ReadLogPatientEventsCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadLogPatientEventsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
