/*
 * Shows this register in a plain RegisterTextBox; nothing is overridden and the constructor only
 * passes its argument along.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMelexisRegister0 : RegisterTextBox
    {
        public PMRMelexisRegister0(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
