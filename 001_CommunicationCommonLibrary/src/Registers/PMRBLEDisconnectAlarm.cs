/*
 * Gives this register a RegisterComboBox editor; all behaviour is inherited, and the constructor
 * only forwards its argument.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBLEDisconnectAlarm : RegisterComboBox
    {
        public PMRBLEDisconnectAlarm(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
