/*
 * Command created for CMD_LINK_READER_TO_SENSOR_USB; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class LinkReaderToSensorCommand : CommandBase, ICommand
    {
        public LinkReaderToSensorCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
