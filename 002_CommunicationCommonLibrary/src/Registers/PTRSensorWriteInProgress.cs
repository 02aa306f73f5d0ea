/*
 * Register control derived from RegisterSensorIDTextBox with an empty constructor that forwards
 * its argument; everything else is inherited from that base.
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
    public class PTRSensorWriteInProgress : RegisterSensorIDTextBox
    {        
        public PTRSensorWriteInProgress(Object paramArg)
            : base(paramArg)
        { }        
    }
}
