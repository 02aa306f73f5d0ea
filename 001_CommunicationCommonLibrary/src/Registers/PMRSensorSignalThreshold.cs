/*
 * Displays and edits this register through RegisterInTenthsTextBox; no behaviour is added or
 * overridden here.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorSignalThreshold : RegisterInTenthsTextBox
    {
        public PMRSensorSignalThreshold(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
