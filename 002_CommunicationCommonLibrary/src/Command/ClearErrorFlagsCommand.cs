/*
 * Command that CommandFactory builds for CMD_CLEAR_ERROR_FLAGS_USB; it only passes its ID to
 * CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class ClearErrorFlagsCommand : CommandBase, ICommand
    {
        public ClearErrorFlagsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
