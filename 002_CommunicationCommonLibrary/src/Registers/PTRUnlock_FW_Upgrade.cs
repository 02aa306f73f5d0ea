/*
 * Register control derived from RegisterTextBox that overrides nothing; the constructor passes its
 * single argument to the base constructor unchanged.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary;
using CommunicationCommonLibrary.Event;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRUnlock_FW_Upgrade : RegisterTextBox
    {        
        public PTRUnlock_FW_Upgrade(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
