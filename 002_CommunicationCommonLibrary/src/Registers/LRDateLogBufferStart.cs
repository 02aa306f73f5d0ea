/*
 * A hex register text box that only passes its constructor argument to RegisterHexTextBox.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class LRDateLogBufferStart : RegisterHexTextBox
    {
        public LRDateLogBufferStart(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
