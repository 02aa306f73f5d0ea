/*
 * Register control derived from RegisterTextBox with no overrides or fields; its constructor
 * simply hands its argument to the base constructor.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Event;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRAlgorithmParameterFormatVersion : RegisterTextBox
    {        
        public PTRAlgorithmParameterFormatVersion(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
