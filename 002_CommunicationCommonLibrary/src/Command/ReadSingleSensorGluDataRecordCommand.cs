/*
 * Command that CommandFactory creates for CMD_READ_SINGLE_SENSOR_GLUCOSE_DATA_RECORD; it only
 * hands its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Command
{
    public class ReadSingleSensorGluDataRecordCommand : CommandBase, ICommand
    {
        public ReadSingleSensorGluDataRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
