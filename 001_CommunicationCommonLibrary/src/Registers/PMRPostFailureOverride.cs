using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Post failure override register; all behaviour comes from RegisterTextBox.
    /// </summary>
    public class PMRPostFailureOverride:RegisterTextBox
    {
        public PMRPostFailureOverride(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
