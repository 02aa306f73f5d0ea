#region NameSpaces.


#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// AckCommand class manages the data structure of all the commands.Acknowldegement
    /// command is used to acknowldege the every other command sent to the Reader/Transmitter.
    /// </summary>
    public class AckCommand:CommandBase,ICommand
    {  
                /// <summary>
        /// Initializes a new instance of the AckCommand class.
        /// </summary>
        /// <param name="paramResponseId">Identifies the Response.</param>
        public AckCommand(Util.ResponseID paramResponseId)
        {
            // The response ID is cast numerically into the command ID slot. The acknowledgement
            // therefore carries the same number as the response it answers, which only holds while
            // the two enums share values.
            this.cmdHeader.CommandID = (Util.CommandID)paramResponseId;
        }
        
    }
}
