/*
 * Gives this register a RegisterNumericUpDown editor; the constructor only forwards its argument.
 */
using System;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRInitializationPhasePoints : RegisterNumericUpDown
    {
        public PMRInitializationPhasePoints(Object paramArg)
            : base(paramArg)
        {            
        }
    }
}
