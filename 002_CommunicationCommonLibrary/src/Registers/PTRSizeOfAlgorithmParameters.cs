/*
 * Text box register control inheriting everything from RegisterTextBox, adding only a forwarding
 * constructor.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRSizeOfAlgorithmParameters : RegisterTextBox
    {        
        public PTRSizeOfAlgorithmParameters(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
