/*
 * Text box register control with no members beyond a constructor, which forwards its argument to
 * RegisterTextBox; everything else is inherited unchanged.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Event;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRAlgorithm_SRAM_CRC_Result : RegisterTextBox
    {        
        public PTRAlgorithm_SRAM_CRC_Result(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
