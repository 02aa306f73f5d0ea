/*
 * A hex register text box that only passes its constructor argument to RegisterHexTextBox.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class LRDateLogBufferEnd : RegisterHexTextBox
    {
        public LRDateLogBufferEnd(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
