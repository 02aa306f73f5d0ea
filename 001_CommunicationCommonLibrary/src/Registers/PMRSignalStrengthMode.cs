/*
 * Maps this register onto a RegisterComboBox without changes, so choice handling and device access
 * are inherited.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRSignalStrengthMode : RegisterComboBox
    {
        public PMRSignalStrengthMode(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
