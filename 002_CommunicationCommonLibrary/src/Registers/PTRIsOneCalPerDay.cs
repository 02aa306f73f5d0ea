/*
 * Register control adding nothing to RegisterTextBox; the constructor only forwards its argument
 * to the base.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRIsOneCalPerDay : RegisterTextBox
    {        
        public PTRIsOneCalPerDay(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
