/*
 * Command created for CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_SHORT_FORMAT; it adds
 * nothing to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadMostRecentSensorGluMeasShortCommand : CommandBase, ICommand
    {
        public ReadMostRecentSensorGluMeasShortCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
