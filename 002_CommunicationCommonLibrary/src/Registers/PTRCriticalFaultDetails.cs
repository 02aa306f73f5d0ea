/*
 * Combo box register control that overrides nothing from RegisterComboBox; its constructor only
 * passes the argument it receives to the base.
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
    public class PTRCriticalFaultDetails : RegisterComboBox
    {        
        public PTRCriticalFaultDetails(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
