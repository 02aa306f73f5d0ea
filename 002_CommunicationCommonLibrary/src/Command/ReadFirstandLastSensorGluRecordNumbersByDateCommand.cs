/*
 * Command registered for CMD_READ_FIRST_AND_LAST_SENSOR_GLUCOSE_RECORD_ON_GIVEN_DATE; it only
 * passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadFirstandLastSensorGluRecordNumbersByDateCommand : CommandBase, ICommand
    {
        public ReadFirstandLastSensorGluRecordNumbersByDateCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
