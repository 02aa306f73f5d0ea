/*
 * Builds an acknowledgement command whose header carries a response ID instead of a command ID.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class AckCommand : CommandBase, ICommand
    {
        #region constructor

        //
        //constructor
        //
        public AckCommand(ResponseID paramResponseId)
        {
            // The cast keeps the ResponseID's numeric value unchanged.
            cmdHeader.CommandID = (CommandID)paramResponseId;
        }
        #endregion
    }
}
