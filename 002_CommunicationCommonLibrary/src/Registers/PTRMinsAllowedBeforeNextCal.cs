/*
 * Register control derived from RegisterTextBox with no overrides; its constructor just forwards
 * the argument to the base constructor.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRMinsAllowedBeforeNextCal : RegisterTextBox
    {        
        public PTRMinsAllowedBeforeNextCal(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
