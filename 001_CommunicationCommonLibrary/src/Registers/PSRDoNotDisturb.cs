/*
 * Uses a RegisterComboBox for this register; nothing is overridden and the constructor simply
 * forwards its argument.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRDoNotDisturb : RegisterComboBox
    {
        public PSRDoNotDisturb(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
