/*
 * A hex register text box that only passes its constructor argument to its base class,
 * RegisterHexTextBox.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class LRMathematicalModelParameterBufferStart : RegisterHexTextBox
    {
        public LRMathematicalModelParameterBufferStart(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
