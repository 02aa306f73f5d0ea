/*
 * Command created for CMD_RESET_READER_USB; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class ResetReaderCommand : CommandBase, ICommand
    {
        public ResetReaderCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
