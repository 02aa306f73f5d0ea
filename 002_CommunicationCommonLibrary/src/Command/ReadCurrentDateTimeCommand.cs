/*
 * Command that CommandFactory creates for CMD_GET_CURRENT_READER_DATE_TIME_USB; it only hands its
 * ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Command
{
    public class ReadCurrentDateTimeCommand : CommandBase, ICommand
    {
        public ReadCurrentDateTimeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }

       

    }
}
