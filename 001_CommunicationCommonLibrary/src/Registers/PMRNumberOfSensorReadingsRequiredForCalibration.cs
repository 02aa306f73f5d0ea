/*
 * Edits this register as a number through RegisterNumericUpDown, with the inherited Minimum and
 * Maximum set in the constructor to allow 0 through 2047.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRNumberOfSensorReadingsRequiredForCalibration : RegisterNumericUpDown
    {
        public PMRNumberOfSensorReadingsRequiredForCalibration(Object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 2047;
        }
    }
}
