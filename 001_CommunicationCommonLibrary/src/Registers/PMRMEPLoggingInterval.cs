/*
 * Uses RegisterTextBox behaviour unchanged; the constructor just forwards its argument to the
 * base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPLoggingInterval:RegisterTextBox
    {
        public PMRMEPLoggingInterval(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
