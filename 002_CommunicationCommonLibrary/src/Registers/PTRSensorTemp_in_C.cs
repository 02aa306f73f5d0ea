/*
 * Text box register control with no overrides, so all behaviour is that of RegisterTextBox; the
 * constructor forwards its argument.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRSensorTemp_in_C : RegisterTextBox
    {        
        public PTRSensorTemp_in_C(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
