/*
 * Date-time register control that adds nothing to RegisterDateTime; its constructor only forwards
 * the argument it receives.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRSensorInsertionDate : RegisterDateTime
    {
        public PSRSensorInsertionDate(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
