using System;

namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Display text for a CriticalFaultCode value.
    /// </summary>
    public static class CriticalFaultRetriever
    {
        /// <summary>
        /// The code's name with spaces, e.g. 7 gives "WATCHDOG TIMEOUT RESTART"; a code without a
        /// name gives "UNKNOWN CODE (n)".
        /// </summary>
        public static string getCriticalFaultString(short faultCode)
        {
            if (!Enum.IsDefined(typeof(CriticalFaultCode), faultCode))
            {
                return "UNKNOWN CODE (" + faultCode + ")";
            }
            return ((CriticalFaultCode)faultCode).ToString().Replace('_', ' ');
        }
    }
}
