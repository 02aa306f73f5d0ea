/*
 * Numeric up-down register control whose constructor sets Maximum to 60 after the base constructor
 * has run.
 */
using System;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRPatientIdentifierLength : RegisterNumericUpDown
    {
        public PSRPatientIdentifierLength(Object paramArg)
            : base(paramArg)
        {
            Maximum = 60;
        }
        
    }
}
