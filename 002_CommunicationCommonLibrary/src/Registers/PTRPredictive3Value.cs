/*
 * Text box register control that defines nothing beyond a constructor, which forwards its argument
 * to RegisterTextBox.
 */
using System;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Event;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;


namespace CommunicationCommonLibrary.Registers
{
    public class PTRPredictive3Value : RegisterTextBox
    {
        public PTRPredictive3Value(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
