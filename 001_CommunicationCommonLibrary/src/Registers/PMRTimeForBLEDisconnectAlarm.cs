/*
 * Numeric editor for this register built on RegisterNumericUpDown; the constructor sets the
 * inherited bounds to 0 and 1440, and nothing else changes.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRTimeForBLEDisconnectAlarm : RegisterNumericUpDown
    {
        public PMRTimeForBLEDisconnectAlarm(Object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 1440;
        }
    }
}
