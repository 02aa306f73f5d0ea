/*
 * Command registered for the sensor-glucose stored-dates log read; it only passes its ID to
 * CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadLogSensorGluValuesStoredDatesCommand : CommandBase, ICommand
    {
        public ReadLogSensorGluValuesStoredDatesCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
