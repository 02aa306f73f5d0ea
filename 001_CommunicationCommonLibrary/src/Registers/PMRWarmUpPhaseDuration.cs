/*
 * RegisterNumericUpDown editor for this register, using the base's limits and behaviour.
 */
using System;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRWarmUpPhaseDuration : RegisterNumericUpDown
    {
        public PMRWarmUpPhaseDuration(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
