namespace CommunicationCommonLibrary.Connection
{
    /// <summary>
    /// Frame checksum and link speeds of the transmitter.
    /// </summary>
    public static class TransmitterHelper
    {
        /// <summary>
        /// Baud rates of the transmitter link; the first is the default (the bootloader runs at
        /// 38400).
        /// </summary>
        public static int[] Baudrates = { 57600, 38400 };

        /// <summary>
        /// CRC-16 over the first length bytes of data: polynomial 0x1021, initial value 0, most
        /// significant bit first, no final xor. Frames pass their length bytes, header and body.
        /// </summary>
        public static ushort GetCRC(byte[] data, int length)
        {
            ushort crc = 0;
            for (int i = 0; i < length; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }
    }
}
