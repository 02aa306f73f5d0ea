/*
 * Command created for CMD_ERASE_LOGS; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class EraseLogsCommand : CommandBase, ICommand
    {
        public EraseLogsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
