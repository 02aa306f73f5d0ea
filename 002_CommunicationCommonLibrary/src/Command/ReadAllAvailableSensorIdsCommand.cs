/*
 * Command that CommandFactory creates for CMD_READ_ALL_AVAILABLE_SENSOR_IDS_USB; it adds nothing
 * to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class ReadAllAvailableSensorIdsCommand : CommandBase, ICommand
    {
        public ReadAllAvailableSensorIdsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
