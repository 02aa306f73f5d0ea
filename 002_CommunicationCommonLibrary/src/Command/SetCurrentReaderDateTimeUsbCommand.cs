/*
 * Command that CommandFactory creates for CMD_SET_CURRENT_READER_DATE_TIME_USB; it only hands its
 * ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Command
{
    public class SetCurrentReaderDateTimeUsbCommand : CommandBase, ICommand
    {
        public SetCurrentReaderDateTimeUsbCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }

       

    }
}
