/*
 * Numeric editor for this register from RegisterNumericUpDown; the constructor sets Minimum 0 and
 * Maximum 2047 and overrides nothing else.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorFieldCurrentThreshold : RegisterNumericUpDown
    {
        public PMRSensorFieldCurrentThreshold(Object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 2047;
        }
    }
}
