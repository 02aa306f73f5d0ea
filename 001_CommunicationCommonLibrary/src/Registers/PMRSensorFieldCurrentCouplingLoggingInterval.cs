/*
 * Same numeric editor as the base RegisterNumericUpDown, except that the constructor bounds the
 * value between 1 and 1440 inclusive.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorFieldCurrentCouplingLoggingInterval : RegisterNumericUpDown
    {
        public PMRSensorFieldCurrentCouplingLoggingInterval(Object paramArg)
            : base(paramArg)
        {
            Minimum = 1;
            Maximum = 1440;
        }
    }
}
