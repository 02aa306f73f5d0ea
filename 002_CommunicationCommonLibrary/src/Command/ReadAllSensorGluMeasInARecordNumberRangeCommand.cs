/*
 * Command registered for CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT;
 * it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Command
{
    public class ReadAllSensorGluMeasInARecordNumberRangeCommand : CommandBase, ICommand
    {
        public ReadAllSensorGluMeasInARecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
