using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Patient identifier length.
    /// </summary>
    public class PSRPatientIdentifierLength : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRPatientIdentifierLength class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRPatientIdentifierLength(object paramArg) : base(paramArg)
        {
            // The identifier length is capped at 60. PSRPatientIdentifierText requires the text
            // length to equal this stored value.
            Maximum=60;
        }
    }
}
