/*
 * Register control built on RegisterTextBox that defines no behaviour of its own; its constructor
 * forwards the single argument straight to the base constructor.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Event;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRBootloaderResultDetails : RegisterTextBox
    {        
        public PTRBootloaderResultDetails(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
