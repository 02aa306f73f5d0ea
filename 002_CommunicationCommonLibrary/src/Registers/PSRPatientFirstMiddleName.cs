/*
 * Register control that inherits everything from RegisterAscii and only forwards its constructor
 * argument.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRPatientFirstMiddleName : RegisterAscii
    {        
        public PSRPatientFirstMiddleName(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
