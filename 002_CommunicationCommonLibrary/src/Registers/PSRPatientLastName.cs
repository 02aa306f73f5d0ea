/*
 * Register control with no members of its own; everything comes from RegisterAscii.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRPatientLastName : RegisterAscii
    {        
        public PSRPatientLastName(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
