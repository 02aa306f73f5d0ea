/*
 * Text box register control with no behaviour of its own; its constructor forwards the argument to
 * RegisterTextBox.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;


namespace CommunicationCommonLibrary.Registers
{
    public class PTRPredictive1Value : RegisterTextBox
    {
        public PTRPredictive1Value(Object paramArg)
            : base(paramArg)
        {
        }
       
    }
}
