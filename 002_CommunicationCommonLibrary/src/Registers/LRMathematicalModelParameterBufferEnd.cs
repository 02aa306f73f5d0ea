/*
 * A hex register text box that only passes its constructor argument to RegisterHexTextBox.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class LRMathematicalModelParameterBufferEnd : RegisterHexTextBox
    {
        public LRMathematicalModelParameterBufferEnd(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
