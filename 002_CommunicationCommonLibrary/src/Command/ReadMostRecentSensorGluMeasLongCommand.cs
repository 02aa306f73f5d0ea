/*
 * Command created for CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_LONG_FORMAT; it adds nothing
 * to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadMostRecentSensorGluMeasLongCommand : CommandBase, ICommand
    {
        public ReadMostRecentSensorGluMeasLongCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
