/*
 * Link limits for the BLE and USB transports, a result status, and internal enums giving start and
 * end addresses of log regions. The regions come in two layouts: a plain set and a _1 set. Callers
 * choose a transport class or a layout and read constants from it; nothing here holds state.
 */
namespace CommunicationCommonLibrary.Connection
{
    public static class BLE
    {
        /// <summary>
        /// 255 is the largest count one length byte can hold, which matches MessageLenSize of 1.
        /// </summary>
        public const int MAX_MSG_SIZE = 255;
        public const byte SINGLE_MSG_SESSION_INFO = 0x00;
        /// <summary>
        /// Each multiple-message value is its single-message value with bit 7 (0x80) added: 0x00
        /// becomes 0x80 here, and 0x40 becomes 0xC0 for USB.
        /// </summary>
        public const byte MULTIPLE_MSG_SESSION_INFO = 0x80;
        public const int MessageLenSize = 1;
        public const int MAX_MEMORY_BLOCK_SIZE = 0;// Accessing not allowed on BLE
    }

    /// <summary>
    /// Members after ERROR are numbered implicitly, so TIMEOUT is 2, USER_CANCELLED is 3 and NAK is
    /// 4.
    /// </summary>
    public enum Status : int
    {
        OK = 0,
        ERROR = 1,
        TIMEOUT,
        USER_CANCELLED,
        NAK
    }


    public static class USB
    {
        /// <summary>
        /// 65535 is the largest count two length bytes can hold, which matches MessageLenSize of 2.
        /// </summary>
        public const int MAX_MSG_SIZE = 65535;
        public const byte SINGLE_MSG_SESSION_INFO = 0x40;
        public const byte MULTIPLE_MSG_SESSION_INFO = 0xC0;
        public const int MessageLenSize = 2;
        public const int MAX_MEMORY_BLOCK_SIZE = 4096;
    }

    /// <summary>
    /// These enums have no access modifier, so they are internal to this assembly and read as int.
    /// In this layout SensorGlucoseLogAddress ends at 0x3FFFFF, where LogAddresses ends.
    /// </summary>
    enum LogAddresses
    {
        Start = 0x00010000,
        End = 0x003FFFFF,
    }

    enum DateLogAddress
    {
        Start = 0x8000,
        End = 0x00FFFF
    }
    enum MathLogAddress
    {
        Start = 0x00010000,
        End = 0x0001FFFF
    }
    enum AlertLogAddress
    {
        Start = 0x00020000,
        End = 0x0003FFFF
    }
    enum ErrorLogAddress
    {
        Start = 0x00040000,
        End = 0x0004FFFF
    }
    enum BloodGlucoseLogAddress
    {
        Start = 0x00050000,
        End = 0x0005FFFF
    }
    enum PatientEventLogAddress
    {
        Start = 0x00060000,
        End = 0x0006FFFF
    }
    enum BatteryLogAddress
    {
        Start = 0x00070000,
        End = 0x00077FFF
    }
    enum MiscEventLogAddress
    {
        Start = 0x00078000,
        End = 0x000A7FFF
    }
    enum SensorGlucoseLogAddress
    {
        Start = 0x000B0000,
        End = 0x003FFFFF
    }

    /// <summary>
    /// In this layout GlucoseEssentialLogAddress_1 ends at 0x76FFFF, the same End as
    /// LogAddresses_1, and ExternalFlashImageAddress_1 starts right after it at 0x770000.
    /// </summary>
    enum LogAddresses_1
    {
        Start = 0x00010000,
        End = 0x0076FFFF,
    }
    enum DateLogAddress_1
    {
        Start = 0x8000,
        End = 0x00FFFF
    }
    enum PatientEventLogAddress_1
    {
        Start = 0x00010000,
        End = 0x0001FFFF
    }
    enum AlertLogAddress_1
    {
        Start = 0x00020000,
        End = 0x0003FFFF
    }
    enum MathLogAddress_1
    {
        Start = 0x00080000,
        End = 0x000D6FFF
    }
    enum ErrorLogAddress_1
    {
        Start = 0x00040000,
        End = 0x00047FFF
    }
    enum MiscEventLogAddress_1
    {
        Start = 0x00050000,
        End = 0x0007FFFF
    }
    enum BatteryLogAddress_1
    {
        Start = 0x00048000,
        End = 0x0004FFFF
    }

    enum BloodGlucoseLogAddress_1
    {
        Start = 0x000D7000,
        End = 0x000DDFFF
    }

    enum ExternalFlashImageAddress
    {
        Start = 0x770000,
        End = 0x7EFFFF
    }

    enum BootLoaderLogAddress
    {
        Start = 0x7F8000,
        End = 0x7FFFFF
    }

    /// <summary>
    /// These bounds equal ExternalFlashImageAddress and BootLoaderLogAddress, so both layouts place
    /// these two regions at the same addresses.
    /// </summary>
    enum ExternalFlashImageAddress_1
    {
        Start = 0x770000,
        End = 0x7EFFFF
    }

    enum BootLoaderLogAddress_1
    {
        Start = 0x7F8000,
        End = 0x7FFFFF
    }

    enum GlucoseEssentialLogAddress_1
    {
        Start = 0x336000,
        End = 0x76FFFF
    }

    enum GlucoseAlgoLogAddress_1
    {
        Start = 0x000DE000,
        End = 0x00335FFF
    }
}
