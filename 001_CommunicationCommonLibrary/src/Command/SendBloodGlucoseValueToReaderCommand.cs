#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Send Blood Glucose Value to reader Command.
    /// </summary>
    public class SendBloodGlucoseValueToReaderCommand:CommandBase,ICommand
    {
                 /// <summary>
        /// Initializes a new instance of the SendBloodGlucoseValueToReaderCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public SendBloodGlucoseValueToReaderCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
