/*
 * Register control whose only member is a constructor that passes its argument to
 * RegisterSensorIDTextBox; all other behaviour is inherited from that base.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary;
using CommunicationCommonLibrary.Event;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRSensorID : RegisterSensorIDTextBox
    {
        
        public PSRSensorID(Object paramArg)
            : base(paramArg)
        {
            
        }
    }
}
