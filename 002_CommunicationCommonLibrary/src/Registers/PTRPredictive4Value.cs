/*
 * Register control that inherits all behaviour from RegisterTextBox; its constructor only forwards
 * its argument.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;


namespace CommunicationCommonLibrary.Registers
{
    public class PTRPredictive4Value : RegisterTextBox
    {
        public PTRPredictive4Value(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
