/*
 * Binds this register to a RegisterNumericUpDown with the base's bounds and behaviour unchanged.
 */
using System;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRDailyCalibrationPhasePoints : RegisterNumericUpDown
    {
        public PMRDailyCalibrationPhasePoints(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
