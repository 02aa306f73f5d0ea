using System;


namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// TimeZone offset sign
    /// </summary>
    public class PSRTimeZoneOffsetSign : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRTimeZoneOffsetSign class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRTimeZoneOffsetSign(object paramArg) : base(paramArg)
        {
          
        }
    }
}
