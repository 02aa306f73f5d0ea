/*
 * Register control that inherits every behaviour from RegisterTextBox; the constructor does
 * nothing except pass its argument on to the base class.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Event;
using CommunicationCommonLibrary;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRBootLoaderResult : RegisterTextBox
    {        
        public PTRBootLoaderResult(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
