/*
 * Text box register control with no overrides or fields; the constructor passes its argument
 * straight to the RegisterTextBox base.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Event;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRReplacementAlarmAlertFlags2 : RegisterTextBox
    {        
        public PTRReplacementAlarmAlertFlags2(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
