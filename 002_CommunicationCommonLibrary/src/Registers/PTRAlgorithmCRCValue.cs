/*
 * Text box register control that overrides nothing, so all its behaviour comes from
 * RegisterTextBox; the constructor passes its argument through to the base.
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
    public class PTRAlgorithmCRCValue : RegisterTextBox
    {        
        public PTRAlgorithmCRCValue(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
