using System;

namespace Renvozo.Turin.USB
{
    /// <summary>
    /// Device I/O with a USB device failed.
    /// </summary>
    public class HIDDeviceException : Exception
    {
        public HIDDeviceException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The USB device could not be found or connected.
    /// </summary>
    public class HIDDeviceNotFoundException : HIDDeviceException
    {
        public HIDDeviceNotFoundException(string message)
            : base(message)
        {
        }
    }
}
