/*
 * A RegisterTextBox register without additional members; all display and device handling belongs
 * to the base class.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterSerialNumber : RegisterTextBox
    {
        public PMRTransmitterSerialNumber(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
